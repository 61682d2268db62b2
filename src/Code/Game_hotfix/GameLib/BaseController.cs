/*
 * Drives one UI window through UIManager, identified by controller_name cast to an int. show loads
 * the window once and shows it on the chosen layer. It then plays a scale-in pop unless that is
 * disabled, and gives the window root its own Canvas whose sorting order is
 * ModuleManager.moduleCount times GameConfig.layerIndexGap. close closes the window; when
 * isCLoseAndUnloader is set, it also unloads the window and clears isLoad, so the next show loads
 * it again. The constructor calls the virtual init, which resets layer to Bottom.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using BDFramework.UI;
using BDFramework.Mgr;
using BDFramework.UFlux;
using Game.GameCore;

namespace Code.Game_hotfix.GameLib
{
    public class BaseController : IController
    {

        protected UILayer layer = UILayer.Bottom;

        protected bool isLoad = false;
        protected bool resetMask = false;
        public bool isCloseOtherModule = false;

        protected WinEnum controller_name;

        /// <summary>
        /// 屏幕不用进行点击拦截
        /// </summary>
        protected bool isNoRayClick = false;

        /// <summary>
        /// 关闭时调用清空UIManager的数据
        /// </summary>
        protected bool isCLoseAndUnloader = false;

        /// <summary>
        /// 不使用弹出窗口通用形式
        /// </summary>
        public bool isNoUseScaleWindow;

        /// <summary>
        /// 不使用自动关闭弹出窗口
        /// </summary>
        public bool isNoUseScaleCloseWindow;

        /// <summary>
        /// 是否主ui,如果是主UI,打开时会自动关闭其他窗口
        /// </summary>
        public bool isMainUI = false;


        /// <summary>
        /// 构造函数.
        /// </summary>
        protected BaseController()
        {
            // init is virtual, so a subclass override runs here before the subclass constructor
            // body, and that body can overwrite whatever the override set.
            init();
        }

        public WinEnum ControllerName
        {
            get { return controller_name; }
            set
            {
                controller_name = value;
            }
        }

        /// <summary>
        /// 获得当前 模块的视图
        /// </summary>
        /// <returns></returns>
        public IWindow getWindow()
        {
            return UIManager.Inst.GetWindow((int)controller_name);
        }

        /// <summary>
        /// 销毁当前模块
        /// </summary>
        public virtual void close()
        {
            // Closing a window that UIManager does not have does nothing, so close can be called
            // before the first show.
            if (getWindow() == null)
            {
                return;
            }

            UIManager.Inst.CloseWindow(controller_name);

            // Unloading must also clear isLoad; otherwise show would skip LoadWindow and try to
            // show a window that is no longer loaded.
            if (isCLoseAndUnloader)
            {
                isLoad = false;
                UIManager.Inst.UnLoadWindow(controller_name);
            }
        }

        /// <summary>
        /// 隐藏当前的窗口
        /// </summary>
        public virtual void hide()
        {
        }

        public virtual void init()
        {
            layer = UILayer.Bottom;
        }

        public virtual void initData(Action cb)
        {
        }

        /// <summary>
        /// Requires the window to be a BaseView; otherwise the as cast yields null and the call
        /// throws.
        /// </summary>
        public void after()
        {
            (getWindow() as BaseView).OnInitFinish();
        }

        /// <summary>
        /// 展示当前模块
        /// </summary>
        public virtual void show()
        {
            // A main UI resets the module counter to 1, so its canvas gets the lowest sorting
            // order set below; for example, with a gap of 100 it sorts at 100.
            if (isMainUI)
            {
                ModuleManager.moduleCount = 1;
            }
            //强制先加载一次
            if (isLoad == false)
            {
                UIManager.Inst.LoadWindow(controller_name);
                isLoad = true;
            }

            //控制器初始化
            UIManager.Inst.ShowWindow(controller_name,null, resetMask, layer);
            Debug.Log("show window");
            Debug.Log(controller_name);

            this.checkAndSetPopWindow();

            Transform root = (getWindow() as BaseView).Transform;
            if (root.GetComponent<RectTransform>() != null)
            {
                if (root.gameObject.GetComponent<Canvas>() == null)
                {
                    Canvas c = root.gameObject.AddComponent<Canvas>();
                    // overrideSorting makes the window draw by its own sortingOrder rather than by
                    // its parent canvas order.
                    c.overrideSorting = true;
                    c.sortingOrder = ModuleManager.moduleCount * GameConfig.layerIndexGap;
                    // A raycaster is added only when the canvas is created here, and only if
                    // isNoRayClick is false, so the window can be left without click interception.
                    if (!isNoRayClick && root.gameObject.GetComponent<GraphicRaycaster>() == null)
                    {
                        root.gameObject.AddComponent<GraphicRaycaster>();
                    }
                }
                else
                {
                    root.gameObject.GetComponent<Canvas>().sortingOrder = ModuleManager.moduleCount * GameConfig.layerIndexGap;
                }
            }
        }

        /// <summary>
        /// 检查并设置弹出窗口的弹出效果
        /// </summary>
        private void checkAndSetPopWindow()
        {
            if (isNoUseScaleWindow)
            {
                return;
            }

            Transform root = (getWindow() as BaseView).Transform;
            //缩放的弹出窗口
            root.localScale = Vector3.zero;
            Sequence s = DOTween.Sequence();

            // Overshoots to 1.05 in 0.35 s, then settles to 1 in 0.05 s, giving a 0.4 s pop from
            // the zero scale set just above.
            s.Append(root.DOScale(new Vector3(1.05f, 1.05f, 1.05f), 0.35f));
            s.Append(root.DOScale(Vector3.one, 0.05f));
        }
    }
}
