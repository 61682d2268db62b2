using System;
using System.Collections.Generic;
using System.Linq;
using BDFramework.UI;
using Code.Game_hotfix.GameLib;
using Code.Game_hotfix.Module;
using Code.Game_hotfix.Module.Model;
using Code.Game_hotfix.Module.Model.GameSys;
using Code.Game_hotfix.Module.Model.Slot;
using Code.Game_hotfix.Module.Model.Slot.Vo;
using Code.Game_hotfix.Module.Model.User;
using Game.GameCore;
using LitJson;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class RuleTests
    {
        class SampleVo : BaseVo
        {
            public long gold { get; set; }
            public int level { get; set; }
            public string name { get; set; }
            public JsonData items { get; set; }
        }

        static string Day(int daysAgo) => DateTime.Now.AddDays(-daysAgo).ToString("yyyyMMdd");

        [Fact]
        public void Middle_seat_point_centres_an_odd_count_and_starts_an_even_one_at_zero()
        {
            Assert.Equal(new[] { -10f, 0, 10 }, new[] { 1, 2, 3 }.Select(i => CommonsFunc.middleSeatPoint(i, 3, 10)));
            Assert.Equal(new[] { 0f, 10 }, new[] { 1, 2 }.Select(i => CommonsFunc.middleSeatPoint(i, 2, 10)));
        }

        [Fact]
        public void Weight_round_never_picks_a_zero_weight_and_shuffling_keeps_every_item()
        {
            var weights = new Dictionary<string, int> { { "never", 0 }, { "a", 1 }, { "b", 3 } };
            var picks = Enumerable.Range(0, 400).Select(_ => CommonsFunc.weightRound(weights)).ToList();
            Assert.DoesNotContain("never", picks);
            Assert.Contains("a", picks);
            Assert.Contains("b", picks);
            var items = Enumerable.Range(0, 20).ToList();
            Assert.Equal(items, CommonsFunc.RandomSortList(items).OrderBy(i => i));
        }

        [Fact]
        public void Short_gold_keeps_three_digits_and_a_letter_a_thousand_fold()
        {
            Assert.Equal("1.23b", CommonsFunc.userShortGoldNum(1234));
            Assert.Equal("1.23c", CommonsFunc.userShortGoldNum(1234567));
            Assert.Equal("12.3c", CommonsFunc.userShortGoldNum(12345678));
            Assert.Equal("123c", CommonsFunc.userShortGoldNum(123456789));
        }

        [Fact]
        public void Number_format_keeps_at_most_the_given_decimals()
        {
            Assert.Equal(3.14, CommonsFunc.numberFormat(3.14159));
            Assert.Equal(1.235, CommonsFunc.numberFormat(1.23456, 3));
            Assert.Equal(3, CommonsFunc.numberFormat(3.7, 0));
            Assert.Equal("3.142", CommonsFunc.numberFormatStr(3.14159, 3));
            Assert.Equal("2.50", CommonsFunc.numberFormatStr(2.5));
            Assert.Equal("5", CommonsFunc.numberFormatStr(5, 0));
        }

        [Fact]
        public void Angle_runs_from_zero_to_360_with_x_mirrored()
        {
            var ends = new[] { new Vector2(-1, 0), new Vector2(0, 1), new Vector2(1, 0), new Vector2(0, -1) };
            Assert.Equal(new[] { 0f, 90, 180, 270 }, ends.Select(e => CommonsFunc.Angle(Vector2.zero, e)));
            Assert.Equal(90, CommonsFunc.Angle(new Vector3(0, 5, 0), new Vector3(0, -5, 1)));
        }

        [Fact]
        public void Vo_init_data_parses_each_type_and_skips_a_bad_value_with_a_log()
        {
            var logs = new List<string>();
            Application.logMessageReceived += logs.Add;
            var vo = new SampleVo { level = 7 };
            vo.initData(JsonMapper.ToObject("{\"gold\":\"12.9\",\"level\":\"many\",\"name\":5,\"items\":{\"x\":1},\"other\":1}"));
            Application.logMessageReceived -= logs.Add;
            Assert.Equal(12, vo.gold);
            Assert.Equal(7, vo.level);
            Assert.Equal("5", vo.name);
            Assert.Equal(1, (int)vo.items["x"]);
            Assert.Contains("[error] 解析出错level=======many", logs);
            vo.initData(JsonMapper.ToObject("{\"level\":3.9}"));
            Assert.Equal(3, vo.level);
        }

        [Fact]
        public void Slot_vo_reads_its_json_texts()
        {
            var slot = new UserSlotVo { last_result = "[1,5,3]", enemy_stole_seats = "{\"1\":200,\"3\":false}" };
            Assert.Equal(new[] { 1, 5, 3 }, slot.LastResult);
            Assert.Equal(new Dictionary<string, int> { { "1", 200 }, { "3", 0 } }, slot.EnemyStoleSeats);
            Assert.Empty(new UserSlotVo { last_result = "" }.LastResult);
            Assert.Empty(new UserSlotVo().EnemyStoleSeats);
        }

        [Fact]
        public void Wheel_random_reads_name_weight_pairs()
        {
            var vo = new ConfigWheelRewardVo { random = "gold:10,spins:20" };
            Assert.Equal(new Dictionary<string, int> { { "gold", 10 }, { "spins", 20 } }, vo.RandomXX);
        }

        [Fact]
        public void Calc_scroll_sizes_the_content_and_places_rows_from_the_top()
        {
            Assert.Equal(new Vector2(210, 170), CalcScroll.getContextSize(5, 100, 50, 10, 2));
            Assert.Equal(new Vector2(110, -60), CalcScroll.getPos(1, 1, 100, 50, 10, 0, 0));
            var content = new GameObject().AddComponent<RectTransform>();
            var rows = Enumerable.Range(0, 3).Select(_ => new GameObject().AddComponent<RectTransform>()).ToList();
            CalcScroll.updateScaleContextRowsAndCols(new Vector2(600, 100), 1, 0, 10, rows, content);
            Assert.Equal(320, content.sizeDelta.y);
            Assert.Equal(new[] { 110f, 0, -110 }, rows.Select(r => r.anchoredPosition.y));
        }

        [Fact]
        public void Model_events_reach_before_then_main_then_after_listeners() => GameRun.Isolated(() =>
        {
            var order = new List<string>();
            ModelEventManager.AddEventListenerOnAfter("KEY", () => order.Add("after"));
            ModelEventManager.AddEventListener("KEY", data => order.Add("main " + data["v"]));
            ModelEventManager.AddEventListenerOnBefore("KEY", () => order.Add("before"));
            ModelEventManager.DispatchEvent("KEY", JsonMapper.ToObject("{\"v\":1}"));
            Assert.Equal(new[] { "before", "main 1", "after" }, order);
        });

        [Fact]
        public void User_model_id_check_and_daily_lights() => GameRun.Isolated(() =>
        {
            var user = UserModel.getInstance();
            user.data.id_name = "张三";
            user.data.id_number = "";
            Assert.True(user.isIdCheck());
            user.data.id_number = "1101";
            Assert.False(user.isIdCheck());

            Assert.Equal(new[] { 0, 1, 1, 1, 1, 1, 1 }, user.getDailyInfos().Values);
            Assert.Equal(new[] { -1, -1, -1, 1, 1, 1, 1 }, user.getDailyInfos(Day(0), 3).Values);
            Assert.Equal(new[] { false, false, false, true }, new[] { 1, 2, 3, 4 }.Select(user.isAllowLight));
            Assert.Equal(new[] { -1, -1, -1, 0, 1, 1, 1 }, user.getDailyInfos(Day(1), 3).Values);
            Assert.True(user.isAllowLight(3));
            Assert.Equal(new[] { 0, 1, 1, 1, 1, 1, 1 }, user.getDailyInfos(Day(2), 3).Values);
            Assert.Equal(0, user.data.daily_mark);
        });

        [Fact]
        public void Game_sys_model_counts_down_and_keys_days_weeks_and_months() => GameRun.Isolated(() =>
        {
            var system = GameSysModel.getInstance();
            var now = system.getGameServerTime();
            Assert.Equal("01:02:05", system.getTimeSecond(now + 3725));
            Assert.Equal("0:00:00", system.getTimeSecond(now - 5));
            var today = DateTime.Now;
            Assert.Equal(today.ToString("yyyyMMdd"), system.getTimeKey("day"));
            Assert.Equal(today.AddDays(-(((int)today.DayOfWeek + 6) % 7)).ToString("yyyyMMdd"), system.getTimeKey("week"));
            Assert.Equal(today.ToString("yyyyMM") + "01", system.getTimeKey("month"));
            Assert.Equal("0", system.getTimeKey("year"));
        });

        [Fact]
        public void Slot_model_restores_spins_up_to_the_cap_and_levels_up_by_spins_held() => GameRun.Isolated(() =>
        {
            ModelHelper.getInstance().initModeListen();
            ModelEventManager.DispatchEvent("CONFIG_GAME", JsonMapper.ToObject("{\"Id\":4,\"value\":1}"));
            ModelEventManager.DispatchEvent("CONFIG_GAME", JsonMapper.ToObject("{\"Id\":5,\"value\":5}"));
            var slot = UserSlotModel.getInstance();
            var now = GameSysModel.getInstance().getGameServerTime();
            slot.data.user_spins = 30;
            Assert.Equal(0, slot.hasConvertSpins());
            slot.data.convert_time = (int)now + 60;
            Assert.Equal(0, slot.hasConvertSpins());
            slot.data.convert_time = (int)now - 600;
            Assert.Equal(50, slot.hasConvertSpins());
            slot.data.user_spins = 80;
            Assert.Equal(20, slot.hasConvertSpins());

            foreach (var row in new[] { "{\"Id\":1,\"timer\":1,\"condition\":\"spins:0\"}", "{\"Id\":2,\"timer\":2,\"condition\":\"spins:10\"}", "{\"Id\":3,\"timer\":5,\"condition\":\"spins:20\"}" })
            {
                ModelEventManager.DispatchEvent("CONFIG_SLOT_TIMER", JsonMapper.ToObject(row));
            }
            slot.data.user_spins = 15;
            Assert.Equal(2, slot.getUpSpin(1));
            Assert.Equal(1, slot.getUpSpin(2));

            Assert.Equal(new[] { true, true, false, false }, new[] { "attack", "stole", "defence", "" }.Select(s =>
            {
                slot.data.slot_status = s;
                return slot.isShowEnemyView();
            }));
        });

        [Fact]
        public void A_main_module_closes_the_others_and_opening_an_open_module_reopens_it() => GameRun.Isolated(() =>
        {
            using var game = new GameRun();
            ModuleManager.OpenModule(WinEnum.Game_Task_View);
            var task = ModuleManager.GetWindow(WinEnum.Game_Task_View);
            ModuleManager.OpenModule(WinEnum.Game_Task_View);
            Assert.NotSame(task, ModuleManager.GetWindow(WinEnum.Game_Task_View));
            Assert.True(game.IsOpen("SlotTaskView"));

            ModuleHelper.ShowAlertWindow("提示");
            ModuleManager.OpenModule(WinEnum.Game_Login_View);
            game.Until(() => !game.IsOpen("AlertWindowView"));
            Assert.False(game.IsOpen("SlotTaskView"));
            Assert.True(game.IsOpen("LoginView"));
        });

        [Fact]
        public void A_request_stops_at_an_error_with_the_alert_and_a_failed_one_does_not_call_back() => GameRun.Isolated(() =>
        {
            using var game = new GameRun();
            game.Login();
            var calls = 0;
            UserModel.getInstance().API_IdCheck("", "", () => calls++);
            game.Until(() => game.IsOpen("AlertWindowView"));
            Assert.Equal("请输入正确的姓名和身份证号", game.Text("AlertWindowView/bg/Desc"));

            var netErrors = 0;
            ModelHelper.getInstance().initModelBase(game.Server.Url, ModelHelper.getInstance()._extHash, null, () => netErrors++, null);
            game.Server.Dispose();
            UserModel.getInstance().API_IdCheck("张三", "1101", () => calls++);
            game.Until(() => netErrors == 1);
            game.Frames(0.2f);
            Assert.Equal(0, calls);
        });
    }
}
