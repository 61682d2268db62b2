/*
 * Red power window. Its only behavior is closing itself when CLICK_TO_CLOSE_SLOT_RED_POWER_VIEW is
 * raised; Init registers that listener after base.Init.
 */
using BDFramework.UFlux;
using BDFramework.UI;
using Code.Game_hotfix.GameLib;
using DG.Tweening;
using Game.GameCore;
using Game.GameUtils;
using Game.Model;
using UnityEngine;
using UnityEngine.UI;

namespace Code.Game_hotfix.Module.View
{
    [UI((int)WinEnum.SLOT_RED_POWER_VIEW, "Windows/SlotRedPower/SlotRedPowerView")]
    public class SlotRedPowerView : BaseView
    {
        public SlotRedPowerView(string path) : base(path)
        {
        }
        public override void Init()
        {
            
            base.Init();
            AddEventListener("CLICK_TO_CLOSE_SLOT_RED_POWER_VIEW", (o) =>
            {
                ModuleManager.CLoseModule(WinEnum.SLOT_RED_POWER_VIEW);
            });

        }
    }
}
