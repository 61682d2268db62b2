/*
 * One slot spin outcome filled by SlotResultModel via initData: the player, the gold awarded and
 * the result value.
 */
using UnityEngine;
using Code.Game_hotfix.GameLib;

namespace Code.Game_hotfix.Module.Model.Slot.Vo{
	public class SlotResultVo:BaseVo {

		//玩家id
		public long user_id{ get; set; }

		//最近一次转动老虎机 奖励的金币数量
		public long last_reward_gold{ get; set; }

		/*上次转动开出来的结果*/
		public long last_result{ get; set; }
	}
}
