/*
 * Holds the player's building data from DATA_USER_BUILDING_INFO. API_upBuilding sends an upgrade
 * for one building type to Buildings/upBuildings, and getNextBuildingPirce looks up prices in the
 * ConfigMapModel row for the player's city_id.
 */
using UnityEngine;
using System.Collections;
using Code.Game_hotfix.GameLib;
using Code.Game_hotfix.Module.Model.User.VO;

namespace Code.Game_hotfix.Module.Model.User {
	

	public class UserBuildingsModel:BaseModel<UserBuildingsModel>,IBaseModel {

		public UserBuildingsVo data = new UserBuildingsVo();


		public override void initDataListener()
		{
			this.setDataListen("DATA_USER_BUILDING_INFO");
		}
		public override void updateCommandData(LitJson.JsonData obj)
		{
			data.initData (obj);
		}

		/***升级建筑 开始**/
		public void API_upBuilding(string building_type,System.Action cb) {
			string url = "Buildings/upBuildings";
			Hashtable keys = new Hashtable();
			keys.Add ("building_type", building_type);
			this.request(url, keys, cb, null);
		}

		/// <summary>
		/// The price comes from the city's config row, picked by the type letter; for example, "c"
		/// reads buildingc_price. Letters other than a to e return 0.
		/// </summary>
		public long getNextBuildingPirce(string buildingType ,int level) {
			int city_id = data.city_id;
			long price = 0;
			switch(buildingType) {
			case "a":
				price = ConfigMapModel.getInstance().confs[city_id].buildinga_price;

				break;
			case "b":
				price = ConfigMapModel.getInstance().confs[city_id].buildingb_price;
				break;
			case "c":
				price = ConfigMapModel.getInstance().confs[city_id].buildingc_price;
				break;
			case "d":
				price = ConfigMapModel.getInstance().confs[city_id].buildingd_price;
				break;
			case "e":
				price = ConfigMapModel.getInstance().confs[city_id].buildinge_price;
				break;
			}
			return price;
		}

	}
}
