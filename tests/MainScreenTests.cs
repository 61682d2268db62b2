/*
 * Checks the main screen after login: the top bar and spin bar, slot spins with their nine symbols
 * and payout, spin levels, the enemy attack and steal windows, spins restored while away, server
 * time polling and the daily check-in. The seed passed to GameRun picks the server's slot
 * outcomes: here seed 1 pays 300, seed 6 gives an attack and seed 7 a steal. Several tests edit
 * the server's PlayerState records directly between steps, to set up cases such as running out of
 * spins.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using BDFramework.UI;
using Code.Game_hotfix.GameLib;
using Code.Game_hotfix.Module.Model.GameSys;
using Code.Game_hotfix.Module.Model.Slot;
using Code.Game_hotfix.Module.Model.User;
using Code.Game_hotfix.Module.View;
using Game.GameCore;
using LitJson;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class MainScreenTests
    {
        const string Spin = "MainView/bg/middle/btn_spin";

        [Fact]
        public void Main_screen_and_top_bar_show_the_players_values() => GameRun.Isolated(() =>
        {
            using var game = new GameRun();
            game.Login();
            game.Frames(0.1f);
            var player = Assert.Single(game.Server.Players.Values);
            Assert.Equal(player.gold + "", game.Text("GameTopView/top_bg/gold_border/value"));
            Assert.Equal(player.reward_power + "", game.Text("GameTopView/top_bg/reward_act_border/value"));
            Assert.Equal(player.user_spins + "", game.Text("MainView/bg/middle/bar_spin_bg/spin_value"));
            // A new player starts with 50 spins (one spin leaves 49 below), and the bar is full at
            // that count.
            Assert.Equal(1, game.Node("MainView/bg/middle/bar_spin_bg/spin_bar").GetComponent<Image>().fillAmount);
            Assert.Equal("0", game.Text("MainView/bg/middle/top/last_reward_gold"));
            // Accepts any wheel countdown from 00:09:00 to 00:10:00, which leaves room for the
            // seconds that pass before this read.
            Assert.Matches("^00:(09:[0-5][0-9]|10:00)$", game.Text("MainView/bg/top_buttons/btn_wheel/time_border/Text"));
        });

        [Fact]
        public void Spin_shows_the_servers_nine_symbols_pays_and_refuses_without_spins() => GameRun.Isolated(() =>
        {
            using var game = new GameRun(seed: 1);
            game.Login();
            var main = (MainView)ModuleManager.GetWindow(WinEnum.Game_Main_View);
            // Two clicks are sent, yet the wait for 49 and the server's count below show that only
            // one spin is spent.
            game.Click(Spin);
            game.Click(Spin);
            game.Until(() => UserSlotModel.getInstance().data.user_spins == 49);
            game.Until(() => main.isShowResultFinish);

            // LastResult lists the nine symbols row by row, so column c and row r map to index c +
            // r*3; for example, column 1, row 2 gives index 7.
            var result = UserSlotModel.getInstance().data.LastResult;
            var columns = main.RectContent;
            for (var column = 0; column < 3; column++)
            {
                // Only direct children of the column count as reel items, so deeper images are
                // left out; they are read in hierarchy order, top row first.
                var items = columns.GetChild(column).GetComponentsInChildren<Image>().Where(i => i.transform.parent == columns.GetChild(column)).ToArray();
                for (var row = 0; row < 3; row++)
                {
                    Assert.Equal("Image/slotitems/item" + result[column + row * 3], items[row].sprite.name);
                }
            }
            var player = Assert.Single(game.Server.Players.Values);
            Assert.Equal(49, player.user_spins);
            Assert.Equal(300, player.last_reward_gold);
            Assert.Equal(player.gold + "", game.Text("GameTopView/top_bg/gold_border/value"));
            Assert.Equal("300", game.Text("MainView/bg/middle/top/last_reward_gold"));
            Assert.Equal("49", game.Text("MainView/bg/middle/bar_spin_bg/spin_value"));
            // The coin effect is spawned as a clone under MainView and is gone after about three
            // seconds of game time.
            Assert.NotNull(game.Player.Find("MainView/Effect_show_coin_reward_few(Clone)"));
            game.Frames(3.1f);
            Assert.Null(game.Player.Find("MainView/Effect_show_coin_reward_few(Clone)"));

            // Spins are zeroed on the server only, while the client's model still shows 49; the
            // alert that follows reads "not enough stamina".
            player.user_spins = 0;
            game.Click(Spin);
            game.Until(() => game.IsOpen("AlertWindowView"));
            Assert.Equal("体力不足", game.Text("AlertWindowView/bg/Desc"));
            game.Click("AlertWindowView/bg/btn_ok");
            game.Until(() => !game.IsOpen("AlertWindowView"));
            // One spin on the server is then enough for the next click to go through and bring the
            // client's count to 0.
            player.user_spins = 1;
            game.Click(Spin);
            game.Until(() => UserSlotModel.getInstance().data.user_spins == 0);
        });

        [Fact]
        public void Spin_level_rises_through_the_slot_timer_rows_and_a_spin_uses_it() => GameRun.Isolated(() =>
        {
            using var game = new GameRun();
            game.Login();
            var levels = new List<string>();
            // Each click steps the level through x2, x5, x10 and back to x1; the fifth click below
            // sets x2 again.
            for (var i = 0; i < 4; i++)
            {
                game.Click("MainView/bg/middle/btn_spin_level");
                levels.Add(game.Text("MainView/bg/middle/spin_timer/spin_timer_text"));
            }
            Assert.Equal(new[] { "体力x2", "体力x5", "体力x10", "体力x1" }, levels);
            game.Click("MainView/bg/middle/btn_spin_level");
            game.Click(Spin);
            // At x2 a spin costs two spins, so 50 becomes 48.
            game.Until(() => UserSlotModel.getInstance().data.user_spins == 48);
        });

        [Fact]
        public void An_attack_result_opens_the_enemy_building_and_attacking_closes_it() => GameRun.Isolated(() =>
        {
            // With seed 6 the first spin is an attack: the building is shown, the seats are
            // hidden, and the result stays unfinished until the attack.
            using var game = new GameRun(seed: 6);
            game.Login();
            game.Click(Spin);
            game.Until(() => game.IsOpen("SlotEnemyView"));
            Assert.True(game.Node("SlotEnemyView/bg/enemy_building").gameObject.activeSelf);
            Assert.False(game.Node("SlotEnemyView/bg/stole_target_1").gameObject.activeSelf);
            var main = (MainView)ModuleManager.GetWindow(WinEnum.Game_Main_View);
            Assert.False(main.isShowResultFinish);

            game.Click("SlotEnemyView/bg/enemy_building");
            game.Until(() => !game.IsOpen("SlotEnemyView"));
            var player = Assert.Single(game.Server.Players.Values);
            // The attack clears slot_status to empty and finishes the result.
            Assert.Equal("", UserSlotModel.getInstance().data.slot_status);
            Assert.True(main.isShowResultFinish);
            Assert.Equal(player.gold + "", game.Text("GameTopView/top_bg/gold_border/value"));
        });

        [Fact]
        public void A_stole_result_opens_four_seats_and_three_raids_close_it() => GameRun.Isolated(() =>
        {
            // With seed 7 the first spin is a steal: the building stays hidden and the four seats
            // can be raided.
            using var game = new GameRun(seed: 7);
            game.Login();
            game.Click(Spin);
            game.Until(() => game.IsOpen("SlotEnemyView"));
            Assert.False(game.Node("SlotEnemyView/bg/enemy_building").gameObject.activeSelf);
            game.Click("SlotEnemyView/bg/stole_target_2");
            // A raided seat shows its pit and hides its own image, while seat 1, not yet clicked,
            // has no pit.
            game.Until(() => game.Node("SlotEnemyView/bg/stole_target_2/pit").gameObject.activeSelf);
            Assert.False(game.Node("SlotEnemyView/bg/stole_target_2").GetComponent<Image>().enabled);
            Assert.False(game.Node("SlotEnemyView/bg/stole_target_1/pit").gameObject.activeSelf);
            game.Click("SlotEnemyView/bg/stole_target_1");
            game.Frames(0.5f);
            // Two raids leave the window open; the third closes it, and three seats are recorded.
            Assert.True(game.IsOpen("SlotEnemyView"));
            game.Click("SlotEnemyView/bg/stole_target_4");
            game.Until(() => !game.IsOpen("SlotEnemyView"));
            Assert.Equal(3, UserSlotModel.getInstance().data.EnemyStoleSeats.Count);
        });

        [Fact]
        public void Restored_spins_show_their_count_and_collecting_adds_them() => GameRun.Isolated(() =>
        {
            using var game = new GameRun();
            PlayerPrefs.SetString("uuid", "returning");
            var form = new Dictionary<string, string> { { "module", "User" }, { "action", "login" }, { "platform_uid", "returning" } };
            // Posting the login form straight to the server creates the account before the client
            // logs in, so its record can be edited first. The uuid set above makes the client's
            // later login reach this same record.
            new System.Net.Http.HttpClient().PostAsync(game.Server.Url + "api", new FormUrlEncodedContent(form)).Wait();
            var player = Assert.Single(game.Server.Players.Values);
            player.id_name = "张三";
            player.id_number = "110101199001011234";
            // The date key is today's local date, in yyyyMMdd form.
            player.daily_time_key = DateTime.Now.ToString("yyyyMMdd");
            player.user_spins = 30;
            // Moving convert_time back by 2000 yields 10 restored spins, as the dialog shows, and
            // collecting them takes the count from 30 to 40.
            player.convert_time -= 2000;

            game.Login();
            game.Until(() => game.IsOpen("ReconvertSpinsView"));
            Assert.Equal("离线期间恢复了10点体力", game.Text("ReconvertSpinsView/bg/msg_border/Text"));
            Assert.Equal("10", game.Text("ReconvertSpinsView/bg/spin_val"));
            game.Click("ReconvertSpinsView/bg/btn_collect");
            game.Until(() => !game.IsOpen("ReconvertSpinsView"));
            Assert.Equal(40, player.user_spins);
            Assert.Equal("40", game.Text("MainView/bg/middle/bar_spin_bg/spin_value"));
        });

        [Fact]
        public void Server_time_is_asked_for_every_three_seconds_while_logged_in() => GameRun.Isolated(() =>
        {
            using var game = new GameRun();
            // Before login, 3.5 seconds of frames leave server_time at 0, so no reply sets it
            // while logged out.
            game.Frames(3.5f);
            Assert.Equal(0, GameSysModel.getInstance().data.server_time);
            game.Login();
            var system = GameSysModel.getInstance().data;
            // Zeroes server_time, then counts game time in frame steps until a reply sets it
            // again; it fails after ten seconds of game time.
            float NextUpdate()
            {
                system.server_time = 0;
                var time = 0f;
                for (; system.server_time == 0; time += 1 / 30f)
                {
                    Assert.True(time < 10, "no update");
                    game.Frames(1 / 30f);
                }
                return time;
            }
            // The first call only lines up with a poll; the second measures one full interval,
            // which should be close to three seconds.
            NextUpdate();
            Assert.InRange(NextUpdate(), 2.5f, 3.5f);
            Assert.InRange(GameSysModel.getInstance().getGameServerTime() - DateTimeOffset.UtcNow.ToUnixTimeSeconds(), -2, 2);
        });

        [Fact]
        public void Daily_check_in_shows_the_rewards_claims_today_and_refuses_a_second_sign() => GameRun.Isolated(() =>
        {
            GameConfig.isDebug = true;
            using var game = new GameRun();
            game.Login();
            game.Until(() => game.IsOpen("DailyCheckInView"));
            Assert.Equal("Image/rewarditem/gold", game.Node("DailyCheckInView/bg/point3/Image").GetComponent<Image>().sprite.name);
            Assert.Equal("3000", game.Text("DailyCheckInView/bg/point3/Image/value"));
            // At first only day 1 holds an event parameter.
            Assert.Equal("1", game.Node("DailyCheckInView/bg/point1").GetComponent<GameButton>().game_event_param);
            Assert.Equal("", game.Node("DailyCheckInView/bg/point2").GetComponent<GameButton>().game_event_param);

            var gold = UserModel.getInstance().data.gold;
            game.Click("DailyCheckInView/bg/point1");
            // The second click on the same day still raises gold by a single reward of 1000, and
            // the window gives way to an alert.
            game.Click("DailyCheckInView/bg/point1");
            game.Until(() => !game.IsOpen("DailyCheckInView") && game.IsOpen("AlertWindowView"));
            Assert.Equal(gold + 1000, UserModel.getInstance().data.gold);

            // Feeds a day-2 config with two rewards by hand before the window is reopened.
            ModelEventManager.DispatchEvent("CONFIG_DAILY_REWARD", JsonMapper.ToObject("{\"Id\":2,\"keep_day\":2,\"items\":\"gold:2000;spin:5\"}"));
            game.Click("MainView/bg/top_buttons/btn_daily");
            var rewards = game.Node("DailyCheckInView/bg/point2").GetComponentsInChildren<Image>().Where(i => i.name.StartsWith("Image")).ToArray();
            Assert.Equal(new[] { "Image/rewarditem/gold", "Image/rewarditem/spin" }, rewards.Select(r => r.sprite.name));
            Assert.Equal(new[] { "2000", "5" }, rewards.Select(r => r.transform.Find("value").GetComponent<Text>().text));
            // The two reward icons sit 80 units apart, with the first to the right of the second.
            Assert.Equal(80, rewards[0].transform.localPosition.x - rewards[1].transform.localPosition.x);
            Assert.Equal("Materials/UIGray", game.Node("DailyCheckInView/bg/point1").GetComponent<Image>().material.name);
            Assert.Null(game.Node("DailyCheckInView/bg/point2").GetComponent<Image>().material);
            game.Click("DailyCheckInView/bg/point2");
            game.Until(() => !game.IsOpen("DailyCheckInView"));
            game.Click("MainView/bg/top_buttons/btn_daily");
            game.Click("DailyCheckInView/bg/btn_close");
            game.Until(() => !game.IsOpen("DailyCheckInView"));
            // After the day-2 click and a reopen-and-close, gold is still exactly 1000 above its
            // value before check-in.
            Assert.Equal(gold + 1000, UserModel.getInstance().data.gold);
        });
    }
}
