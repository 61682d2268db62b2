/*
 * Pop-up that shows how many spins can be reconverted. On the watch-video button it asks
 * UserSlotModel to reconvert them, then refreshes user info and closes on success.
 */
using BDFramework.UI;
using BDFramework.UFlux;
using Game.GameCore;
using DG.Tweening;
using System;
using UnityEngine.UI;
using Code.Game_hotfix.GameLib;
using Code.Game_hotfix.Module.Model.Slot;
using UnityEngine;

namespace Code.Game_hotfix.Module.View
{
    //再次旋转
    [UIAttribute((int)WinEnum.Game_Reconvert_spin_View, "Windows/Main/ReconvertSpinsView")]
    public class ReconvertSpinView : BaseView
    {
        [TransformPath("bg/msg_border/Text")]
        private Text descText;

        [TransformPath("bg/spin_val")]
        private Text spin_val;

        public ReconvertSpinView(string path) : base(path)
        {

        }

        public override void Init()
        {
            base.Init();
            this.initEvent();
            this.initView();
        }

        private void initEvent()
        {
            //返回按钮
            AddEventListener(GameEventEnum.CLICK_TO_CLOSE_AD_REWARD_VIEW, (o) => { ModuleManager.CLoseModule(WinEnum.Game_Reconvert_spin_View); });

            //领取视频
            AddEventListener(GameEventEnum.CLICK_TO_WATCH_ADREWARD_VIDEO, (o) =>
            {
         
                // User info is refreshed before the window closes, and both happen only inside the
                // success callback.
                BaseModel<UserSlotModel>.getInstance().API_reconvertSpin(() =>
                {
                    GameEventManager.DispatchEvent(GameEventEnum.UPDATE_USER_INFO);
                    ModuleManager.CLoseModule(WinEnum.Game_Reconvert_spin_View);
                });
            });
        }



        private void initView()
        {
            
            long count = BaseModel<UserSlotModel>.getInstance().hasConvertSpins();
      
            // Puts the count into the "{val}" placeholder of the label's existing text, so a count
            // of 3 turns "{val}" into "3". Once replaced, the placeholder is gone from the text.
            descText.text = descText.text.Replace("{val}", count + "");
            spin_val.text = count + "";
        }
    }

 
}
