/*
 * Holds session data from DATA_USER_SESSION, including pass_key, which UserModel reads after
 * login. data stays null until initDataVo creates it, and updateCommandData calls initData on it
 * without a check.
 */
using UnityEngine;
using Code.Game_hotfix.GameLib;
using Code.Game_hotfix.Module.Model.User.VO;

namespace Code.Game_hotfix.Module.Model.User {
	public class UserSessionModel:BaseModel<UserSessionModel>,IBaseModel {

		public UserSessionVo data;

		public void initDataListener()
		{
			this.setDataListen("DATA_USER_SESSION");
		}


		public void initDataVo() {
			data = new UserSessionVo ();
		}
		public override void updateCommandData(LitJson.JsonData obj)
		{
			data.initData (obj);
		}
	}
}
