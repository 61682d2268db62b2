/*
 * User info window that closes itself on one click event and opens the share window on another,
 * with both listeners registered in Init after base.Init. Opening the share window leaves this
 * window open.
 */
using System;
using BDFramework.UFlux;
using BDFramework.UI;
using Code.Game_hotfix.GameLib;
using DG.Tweening;
using Game.GameCore;
using Game.GameUtils;
using Game.Model;
using UnityEngine;
using UnityEngine.UI;
using Random = System.Random;

namespace Code.Game_hotfix.Module.View
{
        [UI((int)WinEnum.GAME_USER_INFO, "Windows/SlotUser/SlotUserInfoView")]
        public class SlotUserView: BaseView
        {
                public SlotUserView(string path) : base(path)
                {
                }

                public override void Init()
                {
                        base.Init();
                        AddEventListener("CLICK_TO_CLOSE_USER_INFO_VIEW", (o) =>
                        {
                                ModuleManager.CLoseModule(WinEnum.GAME_USER_INFO);
                        });   
                        
                        // The event name is spelled OEPN here, so the button must raise exactly
                        // this string.
                        AddEventListener("CLICK_TO_OEPN_SHARE_VIEW", (o) =>
                        {
                                ModuleManager.OpenModule(WinEnum.Game_Share_View);
                        });
                       
                }
        }
}
