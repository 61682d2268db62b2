/*
 * Keeps wheel data from DATA_WHEEL in one UserWheelVo updated in place. API_wheel sends an
 * Advideo/wheel_reward request with no parameters and hands cb to request as the success callback.
 */
using UnityEngine;
using System.Collections;
using Code.Game_hotfix.GameLib;
using LitJson;

using Code.Game_hotfix.Module.Model.Wheel.Vo;

namespace Code.Game_hotfix.Module.Model.Wheel {

	public class UserWheelModel:BaseModel<UserWheelModel>,IBaseModel {

		public UserWheelVo data = new UserWheelVo();


		public override void initDataListener()
		{
			this.setDataListen("DATA_WHEEL");
		}
		public override void updateCommandData(LitJson.JsonData obj)
		{
			data.initData (obj);
		}
			

		/**领豆 数据 开始**/
		public void API_wheel(System.Action cb) {
			string url = "Advideo/wheel_reward";
			Hashtable keys = new Hashtable();
			this.request(url, keys, cb, null);
		}
		/**领豆 数据 结束**/
	}
}
