/*
 * Window tests that log in through GameRun and drive real views by clicking node paths, then read
 * node state, sprites, text and the fake server's player record. The city, maps and rank tests
 * change the server player or wait for model fields, so each reply reaches both the models and the
 * views. The other tests open and close the task, user, share, red reward, shop, ad and prompt
 * windows. The final test checks that the ad test buttons log calls whose ids come from the
 * matching ad config tables.
 */
using System.Collections.Generic;
using System.Linq;
using BDFramework.UI;
using Code.Game_hotfix.GameLib;
using Code.Game_hotfix.Module;
using Code.Game_hotfix.Module.Model.ConfigAd;
using Code.Game_hotfix.Module.Model.User;
using Code.Game_hotfix.Module.View;
using Game.GameCore;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class WindowTests
    {
        /// <summary>
        /// Path template for a building's hammer button, where {0} is the building letter a to e.
        /// </summary>
        const string Hammer = "SlotCityView/background/buildings/building{0}/hammer";

        [Fact]
        public void City_shows_buildings_by_level_builds_with_gold_and_refuses_without() => GameRun.Isolated(() =>
        {
            using var game = new GameRun();
            game.Login();
            game.Click("MainView/bg/top_buttons/btn_city");
            game.Until(() => game.IsOpen("SlotCityView") && game.IsOpen("GameTopView") && !game.IsOpen("MainView"));
            // At level 0, building a is hidden and its hammer is shown instead. Hammer e has no
            // material, so it is not greyed out.
            Assert.False(game.Node("SlotCityView/background/buildings/buildinga/building").gameObject.activeSelf);
            Assert.True(game.Node(string.Format(Hammer, "a")).gameObject.activeSelf);
            Assert.Null(game.Node(string.Format(Hammer, "e")).GetComponent<Image>().material);

            var player = Assert.Single(game.Server.Players.Values);
            // The server player is edited before the build click, so the reply carries 1200 gold
            // and level 7 for building c back to the client.
            player.gold = 1200;
            player.building_seat_level_c = 7;
            game.Click(string.Format(Hammer, "a"));
            game.Until(() => UserBuildingsModel.getInstance().data.building_seat_level_a == 1);
            var top = game.Node("SlotCityView/background/buildings/buildingc/building");
            Assert.True(top.gameObject.activeSelf);
            // The sprite path holds the letter's position (c is 3, a is 1) and the level, so c at
            // level 7 maps to folder 3, image c7.
            Assert.Equal("Image/slotbuildings/3/c7", top.GetComponent<Image>().sprite?.name);
            var building = game.Node("SlotCityView/background/buildings/buildinga/building");
            Assert.True(building.gameObject.activeSelf);
            Assert.Equal("Image/slotbuildings/1/a1", building.GetComponent<Image>().sprite.name);
            // A fresh build spawns the build effect under the building node.
            Assert.NotNull(building.Find("Effect_make_building(Clone)"));
            // 1200 gold minus the shown 200 means building a cost 1000. The 200 left is too little
            // for b, so b's hammer turns grey.
            Assert.Equal("200", game.Text("GameTopView/top_bg/gold_border/value"));
            Assert.Equal("Materials/UIGray", game.Node(string.Format(Hammer, "b")).GetComponent<Image>().material.name);

            game.Click(string.Format(Hammer, "b"));
            game.Until(() => game.IsOpen("AlertWindowView"));
            // Clicking the grey hammer raises an alert, and the server level of b stays 0.
            Assert.Equal(0, player.building_seat_level_b);
            game.Click("SlotCityView/background/btn_back");
            game.Until(() => game.IsOpen("MainView") && !game.IsOpen("SlotCityView"));
        });

        [Fact]
        public void City_maps_mark_the_areas_before_the_players_city_done() => GameRun.Isolated(() =>
        {
            using var game = new GameRun();
            game.Login();
            Assert.Single(game.Server.Players.Values).city_id = 3;
            game.Click("MainView/bg/top_buttons/btn_city");
            game.Until(() => game.IsOpen("SlotCityView"));
            game.Click(string.Format(Hammer, "a"));
            // The build reply carries the server's city_id, so the client model holds 3 before the
            // maps open.
            game.Until(() => UserBuildingsModel.getInstance().data.city_id == 3);
            game.Click("SlotCityView/background/btn_maps");
            var areas = new[] { "area1", "area2", "area3" }.Select(a => game.Node("SlotCityMapsView/area/" + a).GetComponent<Image>().sprite.name);
            // For city 3, areas 1 and 2 show as done and area 3, the current one, shows as locked.
            Assert.Equal(new[] { "Image/slotmaps/map_area_succ", "Image/slotmaps/map_area_succ", "Image/slotmaps/map_area_lock" }, areas);
            game.Click("SlotCityMapsView/btn_close");
            Assert.False(game.IsOpen("SlotCityMapsView"));
        });

        [Fact]
        public void Rank_shows_one_row_a_player_with_its_rewards() => GameRun.Isolated(() =>
        {
            using var game = new GameRun();
            game.Login();
            game.Click("MainView/bg/top_buttons/btn_rank");
            // Two children means the row template plus one cloned row for the single player.
            game.Until(() => game.Node("SlotRankView/bg/Scroll View/Viewport/Content").childCount == 2);
            var row = game.Node("SlotRankView/bg/Scroll View/Viewport/Content/row(Clone)");
            Assert.Equal(UserModel.getInstance().data.user_name, row.Find("name").GetComponent<Text>().text);
            // The score column shows the player's gold.
            Assert.Equal(UserModel.getInstance().data.gold + "", row.Find("score_val").GetComponent<Text>().text);
            var rewards = row.GetComponentsInChildren<Image>().Where(i => i.name == "reward_item(Clone)").ToArray();
            Assert.Equal(new[] { "Image/rewarditem/coin", "Image/rewarditem/spin" }, rewards.Select(r => r.sprite.name));
            // The rewards are a coin and a spin item, and the spin shows 50. The content is sized
            // to one row of 100.
            Assert.Equal("50", rewards[1].transform.Find("value").GetComponent<Text>().text);
            Assert.Equal(100, game.Node("SlotRankView/bg/Scroll View/Viewport/Content").GetComponent<RectTransform>().sizeDelta.y);
            game.Click("SlotRankView/bg/btn_close");
            game.Until(() => !game.IsOpen("SlotRankView"));
        });

        [Fact]
        public void Wheel_spins_and_stops_on_the_slot_of_its_result() => GameRun.Isolated(() =>
        {
            var logs = new List<string>();
            Application.logMessageReceived += logs.Add;
            using var game = new GameRun();
            game.Login();
            game.Click("MainView/bg/top_buttons/btn_wheel");
            var wheel = (WheelView)ModuleManager.GetWindow(WinEnum.Game_Wheel_View);
            game.Click("SlotWheelView/bg/btn_run");
            // The wheel is running right after the click and stops on its own after some frames.
            Assert.True(wheel.isRun);
            game.Until(() => !wheel.isRun);
            // The result index is the number after the last "=" in the latest log line that
            // mentions result_index.
            var result = int.Parse(logs.Last(l => l.Contains("result_index")).Split('=').Last());
            // Each slot spans 45 degrees, so result 2 must rest near 90 degrees, within 3 degrees
            // either way.
            Assert.InRange(game.Node("SlotWheelView/bg/wheel_run").eulerAngles.z % 360 - 45 * result, -3, 3);
            game.Click("SlotWheelView/bg/btn_close");
            game.Until(() => !game.IsOpen("SlotWheelView"));
        });

        [Fact]
        public void Ad_reward_buttons_open_the_normal_or_the_gift_panel() => GameRun.Isolated(() =>
        {
            using var game = new GameRun();
            game.Login();
            game.Click("MainView/bg/top_buttons/btn_ad_gift");
            // The gift button shows only the gift panel, and the normal button only the normal
            // panel.
            Assert.True(game.Node("SlotAdRewardView/adtype_gift").gameObject.activeSelf);
            Assert.False(game.Node("SlotAdRewardView/adtype_normal").gameObject.activeSelf);
            game.Click("SlotAdRewardView/btn_close");
            Assert.False(game.IsOpen("SlotAdRewardView"));
            game.Click("MainView/bg/top_buttons/btn_ad_normal");
            Assert.True(game.Node("SlotAdRewardView/adtype_normal").gameObject.activeSelf);
            Assert.False(game.Node("SlotAdRewardView/adtype_gift").gameObject.activeSelf);
        });

        [Fact]
        public void Task_user_info_share_red_reward_and_shop_open_and_close() => GameRun.Isolated(() =>
        {
            using var game = new GameRun();
            game.Login();
            var clicks = new[]
            {
                ("MainView/bg/top_buttons/btn_task", "SlotTaskView"), ("SlotTaskView/btn_close", null),
                ("GameTopView/top_bg/user_avatar", "SlotUserInfoView"), ("SlotUserInfoView/btn_share", "SlotShareView"),
                ("SlotShareView/btn_close", null), ("SlotUserInfoView/btn_close", null),
                ("GameTopView/top_bg/btn_red_reward", "RedRewardView"), ("RedRewardView/btn_record", "RedRewardRecordView"),
                ("RedRewardRecordView/btn_close", null), ("RedRewardView/btn_close", null),
            };
            // Each entry clicks a path and then checks either that the named window opened, or,
            // when it names none, that the window at the first segment of the path closed.
            foreach (var (path, opens) in clicks)
            {
                game.Click(path);
                Assert.True(opens == null ? !game.IsOpen(path.Split('/')[0]) : game.IsOpen(opens), path);
            }
            ModuleManager.OpenModule(WinEnum.SHOP_VIEW);
            // The shop's base_row is a template for cloned rows and must stay hidden.
            Assert.False(game.Node("ShopView/bg/Scroll View/Viewport/Content/base_row").gameObject.activeSelf);
            game.Click("ShopView/bg/btn_close");
            game.Until(() => !game.IsOpen("ShopView"));
        });

        [Fact]
        public void Module_helper_alert_confirm_and_prompts_show_their_text_and_close() => GameRun.Isolated(() =>
        {
            using var game = new GameRun();
            var calls = new List<string>();
            ModuleHelper.ShowAlertWindow("提示", () => calls.Add("alert"));
            Assert.Equal("提示", game.Text("AlertWindowView/bg/Desc"));
            game.Click("AlertWindowView/bg/btn_ok");
            game.Until(() => !game.IsOpen("AlertWindowView"));

            foreach (var button in new[] { "btn_ok", "btn_cancel" })
            {
                // The confirm window runs twice, once per button. The expected alert, ok, cancel
                // list shows that each button runs only its own callback.
                ModuleHelper.ShowConfirmWindow("确定?", () => calls.Add("ok"), () => calls.Add("cancel"));
                Assert.Equal("确定?", game.Text("ConfirmWindowView/bg/desc"));
                game.Click("ConfirmWindowView/bg/" + button);
                game.Until(() => !game.IsOpen("ConfirmWindowView"));
            }
            Assert.Equal(new[] { "alert", "ok", "cancel" }, calls);

            ModuleHelper.ShowGameMsg("金币+100");
            Assert.Equal("金币+100", game.Text("PromptView/game_msg_border/desc"));
            // A game message is still open after 1.2 seconds and closes later. A system message is
            // still open after 1.8 seconds.
            game.Frames(1.2f);
            Assert.True(game.IsOpen("PromptView"));
            game.Until(() => !game.IsOpen("PromptView"));
            ModuleHelper.ShowSysMsg("网络错误");
            Assert.Equal("网络错误", game.Text("PromptView/sys_msg_border/desc"));
            game.Frames(1.8f);
            Assert.True(game.IsOpen("PromptView"));
            game.Until(() => !game.IsOpen("PromptView"));
        });

        [Fact]
        public void Ad_test_buttons_ask_the_sdk_for_a_weighted_random_id_of_their_kind() => GameRun.Isolated(() =>
        {
            var logs = new List<string>();
            // Only lines that start with "ad: " are kept. Their format is "ad: kind id", with an
            // orientation at the end for the video kinds.
            Application.logMessageReceived += line => { if (line.StartsWith("ad: ")) logs.Add(line); };
            using var game = new GameRun();
            game.Login();
            ModuleManager.OpenModule(WinEnum.Game_Ad_Test_View);
            for (var i = 1; i <= 10; i++)
            {
                game.Click("TestAdView/btn_" + i);
            }
            // The id is the third space-separated token of a log line.
            string Id(string line) => line.Split(' ')[2];
            // Ten buttons give eight lines, so two of the buttons log nothing with this prefix.
            Assert.Equal(8, logs.Count);
            Assert.Equal(new[] { "banner", "close", "reward-video", "fullscreen-video", "fullscreen-video", "fullscreen-video", "splash", "close" }, logs.Select(l => l.Split(' ')[1]));
            // Each id must be a key of the config table for its ad kind. The two fullscreen lines
            // from the half-native table differ only in orientation.
            Assert.Contains(Id(logs[0]), ConfigAdBottomModel.getInstance().confs.Keys);
            Assert.Equal("ad: close native", logs[1]);
            Assert.Contains(Id(logs[2]), ConfigModelConfigAdRewardVideoModel.getInstance().confs.Keys);
            Assert.Contains(Id(logs[3]), ConfigModelConfigAdNormalVideoModel.getInstance().confs.Keys);
            Assert.EndsWith("portrait", logs[3]);
            Assert.Contains(Id(logs[4]), ConfigAdHalfNewNativeModel.getInstance().confs.Keys);
            Assert.EndsWith("landscape", logs[4]);
            Assert.Contains(Id(logs[5]), ConfigAdHalfNewNativeModel.getInstance().confs.Keys);
            Assert.EndsWith("portrait", logs[5]);
            Assert.Contains(Id(logs[6]), ConfigModelConfigAdSplashModel.getInstance().confs.Keys);
            Assert.Equal("ad: close native", logs[7]);
        });
    }
}
