/*
 * Holds the player's slot state from DATA_USER_SLOT_INFO and wraps the Slot/result and
 * Slot/reconvertSpin requests. hasConvertSpins estimates spins regenerated since convert_time,
 * using GameSysModel server time and two ConfigGameModel entries, and caps the total at FullSpin.
 * isShowEnemyView and getUpSpin derive choices from slot_status, the ConfigSlotTimerModel table
 * and user_spins.
 */
using UnityEngine;
using System.Collections;
using Code.Game_hotfix.GameLib;
using Code.Game_hotfix.Module.Model.Slot.Vo;
using Code.Game_hotfix.Module.Model.User.VO;
using Code.Game_hotfix.Module.Model.GameSys;

namespace Code.Game_hotfix.Module.Model.Slot {
	public class UserSlotModel:BaseModel<UserSlotModel>,IBaseModel {

		public UserSlotVo data = new UserSlotVo();


		public override void initDataListener()
		{
			this.setDataListen("DATA_USER_SLOT_INFO");
		}

		public void clear() {
			data= new UserSlotVo ();
		}
		public override void updateCommandData(LitJson.JsonData obj)
		{
			data.initData (obj);
		}


		/// <summary>
		/// API_result's parameter of the same name shadows this field, so the value passed in is
		/// what gets sent.
		/// </summary>
		public int spin_level = 1;//转动等级 暂时无用
		/**老虎机 转动 数据 开始**/
		public void API_result(int spin_level, System.Action cb) {
			string url = "Slot/result";
			Hashtable keys = new Hashtable();
			keys.Add("spin_level", spin_level);
			// The wrapper calls cb on success, so a null cb throws at that point.
			this.request(url, keys, ()=>{
				cb();
			}, null);
		}
		/**老虎机 转动 数据 结束**/

		//重新获取玩家转次数
		public void API_reconvertSpin(System.Action cb) {
			string url = "Slot/reconvertSpin";
			Hashtable keys = new Hashtable();
	
			this.request(url, keys, ()=>{
				cb();
			}, null);
		}


		/*返回会产生的转次数*/
		public long hasConvertSpins() {

			// Zero means no conversion is pending; a convert_time later than server time also
			// yields 0.
			if (data.convert_time == 0)
				return 0;


			
			if(data.convert_time> GameSysModel.getInstance().getGameServerTime()) {
				return 0;
			}
			long userSpins = UserSlotModel.getInstance().data.user_spins;
			// Elapsed seconds are turned into minutes, divided by confs[4].value and multiplied by
			// confs[5].value. For example, 1800 s elapsed with values 10 and 2 gives 30/10*2 = 6.
			long spins = (GameSysModel.getInstance ().getGameServerTime () - data.convert_time)/60/ConfigGameModel.getInstance().confs[4].value * ConfigGameModel.getInstance ().confs [5].value;
			// Caps the total at FullSpin. For example, with 100 full, 97 held and 6 earned, the
			// result is 3; held spins above the cap give 0.
			if(spins+userSpins > GameSysModel.getInstance().data.FullSpin){
				spins = System.Math.Max(0, GameSysModel.getInstance().data.FullSpin - userSpins);
			}
			return spins;
				
		}

		public const string SLOT_STATUS_ATTACK = "attack";
		public const string SLOT_STATUS_STOLE = "stole";
		/*是否显示敌人的ui*/
		public bool isShowEnemyView() {
			// Only "attack" or "stole" returns true; any other status, including null, returns
			// false.
			if(data.slot_status == SLOT_STATUS_ATTACK ||data.slot_status == SLOT_STATUS_STOLE  ) {
				return true;
			}
			return false;
		}


		public int min_level = 0;
		public int max_level = 0;
		//获取增长的转动次数
		public int getUpSpin(int spin_level = 0) {

			// Walks config entries in dictionary order, and each condition must contain ':'
			// followed by an integer threshold. The loop stops at the first threshold above
			// user_spins and otherwise returns the first timer greater than spin_level. For
			// example, thresholds 0 and 50 with timers 2 and 5, user_spins 30 and spin_level 2
			// lead to the break and a result of 1.
			foreach(var sp in ConfigSlotTimerModel.getInstance().confs) {
				if (int.Parse (sp.Value.condition.Split (new char[]{ ':' })[1])  > this.data.user_spins) {
					break;
				}
				//max的情况
				if(sp.Value.timer>spin_level) {
					return sp.Value.timer;
				}
				//添加等级
				if(spin_level<sp.Value.timer) {
					return sp.Value.timer;
					
				}

			}
			return 1;
		}




	}
}
