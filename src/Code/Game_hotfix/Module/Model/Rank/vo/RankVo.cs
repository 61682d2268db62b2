/*
 * One ranking row as filled by initData. RankModel keys rows by rank_index, so a duplicate index
 * overwrites the earlier row.
 */
using UnityEngine;
using Code.Game_hotfix.GameLib;

namespace Code.Game_hotfix.Module.Model.Rank.vo {
	public class RankVo:BaseVo {

		// 用户ID 用户自增长ID
		public long id{ get; set; }

		public long user_id { get; set; }

		public long time_key { get; set; }

		public long score { get; set; }

		public long rank_index { get; set; }

		public string reward_item { get; set; }

		public string user_name { get; set; }
		public string head_url { get; set; }

	}
}
