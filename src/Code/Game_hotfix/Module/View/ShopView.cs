/*
 * Shop window: it hides the row template, wires the close and buy button events, and closes itself
 * through ModuleManager on the close event.
 */
using BDFramework.UI;
using BDFramework.UFlux;
using Game.GameCore;
using DG.Tweening;
using Code.Game_hotfix.GameLib;
using Code.Game_hotfix.Module.Model.User;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;


namespace Code.Game_hotfix.Module.View
{
    [UIAttribute((int)WinEnum.SHOP_VIEW, "Windows/Shop/ShopView")]
    public class ShopView : BaseView
    {
         private Dictionary<string, RectTransform> cakeDic = new Dictionary<string, RectTransform>();

        [TransformPath("bg/Scroll View/Viewport/Content")]
        private RectTransform content;

        /// <summary>
        /// Hidden row kept inside Content as a template for list rows.
        /// </summary>
        [TransformPath("bg/Scroll View/Viewport/Content/base_row")]
        private RectTransform base_row;


        public ShopView(string path) : base(path)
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
            // The handlers are methods rather than lambdas, and each takes the event payload
            // object.
            AddEventListener(GameEventEnum.CLICK_TO_CLOSE_SHOP, CLICK_TO_CLOSE_SHOP);
            AddEventListener(GameEventEnum.CLICK_SHOP_BUY_BTN, CLICK_SHOP_BUY_BTN);
        }

        private void CLICK_SHOP_BUY_BTN(object obj)
        {

        }

        //关闭商店
        private void CLICK_TO_CLOSE_SHOP(object obj)
        {
            ModuleManager.CLoseModule(WinEnum.SHOP_VIEW);
        }

        //显示列表
        private void initView()
        {
            // Hiding the template first keeps it out of the visible list.
            this.base_row.gameObject.SetActive(false);
            this.updateScrollView();
        }

        private void updateScrollView(bool isUpdate = false)
        {
        }


  
    }
}
