/*
 * Identity check form that takes a name and an ID number and rejects empty fields with a message.
 * On success from UserModel it closes itself and dispatches CLOSE_USER_ID_CHECKIN_VIEW.
 */
using BDFramework.UI;
using BDFramework.UFlux;
using Game.GameCore;
using UnityEngine.UI;
using Code.Game_hotfix.GameLib;
using Code.Game_hotfix.Module.Model.User;

namespace Code.Game_hotfix.Module.View
{
    [UIAttribute((int)WinEnum.GAME_USER_ID_CHECKIN, "Windows/SlotUser/SlotUserIDCheckView")]
    public class SlotUserIDCheckinView : GameLib.BaseView
    {
        [TransformPath("bg/name_input")]
        public InputField name = null;
        [TransformPath("bg/id_input")]
        public InputField id_number = null;

        public SlotUserIDCheckinView(string path):base(path)
        {


        }

        public override void Init()
        {
            base.Init();
            this.AddEventListener(GameEventEnum.CLICK_TO_CHECK_IDNAME, (o) =>
            {
                // Only emptiness is checked here, so any non-empty text is sent.
                if(name.text=="" || id_number.text == "")
                {
                    ModuleHelper.ShowSysMsg("输入有误");
                    return;
                }

               
                BaseModel<UserModel>.getInstance().API_IdCheck(name.text,id_number.text,()=> {
                    // The window closes before the event is dispatched, and both happen only in
                    // the success callback.
                    GameLib.ModuleManager.CLoseModule(WinEnum.GAME_USER_ID_CHECKIN);
                    //更新成功的状态
                    GameEventManager.DispatchEvent(GameEventEnum.CLOSE_USER_ID_CHECKIN_VIEW);
                });
            });
        }
    }
}
