/*
 * Player slot state as filled by initData. Besides plain server fields it offers two computed
 * properties that parse JSON strings with LitJson on every read: EnemyStoleSeats for per-seat
 * stolen counts and LastResult for the last spin's numbers.
 */
using UnityEngine;
using Code.Game_hotfix.GameLib;
using System.Collections.Generic;
using LitJson;

namespace Code.Game_hotfix.Module.Model.Slot.Vo{
	public class UserSlotVo:BaseVo {

		public long user_id{ get; set; }

		/*玩家有转动次数 type=2*/
		public long user_spins{ get; set; }

		/**当前使用的转杆等级 type=2*/
		public long use_slot_level{ get; set; }

		/**已使用的次数type=2*/
		public long used_spins{ get; set; }

		/*转杆抽奖获得的总奖励金币数*/
		public long all_reward_gold{ get; set; }

		/*转杆抽奖获得额外转动次数奖励 type=2*/
		public long all_reward_spins{ get; set; }


		/*在战场的状态  
**state normal , attack , defence , stole
*attack可以查看 被攻击者的座位号 
*/
		public string slot_status{ get; set; }


			
	    /*转杆抽奖偷取了洞号***/
		public long all_reward_stole{ get; set; }

		/*转杆抽奖袭击了洞号*/
		public long all_reward_attack{ get; set; }

		/*转杆抽奖护卫次数*/
		public long all_reward_protect{ get; set; }


		//最近一次转动老虎机 奖励的金币数量
		public long last_reward_gold{ get; set; }

		/*上次转动开出来的结果*/
		public string last_result{ get; set; }

		/*上次转动概率等级*/
		public int last_spin_level{ get; set; }


		/*登入时候 偷取成功 记录下偷取 洞号和数量 做弹框处理***/
		public int enemy_stole_count{ set; get;}

		public string enemy_stole_seats{ set; get;}

		//将要转进的时间
		public int convert_time{ set; get;}

		/*是进行偷取的座位和偷取成功次数*/
		public Dictionary<string,int> EnemyStoleSeats {
			// Each read builds a new dictionary from a JSON object. A value of "false" in any case
			// becomes 0, and any other value must parse as int. A null or empty string gives an
			// empty dictionary.
			get{
				Dictionary<string,int> stoles = new Dictionary<string,int>();
				if(enemy_stole_seats!=""&&enemy_stole_seats!=null) {
					JsonData data = JsonMapper.ToObject(enemy_stole_seats);
					foreach(KeyValuePair<string,JsonData>kv in data) {
						int val = kv.Value.ToString().ToLower()=="false"?0:int.Parse(kv.Value.ToString());
						stoles[kv.Key] = val;
					}
				}
				return stoles;

			}
		}


		public List<int> LastResult {
			get{
				List<int> li= new List<int> ();
				if(last_result==null||last_result=="") {
					return li;
				}
				// last_result must be a JSON array whose elements parse as int; for example,
				// "[3,1,3]" gives 3, 1, 3. A null or empty string returns an empty list.
				foreach(var v in JsonMapper.ToObject(last_result)) {
					li.Add(int.Parse(v.ToString()));
				}
				return li;
			}
		}

	}
}
