/*
 * Tracks per-package action counts from DATA_USER_ACTION_COUNT items, keyed by flag_id. An item
 * for a known flag_id refreshes the stored object in place, a new flag_id is added, and buyCount
 * reads the count back as a number.
 */
using UnityEngine;
using Code.Game_hotfix.GameLib;
using System.Collections.Generic;
using Code.Game_hotfix.Module.Model.User.VO;

namespace Code.Game_hotfix.Module.Model.User {
	public class UserActionCountModel:BaseModel<UserActionCountModel>,IBaseModel {

		public Dictionary<string,UserActionCountVo> datas = new Dictionary<string, UserActionCountVo> ();

		public long buyCount(string flag_id) {

			if (!this.datas.ContainsKey (flag_id)) {
				return 0;
			}
			// action_count is a string and is parsed on every call. An unknown flag returns 0, and
			// a non-numeric count throws.
			return long.Parse(this.datas [flag_id].action_count);
		}
			


		public override void initDataListener()
		{
			this.setDataListen("DATA_USER_ACTION_COUNT");
		}
		public override void updateCommandData(LitJson.JsonData obj)
		{
			// The temporary object is filled first only to learn its flag_id.
			UserActionCountVo data = new UserActionCountVo ();
			data.initData (obj);
			if (this.datas.ContainsKey (data.flag_id)) {
				this.datas [data.flag_id].initData (obj);
			} else {
				this.datas [data.flag_id] = data;
			}
		}
	}
}
