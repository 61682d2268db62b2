/*
 * Registry that opens and closes UI modules by WinEnum. Controllers are added once under their
 * ControllerName, and the static wrappers forward to the instance returned by getInstance. Opening
 * a module first closes it, optionally closes every registered module, and then calls show and
 * after on its controller. Closing calls the controller's close either at once or, for BaseView
 * windows, only after CloseViewDisAppearAni has finished.
 */
using System.Collections.Generic;

using BDFramework.UI;
using Code.Game_hotfix.Module;
using UnityEngine;
/// <summary>
/// 模块管理
/// </summary>
namespace Code.Game_hotfix.GameLib
{
    public class ModuleManager : BaseClass<ModuleManager>
    {
        public Dictionary<WinEnum, BaseController> ctrls = new Dictionary<WinEnum, BaseController>();
        /// <summary>
        /// Incremented each time a registered module is opened.
        /// </summary>
        public static int moduleCount = 0;
        public static void CreateModule(BaseController controller)
        {
            getInstance()._CreateModule(controller);
        }
        public static BaseView GetWindow(WinEnum flag)
        {
            return getInstance().getModuleWindow(flag);
        }
        public static BaseController GetController(WinEnum flag)
        {
            if (getInstance().ctrls.ContainsKey(flag))
            {
                return getInstance().ctrls[flag];
            }
            return null;
        }
        private void _CreateModule(BaseController controller)
        {

            // A second controller with the same name is only logged; the first one stays
            // registered.
            if (!ctrls.ContainsKey(controller.ControllerName))
            {
                ctrls.Add(controller.ControllerName, controller);

            }
            else
            {
                Debug.LogError("ModuleManager重复添加module");
            }


        }

        public static void CLoseModule(WinEnum moduleKey)
        {
            getInstance().closeModule(moduleKey);
        }
        /// <summary>
        /// 打开模块
        /// </summary>
        /// <param name="moduleKey"></param>
        public static void OpenModule(WinEnum moduleKey, object param = null)
        {
            getInstance().openModule(moduleKey, param);
        }
        public BaseView getModuleWindow(WinEnum module_key)
        {
            if (ctrls.ContainsKey(module_key))
            {
                return (ctrls[module_key].getWindow() as BaseView);
            }
            return null;
        }
        public  void   openModule(WinEnum module_key, object param = null)
        {
            if (ctrls.ContainsKey(module_key))
            {
                // The target is closed directly, without the disappear animation.
                ctrls[module_key].close();
            }

            if (ctrls.ContainsKey(module_key) && ctrls[module_key].isCloseOtherModule)
            {
                // Animated closes started here finish after their tweens, so they complete after
                // show and after below have already run.
                CloseAllModule();
               
            }
            // Keys that were never registered fail every check here and nothing happens.
            if (ctrls.ContainsKey(module_key))
            {
                moduleCount++;


                ctrls[module_key].show();
                ctrls[module_key].after();
            }


        }
        /// <summary>
        /// 关闭所有模块
        /// </summary>
        public void CloseAllModule()
        {
            foreach (var keyValues in ctrls)
            {
                closeModule(keyValues.Key);
            }
        }
        /// <summary>
        /// 关闭模块
        /// </summary>
        /// <param name="module_key"></param>
        public void closeModule(WinEnum module_key)
        {
            if (ctrls.ContainsKey(module_key))
            {
                // Controllers flagged isNoUseScaleCloseWindow close immediately. Otherwise close
                // is called only for a BaseView window, once its disappear tween ends; for other
                // window types this method does not call close.
                if (ctrls[module_key].isNoUseScaleCloseWindow)
                {
                    closeModuleContinue(module_key);
                    return;
                }
                if( ctrls[module_key].getWindow() is BaseView)
                (ctrls[module_key].getWindow() as BaseView).CloseViewDisAppearAni(() => {
                    closeModuleContinue(module_key);
                });
            }

        }

        private void closeModuleContinue(WinEnum module_key)
        {


            ctrls[module_key].close();

        }
    }
}
