/*
 * Binds the given module id with isNoUseScaleWindow and isCLoseAndUnloader true and
 * isCloseOtherModule false; it declares no init override, so the base init runs unchanged.
 */
using BDFramework.UI;
using UnityEngine;
using Code.Game_hotfix.GameLib;
using Code.Game_hotfix.Module.Model;
using Code.Game_hotfix.Module.View;
namespace Code.Game_hotfix.Module.Controller.TestAd
{
    public class TestAdController : BaseController
    {
        public TestAdController(WinEnum module_name) : base()
        {
            controller_name = module_name;
            isNoUseScaleWindow = true;
            isCLoseAndUnloader = true;

            isCloseOtherModule = false;
        }

    }
}
