/*
 * Shows a one-button alert with a message and an optional action. On CLICK_ALERT_WINDOW_OK it runs
 * the action, if there is one, and then closes its own window.
 */
using System;
using BDFramework.UFlux;
using Code.Game_hotfix.GameLib;
using Code.Game_hotfix.Module.Model.Slot;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine;

namespace Code.Game_hotfix.Module.View
{
    [UI((int)BDFramework.UI.WinEnum.Game_Public_AlertView, "Windows/SlotPublic/AlertWindowView")]
    public class AlertWindowView : BaseView
    {
        [TransformPath("bg/Desc")]
        Text desc;

        private Action okAction;

        /// <summary>
        /// Calling this again replaces both the text and the action. With a null action, OK only
        /// closes the window.
        /// </summary>
        public void setWindowParams(string _desc,Action okCb){
            this.desc.text= _desc;
            this.okAction=okCb;
        }

        public AlertWindowView(string path) : base(path)
        {
        }

        public override void Init()
        {
            base.Init();
            AddEventListener("CLICK_ALERT_WINDOW_OK", o =>
            {
                if (this.okAction != null)
                {
                    this.okAction();
                }
				ModuleManager.CLoseModule(BDFramework.UI.WinEnum.Game_Public_AlertView);
			});
        }
    }
}
