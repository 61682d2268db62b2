/*
 * Unit tests that pin down the game's shared rules: seat layout, weighted picks, shuffling,
 * JSON-to-value-object parsing, scroll sizing, event order, and the daily, clock and spin rules of
 * the user, system and slot models. The first tests call static helpers directly. Tests wrapped in
 * GameRun.Isolated work through the model singletons. The module and request tests also drive a
 * GameRun with its fake server, and wait on frames until a window opens or closes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BigInteger = System.Numerics.BigInteger;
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
        /// <summary>
        /// Value object with one property per type family that initData converts: integer, long,
        /// string, raw JsonData and BigInteger.
        /// </summary>
        class SampleVo : BaseVo
        {
            public long gold { get; set; }
            public int level { get; set; }
            public string name { get; set; }
            public JsonData items { get; set; }
            public BigInteger big { get; set; }
        }

        /// <summary>
        /// Builds the yyyyMMdd key for a local date the given number of days back, so the tests can
        /// match the day keys used by the models.
        /// </summary>
        static string Day(int daysAgo) => DateTime.Now.AddDays(-daysAgo).ToString("yyyyMMdd");

        [Fact]
        public void Middle_seat_point_centres_an_odd_count_and_starts_an_even_one_at_zero()
        {
            // With three seats 10 apart, the middle seat sits at 0 and its neighbours at -10 and
            // 10. With two seats, the first starts at 0 instead of being centred.
            Assert.Equal(new[] { -10f, 0, 10 }, new[] { 1, 2, 3 }.Select(i => CommonsFunc.middleSeatPoint(i, 3, 10)));
            Assert.Equal(new[] { 0f, 10 }, new[] { 1, 2 }.Select(i => CommonsFunc.middleSeatPoint(i, 2, 10)));
        }

        [Fact]
        public void Weight_round_never_picks_a_zero_weight_and_shuffling_keeps_every_item()
        {
            var weights = new Dictionary<string, int> { { "never", 0 }, { "a", 1 }, { "b", 3 } };
            // Over 400 draws with weights 1 and 3, the chance that "a" never appears is (3/4)^400,
            // so both assertions on a and b hold in practice and the zero-weight key must be
            // skipped outright.
            var picks = Enumerable.Range(0, 400).Select(_ => CommonsFunc.weightRound(weights)).ToList();
            Assert.DoesNotContain("never", picks);
            Assert.Contains("a", picks);
            Assert.Contains("b", picks);
            var items = Enumerable.Range(0, 20).ToList();
            // Sorting the shuffled list back must give 0..19 again, so the shuffle neither drops
            // nor repeats an element.
            Assert.Equal(items, CommonsFunc.RandomSortList(items).OrderBy(i => i));
        }

        [Fact]
        public void Vo_init_data_parses_each_type_and_skips_a_bad_value_with_a_log()
        {
            var logs = new List<string>();
            Application.logMessageReceived += logs.Add;
            var vo = new SampleVo { level = 7 };
            // The string "12.9" must become 12, the unparsable "many" must leave level at its
            // earlier 7 and log an error naming the field and raw value, and the number 5 must
            // become the string "5". The unknown key "other" must be ignored without failing.
            vo.initData(JsonMapper.ToObject("{\"gold\":\"12.9\",\"level\":\"many\",\"name\":5,\"items\":{\"x\":1},\"other\":1}"));
            Application.logMessageReceived -= logs.Add;
            Assert.Equal(12, vo.gold);
            Assert.Equal(7, vo.level);
            Assert.Equal("5", vo.name);
            Assert.Equal(1, (int)vo.items["x"]);
            Assert.Contains("[error] 解析出错level=======many", logs);
            // 12345678901234567 is odd and above 2^53, so it has no exact double. The exact match
            // therefore shows that long values are not parsed through a double. The BigInteger
            // value exceeds even a long.
            vo.initData(JsonMapper.ToObject("{\"level\":3.9,\"gold\":\"12345678901234567\",\"big\":\"123456789012345678901234567\"}"));
            Assert.Equal(3, vo.level);
            Assert.Equal(12345678901234567, vo.gold);
            Assert.Equal(BigInteger.Parse("123456789012345678901234567"), vo.big);
        }

        [Fact]
        public void Slot_vo_reads_a_false_stole_seat_as_zero()
        {
            // A stolen-seat entry stored as JSON false must read as 0, while numeric entries keep
            // their value.
            var slot = new UserSlotVo { enemy_stole_seats = "{\"1\":200,\"3\":false}" };
            Assert.Equal(new Dictionary<string, int> { { "1", 200 }, { "3", 0 } }, slot.EnemyStoleSeats);
        }

        [Fact]
        public void Calc_scroll_sizes_the_content_and_places_rows_from_the_top()
        {
            // The expected 210 by 170 fits two columns of 100 with one gap of 10, and three rows
            // of 50 with two gaps of 10, since five items over two columns need three rows.
            Assert.Equal(new Vector2(210, 170), CalcScroll.getContextSize(5, 100, 50, 10, 2));
            // Column 1 lands at 100 + 10 = 110, and row 1 at -(50 + 10) = -60, so rows grow
            // downward from the top edge.
            Assert.Equal(new Vector2(110, -60), CalcScroll.getPos(1, 1, 100, 50, 10, 0, 0));
        }

        [Fact]
        public void Model_events_reach_before_then_main_then_after_listeners() => GameRun.Isolated(() =>
        {
            var order = new List<string>();
            // Listeners are registered as after, main, before, yet they fire as before, main,
            // after. The listener kind sets the order, not the order of registration.
            ModelEventManager.AddEventListenerOnAfter("KEY", () => order.Add("after"));
            ModelEventManager.AddEventListener("KEY", data => order.Add("main " + data["v"]));
            ModelEventManager.AddEventListenerOnBefore("KEY", () => order.Add("before"));
            ModelEventManager.DispatchEvent("KEY", JsonMapper.ToObject("{\"v\":1}"));
            Assert.Equal(new[] { "before", "main 1", "after" }, order);
        });

        [Fact]
        public void User_model_daily_lights() => GameRun.Isolated(() =>
        {
            var user = UserModel.getInstance();
            Assert.Equal(new[] { 0, 1, 1, 1, 1, 1, 1 }, user.getDailyInfos().Values);
            // A mark dated today with 3 turns the first three entries into -1. A mark from
            // yesterday also turns the fourth into 0. A mark two days old, or yesterday's with 7,
            // gives the same array as no arguments.
            Assert.Equal(new[] { -1, -1, -1, 1, 1, 1, 1 }, user.getDailyInfos(Day(0), 3).Values);
            Assert.Equal(new[] { -1, -1, -1, 0, 1, 1, 1 }, user.getDailyInfos(Day(1), 3).Values);
            Assert.Equal(new[] { 0, 1, 1, 1, 1, 1, 1 }, user.getDailyInfos(Day(2), 3).Values);
            Assert.Equal(new[] { 0, 1, 1, 1, 1, 1, 1 }, user.getDailyInfos(Day(1), 7).Values);
            // None of these queries may change daily_mark.
            Assert.Equal(0, user.data.daily_mark);
        });

        [Fact]
        public void Game_sys_model_counts_down_and_keys_days() => GameRun.Isolated(() =>
        {
            var system = GameSysModel.getInstance();
            var now = system.getGameServerTime();
            // 3725 seconds is 1 h 2 min 5 s, shown zero-padded. A time already passed shows
            // "0:00:00", whose hour has a single digit.
            Assert.Equal("01:02:05", system.getTimeSecond(now + 3725));
            Assert.Equal("0:00:00", system.getTimeSecond(now - 5));
            Assert.Equal(Day(0), system.getTimeKey("day"));
        });

        [Fact]
        public void Slot_model_restores_spins_up_to_the_cap_and_shows_the_enemy_by_status() => GameRun.Isolated(() =>
        {
            ModelHelper.getInstance().initModeListen();
            // initModeListen must run first, or the CONFIG_GAME events for ids 4 and 5 would reach
            // no listener and the spin rule would lack its config.
            ModelEventManager.DispatchEvent("CONFIG_GAME", JsonMapper.ToObject("{\"Id\":4,\"value\":1}"));
            ModelEventManager.DispatchEvent("CONFIG_GAME", JsonMapper.ToObject("{\"Id\":5,\"value\":5}"));
            var slot = UserSlotModel.getInstance();
            var now = GameSysModel.getInstance().getGameServerTime();
            slot.data.user_spins = 30;
            // At 30 spins, with the model's starting convert_time, nothing is restored. A
            // convert_time one minute ahead also restores nothing.
            Assert.Equal(0, slot.hasConvertSpins());
            slot.data.convert_time = (int)now + 60;
            Assert.Equal(0, slot.hasConvertSpins());
            slot.data.convert_time = (int)now - 600;
            slot.data.user_spins = 80;
            // Ten minutes after convert_time with 80 spins, 20 spins are expected back.
            Assert.Equal(20, slot.hasConvertSpins());

            // Only the attack and stole statuses show the enemy view, while defence and an empty
            // status do not.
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
            // Opening a module that is already open must build a new window instance, not return
            // the old one.
            Assert.NotSame(task, ModuleManager.GetWindow(WinEnum.Game_Task_View));
            Assert.True(game.IsOpen("SlotTaskView"));

            ModuleHelper.ShowAlertWindow("提示");
            // Login is a main module, so opening it must close the task view and the alert shown
            // just before it. The alert closes after some frames, which is why the test waits on
            // it.
            ModuleManager.OpenModule(WinEnum.Game_Login_View);
            game.Until(() => !game.IsOpen("AlertWindowView"));
            Assert.False(game.IsOpen("SlotTaskView"));
            Assert.True(game.IsOpen("LoginView"));
        });

        [Fact]
        public void A_request_stops_at_an_error_with_the_alert_and_a_failed_one_does_not_call_back() => GameRun.Isolated(() =>
        {
            var game = new GameRun();
            game.Login();
            var calls = 0;
            // An empty name and id draw an error reply. The alert must appear, and the callback
            // must not run, as the final count of 0 also shows.
            UserModel.getInstance().API_IdCheck("", "", () => calls++);
            game.Until(() => game.IsOpen("AlertWindowView"));

            var netErrors = 0;
            // Re-initialises the request layer against the fake server with the same hash, only to
            // count network errors through the fourth argument.
            ModelHelper.getInstance().initModelBase(game.Server.Url, ModelHelper.getInstance()._extHash, null, () => netErrors++, null);
            game.Server.Dispose();
            UserModel.getInstance().API_IdCheck("张三", "1101", () => calls++);
            game.Until(() => netErrors == 1);
            // A short wait after the network error makes sure no late callback runs before calls
            // is checked.
            game.Frames(0.2f);
            Assert.Equal(0, calls);
        });
    }
}
