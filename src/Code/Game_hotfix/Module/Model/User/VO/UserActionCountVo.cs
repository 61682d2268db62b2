using UnityEngine;
using Code.Game_hotfix.GameLib;

namespace Code.Game_hotfix.Module.Model.User.VO{
	public class UserActionCountVo:BaseVo {

		//自增ID
		public long id{ get; set; }

		//玩家id
		public string user_id{ get; set; }

		//充值类型值 package_id
		public string flag_id{ get; set; }

		//玩家购买次数
		public string action_count{ get; set; }

		//购买时间key
		public string time_key{ get; set; }

		//充值类型 包含长期 每天 每周 每月
		public string key_type{ get; set; }

		//限购限量类型 pkg 礼包类型 spin 转转类型
		public string action_type{ get; set; }

	}
}
