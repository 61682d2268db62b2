/*
 * Share screen whose only behavior is closing itself when the CLICK_TO_CLOSE_SHARE_VIEW event
 * fires.
 */
using BDFramework.UI;
using BDFramework.UFlux;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Code.Game_hotfix.Module.View
{
    //分享界面
    [UIAttribute((int) WinEnum.Game_Share_View, "Windows/SlotShare/SlotShareView")]
    public class SlotShareView : GameLib.BaseView
    { 

        public SlotShareView(string path) : base(path)
        {

        }

        public override void Init()
        {
            base.Init();
            // Uses a string event name directly rather than a GameEventEnum member.
            this.AddEventListener("CLICK_TO_CLOSE_SHARE_VIEW",(o)=>{
                
                GameLib.ModuleManager.CLoseModule(WinEnum.Game_Share_View);
            });
        }
    }
}
