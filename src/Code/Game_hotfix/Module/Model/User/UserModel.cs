/*
 * Holds the logged-in player's UserVo from DATA_USER data and wraps the login, quick_make, daily
 * sign-in and identity-check requests. After a successful login, API_Login copies user_id and the
 * UserSessionModel pass_key into ModelHelper extension values. The daily sign-in helpers compare
 * daily_time_key and daily_mark against GameSysModel day keys to decide which of seven days are
 * done, claimable now or still ahead.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Code.Game_hotfix.GameLib;
using Code.Game_hotfix.Module.Model.User.VO;
using Game.GameCore;
using Code.Game_hotfix.Module.Model.GameSys;

namespace Code.Game_hotfix.Module.Model.User {
	

	public class UserModel:BaseModel<UserModel>,IBaseModel {

		public UserVo data = new UserVo();


		public void API_quickmake(System.Action cb) {
			string url = "User/quick_make";
			Hashtable keys = new Hashtable();
			this.request(url, keys, cb, null);
		}

		public void API_DAILY(System.Action cb) {
			string url = "User/daily_sign";
			Hashtable keys = new Hashtable();
			this.request(url, keys, cb, null);
		}


		/*得到是否实名认证通过 true 没有验证 false*/
		public bool isIdCheck() {
			// Returns true (not verified) when either field is an empty string. A null field does
			// not equal "" and so counts as filled.
			return data.id_name == "" || data.id_number == "";
		}


		/**可领取状态（可领取  当当时间和当天代表的key不想同就可以领取 图标颜色的显示情况和资源状态展示一致）
未可领取 不可领取 日期比当天大的按纽
已抽到的.按钮变灰版本 今天todaykey 和 index 胡编区间 可领取显示灰度签到图标**/
		public bool isAllowLight(int indexday) {
			// For the current mark's day, the result is false if it was already signed today.
			// Earlier days are always false, and later days are true.
			if(indexday==data.daily_mark) {
				if(data.daily_time_key == GameSysModel.getInstance().getTimeKey("day")) {
					return false;
				}
				return true;
			} else if(indexday<data.daily_mark) {
				//过去时间段不能领取
				return false;
			} else {
				return true;
			}
		}

		/// <summary>
		/// Passing a non-empty time_key overwrites the local sign-in state before the map is built.
		/// </summary>
		public Dictionary<int,int> getDailyInfos(string time_key="",int daily_mark = 0) {
			//因为进行了广告的额外处理 第一次是hotfix层的上报 第二次是CS层的上报
			if(time_key!="") {
				this.data.daily_time_key = time_key;
				this.data.daily_mark = daily_mark;
			}

			//如果上次的时间小于昨天时间 或者昨天领完了第7天 则为没有领取
			if (string.IsNullOrEmpty (this.data.daily_time_key) || int.Parse (this.data.daily_time_key) < int.Parse (GameSysModel.getInstance ().lastNightTimeKey ())
				|| (this.data.daily_mark == 7 && this.data.daily_time_key == GameSysModel.getInstance ().lastNightTimeKey ())) {
				// Restarts the cycle at mark 0 when the last sign-in is older than yesterday, or
				// when day 7 was completed yesterday. The comparison parses the yyyyMMdd keys as
				// integers.
				this.data.daily_mark = 0;
			}

			// Replaces null with "" after the reset check, so the comparisons against keys below
			// never see null.
			if (this.data.daily_time_key == null) {
				this.data.daily_time_key = "";
			}
			// Values are -1 for done, 0 for claimable now and 1 for a later day. For example, mark
			// 3 signed yesterday gives days 1 to 3 as -1, day 4 as 0 and days 5 to 7 as 1; if
			// signed today, day 4 is 1 as well.
			Dictionary<int,int> infos = new Dictionary<int,int> ();
			if (this.data.daily_mark != 0) {
				for (int i = 1; i <= 7; i++) {
					if (i < this.data.daily_mark) {
						infos [i] = -1;
					} else if (this.data.daily_time_key == GameSysModel.getInstance ().getTimeKey ("day") && i==this.data.daily_mark) {
						infos [i] = -1;
					} else if (this.data.daily_time_key == GameSysModel.getInstance ().lastNightTimeKey () && i==this.data.daily_mark+1) {
						//昨天
						infos [i] = 0;
					} else if (this.data.daily_time_key == GameSysModel.getInstance ().lastNightTimeKey () && i==this.data.daily_mark) {
						//昨天 补
						infos [i] = -1;
					} else {
						infos [i] = 1;
					}
				}
			} else {
				// In a fresh cycle, day 1 is claimable and every other day lies ahead.
				for(int i=1;i<=7;i++) {
					infos[i] = i==1?0:1;
				}
			}
			return infos;
		}

		/// <summary>
		/// True when the player has never signed, or the last sign-in key is before today.
		/// </summary>
		public bool isDailyTaskInToDay() {
			if (string.IsNullOrEmpty (this.data.daily_time_key)) {
				return true;
			}
			if (int.Parse (this.data.daily_time_key) < int.Parse (GameSysModel.getInstance ().getTimeKey ("day"))) {
				return true;
			}
			return false;
		}


		public string userShortGold () {
			return CommonsFunc.userShortGoldNum (this.data.gold);
		}
		public void clearUserData() {
			data = new UserVo ();
		}
		public override void initDataListener()
		{
			this.setDataListen("DATA_USER");
		}
		public override void updateCommandData(LitJson.JsonData obj)
		{
			data.initData (obj);
		}


		/***用户 实名认证 开始**/
		public void API_IdCheck(string name,string id_number,System.Action cb) {
			string url = "User/id_valide";
			Hashtable keys = new Hashtable();
			keys.Add ("id_name", name);
			keys.Add ("id_number", id_number);
			this.request(url, keys, cb, null);
		}

		/**调用接口->用户登录 开始**/
		//platform_uid：平台账号；device_type：设备类型：ios，android；device_id：设备ID；channel_id：渠道ID；package_name：包名；
		public void API_Login(string platform_uid , string device_type ,string device_id  ,string channel_id ,string package_name, bool is_visual,System.Action cb) {
			string url = "User/login";
			Hashtable keys = new Hashtable();
			keys.Add ("platform_uid", platform_uid);
			keys.Add ("device_type", device_type);
			keys.Add ("device_id", device_id);
			keys.Add ("channel_id", channel_id);
			keys.Add ("package_name", package_name);
			// The flag is sent as 1 or 0.
			keys.Add ("is_visual",is_visual?1:0 );
			this.request(url, keys, ()=>{
				// Runs after the request succeeds, so the extension values are set before cb is
				// invoked.
				ModelHelper.getInstance().setExtHash("user_id", (this.data.user_id.ToString()));
				ModelHelper.getInstance().setExtHash("pass_key", BaseModel<UserSessionModel>.getInstance().data.pass_key);
				cb();
			}, null);
		}
		/**调用接口->用户登录 结束**/




		public bool isEnoughGold (double gold) {
			// Gold is compared as a double against the requested amount.
			return this.data.gold >= gold; 
		}

	}
}
