/*
 * Shows a confirmation dialog with a message and optional OK and cancel callbacks, then closes
 * itself after any button event.
 */
using BDFramework.UI;
using BDFramework.UFlux;
using Game.GameCore;
using DG.Tweening;
using System;
using UnityEngine.UI;
using Code.Game_hotfix.GameLib;

namespace Code.Game_hotfix.Module.View
{
    [UIAttribute((int)WinEnum.Game_Public_ConfirmWindow_View, "Windows/SlotPublic/ConfirmWindowView")]
    public class ConfirmWindowView : BaseView
    {
        [TransformPath("bg/desc")]
        private Text desc = null;

        private Action okAction;
        private Action cancelAction;

        //设置数据
        public void setWindowParams(string _desc, Action okCb=null,Action cancelCb=null)
        {
           
            // Either callback may be null, and then the button handler only closes the window.
            // Each call replaces the callbacks from an earlier call.
            this.desc.text = _desc;
            this.okAction = okCb;
            this.cancelAction = cancelCb;
           
        }
        

        public ConfirmWindowView(string path) : base(path)
        {
        
        }

        public override void Init()
        {
            base.Init();
  
            AddEventListener(GameEventEnum.CLICK_CONFIRM_WINDOW_BTN, (o) =>
            {
                // Payload "1" runs the OK callback and "2" runs the cancel callback. Any other
                // value runs neither, and the window closes in every case after the callback
                // returns.
                var param = o.ToString();
                switch (param)
                {
                    case "1":
                       if(this.okAction!=null) this.okAction();
                        break;
                    case "2":
                        if(this.cancelAction!=null) this.cancelAction();
                        break;
                }
                ModuleManager.CLoseModule(WinEnum.Game_Public_ConfirmWindow_View);
            });

    

        }

     
    }
}
