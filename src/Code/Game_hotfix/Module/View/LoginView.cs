/*
 * Login screen: it toggles a consent checkmark, opens an agreement window, and on the login button
 * signs in through UserModel. It opens the main view only once the login callback fires. On "win"
 * it uses a locally generated id kept in SysPlayerPrefs, and on other platforms the id supplied by
 * GameEnv.
 */
using BDFramework;
using BDFramework.UI;
using BDFramework.UFlux;
using Game.GameCore;
using UnityEngine;
using UnityEngine.UI;
using Code.Game_hotfix.GameLib;
using Code.Game_hotfix.Module.Model.User;

namespace Code.Game_hotfix.Module.View
{
    [UIAttribute((int)WinEnum.Game_Login_View, "Windows/Login/LoginView")]
    public class LoginView : BaseView
    {
        private string device_id = ""; //设备id
        /// <summary>
        /// Only continueLogin writes this field.
        /// </summary>
        private string device_type = ""; //设备类型 ios 和 安卓
        private string android_device_info = ""; //安卓设备信息


        [TransformPath("background")]
        private RectTransform background = null;

        /// <summary>
        /// Its active state is the consent flag, and visible means agreed.
        /// </summary>
        [TransformPath("bottom/btn_check_agree/Image")]
        public Image agree_image = null;


        public LoginView(string path) : base(path)
        {

        }

        //初始化逻辑
        public override void Init()
        {
            // Events are bound first, then the consent toggle, and background music starts last.
            base.Init();
            this.clearModel();
            this.initEvent();
            this.initView();

             AudioManager.Instance.playMusic("bg",true);
        }

        private void initView()
        {
            //协商同意
            AddEventListener(GameEventEnum.CLICK_TO_AGREE_XY, (o) =>
            {
                // Each click flips visibility, so two clicks return it to the starting state.
                agree_image.gameObject.SetActive(!agree_image.gameObject.activeSelf);
            });
        }

        public override void OnInitFinish()
        {
            base.OnInitFinish();
        }

        private void clearModel()
        {
           
        }

        //初始化事件
        private void initEvent()
        {
            //打开协议
            AddEventListener(GameEventEnum.CLICK_TO_OPEN_XY, (o) =>
            {
                //传参协议类型
                ModuleManager.OpenModule(WinEnum.Game_Public_XYView);
                // The event payload is passed as a string to setXy on the window opened just
                // above. If GetWindow does not return a GameXYView, the cast gives null.
                var xy = (o.ToString());
                //查找视图并传参
                var gameXyView = ModuleManager.GetWindow(WinEnum.Game_Public_XYView) as GameXYView;
                gameXyView.setXy(xy);
            });


            AddEventListener(GameEventEnum.CLICK_TO_LOGIN_WECHAT, (obj) =>
            {
                // Login is refused with a message until the checkmark is visible.
                if (!agree_image.gameObject.activeSelf)
                {
                    ModuleHelper.ShowSysMsg("请阅读并同意相关协议");
                    return;
                }

                string uid = "";
                if(GameEnv.instance.PlatformType=="win")
                {
                    uid = GameEnv.instance.platform_uid;
                    // On "win", the value read from the SysPlayerPrefs key "uuid" is the one used.
                    // When it is empty or null, a new id is generated and saved, so later launches
                    // reuse the same id.
                    uid = SysPlayerPrefs.GetValue("uuid");
                    if (uid == "" || uid == null)
                    {
                        uid = CommonsFunc.uuid();
                        SysPlayerPrefs.Save("uuid", uid);
                    }
                
                    Debug.Log("开始登录");
                    // The uid fills both identity arguments, with platform "win". The main view
                    // opens only when the login callback fires.
                    BaseModel<UserModel>.getInstance().API_Login(uid, "win", uid, "0", "0", true, () =>
                    {
                        
                        ModuleManager.OpenModule(WinEnum.Game_Main_View);
                    });
                 
                   

                }else{
                    // Other platforms send GameEnv's platform uid together with its PlatformType
                    // string.
                    uid = GameEnv.instance.platform_uid;
                    Debug.Log("开始登录");
                    BaseModel<UserModel>.getInstance().API_Login(uid, GameEnv.instance.PlatformType, uid, "0", "0", true, () =>
                    {
                        ModuleManager.OpenModule(WinEnum.Game_Main_View);
                    });
                }

            });
        }



        public override void Destroy()
        {
            base.Destroy();
        }

        private void continueLogin()
        {
            // Maps GameConfig.platform_type to device_type, and any value other than android, ios
            // or win falls back to "win".
            switch (GameConfig.platform_type)
            {
                case "android":
                    device_type = "android";
                    break;
                case "ios":
                    device_type = "ios";
                    break;
                case "win":
                    device_type = "win";
                    break;
                default:
                    device_type = "win";
                    break;
            }
        }



    }
}
