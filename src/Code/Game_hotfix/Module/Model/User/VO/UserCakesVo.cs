/*
 * Per-player record with an id, twelve numbered seat values and a merge state (0 or 1 per its
 * comment), derived from BaseVo like the other value objects.
 */
using UnityEngine;
using Code.Game_hotfix.GameLib;

namespace Code.Game_hotfix.Module.Model.User.VO{
	public class UserCakesVo:BaseVo {
		
		// 用户ID 用户自增长ID
		public long user_id{ get; set; }
		//领取编号
		public long cake_id{ get; set; }

		//位置对应1
		public int seat_1{ get; set; }
		public int seat_2{ get; set; }
		public int seat_3{ get; set; }
		public int seat_4{ get; set; }
		public int seat_5{ get; set; }
		public int seat_6{ get; set; }
		public int seat_7{ get; set; }
		public int seat_8{ get; set; }
		public int seat_9{ get; set; }
		public int seat_10{ get; set; }
		public int seat_11{ get; set; }
		public int seat_12{ get; set; }
		//合并状态 0 1
		public int is_merger{get;set;}


	}
}
