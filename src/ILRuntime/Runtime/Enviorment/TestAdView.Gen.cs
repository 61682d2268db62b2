/*
 * A window view registered under Game_Ad_Test_View with the resource path
 * Windows/TestAd/TestAdView. Init runs the base setup and subscribes CLICK_TO_SHOW_AD. The handler
 * maps a numeric button id to an ad action, taking the ad unit id from the matching config model
 * singleton through roundAd and passing it to the shared ad helper singleton.
 */
namespace ILRuntime.Runtime.Enviorment
{
    [BDFramework.UFlux.UIAttribute((int)BDFramework.UI.WinEnum.Game_Ad_Test_View, "Windows/TestAd/TestAdView")]
    public class TestAdView : Code.Game_hotfix.GameLib.BaseView
    {

        public TestAdView(string path) : base(path)
        {

        }

        public override void Init()
        {
            base.Init();
            initEvent();
            initView();
        }

        private void initEvent()
        {
            AddEventListener("CLICK_TO_SHOW_AD", CLICK_TO_SHOW_AD);
        }
        private void CLICK_TO_SHOW_AD(object obj)
        {
            // The event payload is parsed as an int through its string form, so a null or
            // non-numeric payload throws; ids with no case, as well as 6 and 9, do nothing.
            int clickID = int.Parse(obj.ToString());
            string id = "";
            switch (clickID)
            {
                // Ids 1, 3, 4, 5, 7 and 8 each load an ad, and ids 2 and 10 both call
                // closeNavitiveAd.
                case 1://banner广告
                       //获取广告bannerid

                    id = Code.Game_hotfix.GameLib.BaseModel<Code.Game_hotfix.Module.Model.ConfigAd.ConfigAdBottomModel>
                                             .getInstance().roundAd().Id;

                    ByteDance.Union.Singeton<Game.Library.CSJLib.CSJFunctionScript>.Instance.LoadExpressNativeAdBottom(id);
                    break;

                case 2://关闭banner
                    ByteDance.Union.Singeton<Game.Library.CSJLib.CSJFunctionScript>.Instance.closeNavitiveAd();
                    break;

                case 3://激励视频
                    id = Code.Game_hotfix.GameLib.BaseModel<Code.Game_hotfix.Module.Model.ConfigAd.ConfigModelConfigAdRewardVideoModel>
                                                            .getInstance().roundAd().Id;
                    // The second argument is a random int from 1 to 9999998, because the int
                    // overload of Random.Range excludes its upper bound.
                    ByteDance.Union.Singeton<Game.Library.CSJLib.CSJFunctionScript>.Instance.LoadExpressRewardAdV(id, UnityEngine.Random.Range(1, 9999999));



                    break;
                case 4://普通视频
                    id = Code.Game_hotfix.GameLib.BaseModel<Code.Game_hotfix.Module.Model.ConfigAd.ConfigModelConfigAdNormalVideoModel>
                                                           .getInstance().roundAd().Id;
                    ByteDance.Union.Singeton<Game.Library.CSJLib.CSJFunctionScript>.Instance.LoadExpressFullscreenV(id, false);


                    break;

                // Ids 5 and 7 use the same config model and the same call, and differ only in the
                // bool passed: true for 5 and false for 7.
                case 5://启动图横屏
                    id = Code.Game_hotfix.GameLib.BaseModel<Code.Game_hotfix.Module.Model.ConfigAd.ConfigAdHalfNewNativeModel>
                                                           .getInstance().roundAd().Id;
                    ByteDance.Union.Singeton<Game.Library.CSJLib.CSJFunctionScript>.Instance.LoadExpressFullscreenV(id, true);


                    break;

                case 7://启动图竖屏
                    id = Code.Game_hotfix.GameLib.BaseModel<Code.Game_hotfix.Module.Model.ConfigAd.ConfigAdHalfNewNativeModel>
                                                           .getInstance().roundAd().Id;
                    ByteDance.Union.Singeton<Game.Library.CSJLib.CSJFunctionScript>.Instance.LoadExpressFullscreenV(id, false);


                    break;

                case 8://启动页
                    id = Code.Game_hotfix.GameLib.BaseModel<Code.Game_hotfix.Module.Model.ConfigAd.ConfigModelConfigAdSplashModel>
                                                          .getInstance().roundAd().Id;
                    ByteDance.Union.Singeton<Game.Library.CSJLib.CSJFunctionScript>.Instance.LoadNormalSplashAd(id);


                    break;

                case 6:
                case 9:
                    break;

                case 10://关闭普通视频
                    ByteDance.Union.Singeton<Game.Library.CSJLib.CSJFunctionScript>.Instance.closeNavitiveAd();

                    break;

            }


        }
        private void initView()
        {

        }
    }
}
