/*
 * Ad reward pop-up with a normal panel and a gift panel. show picks which panel to reveal, and the
 * close event shuts the window.
 */
using BDFramework.UI;
using BDFramework.UFlux;
using System;
using DG.Tweening;
using Game.GameCore;
using UnityEngine;
using UnityEngine.UI;
using Code.Game_hotfix.GameLib;

namespace Code.Game_hotfix.Module.View
{
    [UIAttribute((int)WinEnum.GAME_AD_REWARD_VIEW, "Windows/SlotAdReward/SlotAdRewardView")]
    public class SlotAdRewardView : BaseView
    {

        [TransformPath("adtype_normal")]
        protected RectTransform adtype_normal;

        [TransformPath("adtype_gift")]
        protected RectTransform adtype_gift;

        public SlotAdRewardView(string path) : base(path)
        {

        }

        public void show(object param)
        {
            // The payload must parse as an integer, or Int32.Parse throws. 1 shows the normal
            // panel, 2 shows the gift panel, and other values show neither; neither case hides the
            // other panel.
            int type = Int32.Parse(param.ToString());
            switch (type)
            {
                case 1: //普通
                    adtype_normal.gameObject.SetActive(true);
                    break;
                case 2: //礼物
                    adtype_gift.gameObject.SetActive(true);
                    break;
            }
        }

        public override void Init()
        {
            base.Init();
            // Same close event name as ReconvertSpinView.
            this.AddEventListener(GameEventEnum.CLICK_TO_CLOSE_AD_REWARD_VIEW, (o) =>
            {
                ModuleManager.CLoseModule(WinEnum.GAME_AD_REWARD_VIEW);
            });

            this.AddEventListener(GameEventEnum.CLICK_TO_WATCH_ADREWARD_VIDEO, (o) =>
            {
                string t = o.ToString();
                switch (t)
                {
                    case "gift":
                        break;
                    case "normal":
                        break;
                }


            });
        }

    }
}
