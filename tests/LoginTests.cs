/*
 * Logs in through the login window and checks the result: each test boots the client against the
 * in-process server, clicks and types on scene paths, then compares window texts, the client's
 * model singletons and the server's player records. Each body runs inside GameRun.Isolated, so
 * models such as UserModel and VersionModel start new in every test.
 */
using System.Collections.Generic;
using Code.Game_hotfix.GameLib;
using Code.Game_hotfix.Module.Model;
using Code.Game_hotfix.Module.Model.Slot;
using Code.Game_hotfix.Module.Model.User;
using Game.GameCore;
using Game.Model;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class LoginTests
    {
        [Fact]
        public void Start_opens_the_login_window_and_plays_music() => GameRun.Isolated(() =>
        {
            var logs = new List<string>();
            // Subscribed before GameRun is built, so messages logged while the client boots are
            // caught too.
            Application.logMessageReceived += logs.Add;
            using var game = new GameRun();
            game.Frames(0.2f);
            Assert.True(game.IsOpen("LoginView"));
            Assert.Contains("play music Audio/bg", logs);
        });

        [Fact]
        public void Agree_toggles_its_mark_and_the_terms_buttons_show_the_servers_texts() => GameRun.Isolated(() =>
        {
            using var game = new GameRun();
            var version = MainBaseClass<VersionModel>.getInstance().data;
            // The protocol texts arrive from the server after boot, and this wait ends only once
            // the data object read above has been filled.
            game.Until(() => version.customer_protocol != null);
            var mark = game.Node("LoginView/bottom/btn_check_agree/Image").gameObject;
            // Each click flips the mark: the first shows it and the second hides it again.
            game.Click("LoginView/bottom/btn_check_agree");
            Assert.True(mark.activeSelf);
            game.Click("LoginView/bottom/btn_check_agree");
            Assert.False(mark.activeSelf);

            game.Click("LoginView/bottom/btn_yhxy");
            Assert.Equal(version.customer_protocol_name, game.Text("GameXYView/bg/title"));
            Assert.Equal(version.customer_protocol, game.Text("GameXYView/bg/Scroll View/Viewport/Content/Text"));
            game.Click("GameXYView/bg/btn_agree");
            game.Until(() => !game.IsOpen("GameXYView"));
            // Unlike the first terms button, whose title comes from the server, this one has a
            // fixed title; its body still comes from the server.
            game.Click("LoginView/bottom/btn_ysxy");
            Assert.Equal("隐私政策", game.Text("GameXYView/bg/title"));
            Assert.Equal(version.customer_secret_protocol, game.Text("GameXYView/bg/Scroll View/Viewport/Content/Text"));
        });

        [Fact]
        public void Login_is_refused_until_the_terms_are_agreed_then_fills_the_models_from_the_server() => GameRun.Isolated(() =>
        {
            using var game = new GameRun();
            game.Click("LoginView/bottom/btn_login");
            Assert.Equal("请阅读并同意相关协议", game.Text("PromptView/sys_msg_border/desc"));
            // Half a second of frames gives any request time to arrive, so an empty player table
            // shows that the refused login created no account.
            game.Frames(0.5f);
            Assert.Empty(game.Server.Players);

            game.Login();
            // Logging in creates exactly one player record, and the client's models must mirror
            // its fields.
            var player = Assert.Single(game.Server.Players.Values);
            Assert.Equal(player.user_id, UserModel.getInstance().data.user_id);
            Assert.Equal(player.gold, UserModel.getInstance().data.gold);
            Assert.Equal(player.pass_key, ModelHelper.getInstance()._extHash["pass_key"]);
            Assert.Equal(player.user_spins, UserSlotModel.getInstance().data.user_spins);
            Assert.Equal(player.convert_time, UserSlotModel.getInstance().data.convert_time);
            Assert.Equal(player.city_id, UserBuildingsModel.getInstance().data.city_id);
            Assert.Equal(1500, ConfigMapModel.getInstance().confs[1].buildingb_price);
        });

        [Fact]
        public void Real_name_check_refuses_an_empty_field_then_saves_and_runs_the_next_check() => GameRun.Isolated(() =>
        {
            using var game = new GameRun();
            game.Login();
            game.Until(() => game.IsOpen("SlotUserIDCheckView"));
            // Only the name is filled, so the check refuses and the server's id_name stays empty.
            game.Player.Type("SlotUserIDCheckView/bg/name_input", "张三");
            game.Click("SlotUserIDCheckView/bg/btn_check");
            Assert.Equal("输入有误", game.Text("PromptView/sys_msg_border/desc"));
            game.Frames(0.5f);
            var player = Assert.Single(game.Server.Players.Values);
            Assert.Equal("", player.id_name);

            game.Player.Type("SlotUserIDCheckView/bg/id_input", "110101199001011234");
            game.Click("SlotUserIDCheckView/bg/btn_check");
            // With both fields filled, the check window closes and the daily check-in opens next.
            game.Until(() => game.IsOpen("DailyCheckInView") && !game.IsOpen("SlotUserIDCheckView"));
            Assert.Equal("张三", player.id_name);
            Assert.Equal("110101199001011234", UserModel.getInstance().data.id_number);
        });
    }
}
