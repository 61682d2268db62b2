/*
 * Red reward event window that opens the record window on one click event and closes itself on
 * another, with both listeners registered in Init after base.Init. Opening the record window
 * leaves this one open.
 */
using BDFramework.UFlux;
using BDFramework.UI;
using Code.Game_hotfix.GameLib;
using Game.GameUtils;
using Game.Model;
using UnityEngine.UI;

namespace Code.Game_hotfix.Module.View
{
    /// <summary>
    /// 红包发奖活动
    /// </summary>
    [UI((int)WinEnum.GAME_RED_REWARD, "Windows/SlotRedReward/RedRewardView")]
    public class RedRewardView : BaseView
    {
        public RedRewardView(string path) : base(path)
        {
        }
        public override void Init()
        {
            base.Init();

            AddEventListener("CLICK_TO_OPEN_RED_REWARD_RECORD_VIEW", (o) =>
            {
                ModuleManager.OpenModule(WinEnum.GAME_RED_REWARD_RECORD);
            });
            
            AddEventListener("CLICK_TO_CLOSE_RED_REWARD_VIEW", (o) =>
            {
                ModuleManager.CLoseModule(WinEnum.GAME_RED_REWARD);
            });
        }
    }
}
