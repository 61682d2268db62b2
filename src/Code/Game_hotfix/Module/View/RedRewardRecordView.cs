/*
 * Red reward record window. Its only behavior is closing itself when
 * CLICK_TO_CLOSE_REWARD_RECORD_VIEW is raised; Init registers that listener after base.Init.
 */
using BDFramework.UFlux;
using BDFramework.UI;
using Code.Game_hotfix.GameLib;
using Game.GameUtils;
using Game.Model;
using UnityEngine.UI;

namespace Code.Game_hotfix.Module.View
{
    [UI((int)WinEnum.GAME_RED_REWARD_RECORD, "Windows/SlotRedReward/RedRewardRecordView")]
    public class RedRewardRecordView : BaseView
    {
        public RedRewardRecordView(string path) : base(path)
        {
        }
        public override void Init()
        {
            base.Init();

            AddEventListener("CLICK_TO_CLOSE_REWARD_RECORD_VIEW", (o) =>
            {
                ModuleManager.CLoseModule(WinEnum.GAME_RED_REWARD_RECORD);
            });
        }
    }
}
