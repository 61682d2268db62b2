/*
 * Top bar that shows the user's gold and reward_power from the user model. It reads both in Init
 * and again whenever UPDATE_GAME_TOP_VIEW is raised. Its two click events only open the user info
 * window and the red reward window.
 */
using BDFramework.UFlux;
using BDFramework.UI;
using Code.Game_hotfix.GameLib;
using Code.Game_hotfix.Module.Model;
using DG.Tweening;
using Game.GameCore;
using Game.GameUtils;
using Game.Model;
using UnityEngine;
using UnityEngine.UI;

namespace Code.Game_hotfix.Module.View
{
        [UI((int)WinEnum.Game_Top_View, "Windows/Main/GameTopView")]
        public class GameTopView: BaseView
        {
                [TransformPath("top_bg/user_avatar")] public Image avatar;
                
                [TransformPath("top_bg/reward_act_border/value")] public Text reward_power;
                /// <summary>
                /// Gold is set through NumberChangeComponent.Value, while reward_power is written
                /// to a plain Text.
                /// </summary>
                [TransformPath("top_bg/gold_border/value")] public NumberChangeComponent gold;
              
                [TransformPath("top_bg/shield_border")] public RectTransform shield_border;

                public GameTopView(string path) : base(path)
                {

                }


                public override void Init()
                {
                    base.Init();
                    updateTopInfo();
                    // The bar re-reads the model only at Init and when this event is raised, so a
                    // change to gold or reward_power shows only after that.
                    AddEventListener("UPDATE_GAME_TOP_VIEW", (o) =>
                    {
                        updateTopInfo();
                    });
                    AddEventListener("CLICK_TO_OPEN_USER_INFO", (o) =>
                    {
                        ModuleManager.OpenModule(WinEnum.GAME_USER_INFO);
                    });
                    AddEventListener("CLICK_TO_OPEN_RED_REWARD_VIEW", (o) =>
                    {
                        ModuleManager.OpenModule(WinEnum.GAME_RED_REWARD);
                    });
                }

                private void updateTopInfo()
                {
                    gold.Value = BaseModel<Code.Game_hotfix.Module.Model.User.UserModel>.getInstance().data.gold;
                    // Appending "" turns the number into its string form for the Text.
                    reward_power.text = BaseModel<Code.Game_hotfix.Module.Model.User.UserModel>.getInstance().data.reward_power+"";
                }

                public void updateShields()
                {
                    var imgs =  shield_border.GetComponentsInChildren<Image>();
                    var count = 0;
                    foreach (var img in imgs)
                    {
                        count++;
                    }
                }
                

        }
}
