/*
 * Game-wide settings that GameSysModel fills with initData, mostly as auto-properties named after
 * server fields. Capitalized wrapper properties substitute defaults when a field is unset. Some
 * wrappers also write the default back into the field, while others only return it.
 */
using UnityEngine;
using LitJson;
using Code.Game_hotfix.GameLib;

namespace Code.Game_hotfix.Module.Model.GameSys.Vo {
	public class GameSysVo:BaseVo {


		public int full_spin { set; get;}
		/// <summary>
		/// Zero or negative is replaced by 100 and stored, so full_spin shows 100 from then on.
		/// UserSlotModel uses this value as the spin cap.
		/// </summary>
		public int FullSpin { 
			get{
				if(full_spin<=0) {
					full_spin = 100;
				}
				return full_spin;
			}

		}


		public int Restores_spin_value = 10;
		public int Restores_spin_time = 30;
		/*平均每次点击消耗秒数*/
		public float sys_kill_time { set; get;}

		/*游戏服务器当前时间*/
		public long server_time { set; get;}
		public string server_date { set; get;}


		/*客服 QQ*/
		public string CONCATE_QQ { set; get;}
		/*客服QQ群*/
		public string gzh { set; get;}

		/*广告内容*/
		public string ad_desc { set; get;}

		/*大厅 广告ID*/
		public long AD_ID_MAIN { set; get;}
		//战斗 广告ID
		public long AD_ID_FIGHT { set; get;}
		//小游戏 广告ID
		public long AD_ID_MINIGAME { set; get;}



		//游戏系统数据
		public long DATA_GAME_SYSTEM_INFO { set; get;}

		//是否开启微信支付
		public int OPEN_WECHAT_PAY { set; get;}

		//是否开启支付宝支付
		public int OPEN_ALI_PAY { set; get;}

		//满级礼包条件之金币值
		public long GIFT_PROMPT_CONDITION_GOLD_VALUE { set; get;}

		//关闭或打开看广告赚豆
		public int is_show_reward_ad { set; get;}

		//资源收集区 最大领取金币数量
		public long max_collect_gold_count { set; get;}

		//是否开启 领取奖励掉落金币音效和动画
		public int reward_eff_audio_rs { get; set;}

		//战斗飞机出现的时间间隔 单位 秒
		public int airplane_show_timer { get; set;}

		//资源区 最大建筑等级
		public int max_rescollect_level { get; set;}

		//红包雨 最大领取豆
		public long reward_rain_max_gold { get; set;}


		//游戏内用户信息
		public int userinfo_binding_keyborder_number{ get; set;}
		//游戏开关
		public int is_close_old_war{ get; set;}
		public int is_close_nwar{ get; set;}

		public int is_open_honor_week_rank{ get; set;}

		//是否显示王者绑定框
		public long show_honor_game_binding_limit{ get; set;}



		//进入nwar的最低金币条件
		public long min_into_nwar_gold_condition{ get; set;}

		//奖励几率 除数 默认100
		public float reward_power_div_val { get; set;}
		/// <summary>
		/// Zero falls back to 100 without storing it; negative values pass through unchanged.
		/// </summary>
		public float RewardPowerDivVal { 
			get {
				if(reward_power_div_val==0) {
					return 100;
				}
				return reward_power_div_val;
			}
		}

		//每日领取豆次数
		public int allow_gift_count { get; set;}

		/// <summary>
		/// Zero or negative is replaced by 1 and stored.
		/// </summary>
		public int AllowGiftCount { 
			get {
				if(allow_gift_count<=0){
					allow_gift_count = 1;
				}
				return allow_gift_count;
			}
		}


		//倒计时
		public int war_plate_timer { get; set;}
		/// <summary>
		/// Only exactly 0 is replaced by 5 (and stored); negative values are returned as they are.
		/// </summary>
		public int WarPlateTimer { 
			get {
				if(war_plate_timer==0) {
					war_plate_timer = 5;
				}
				return war_plate_timer;
			}
		}

		public int tank_enemy_count { get; set;}
		/// <summary>
		/// Zero returns 20 without storing it.
		/// </summary>
		public int TankEnemyCount { 
			get {
				if(tank_enemy_count == 0)
					return 20;
				
				return tank_enemy_count;
			}
		}


		//红包广告的时间
		public float tiptip_time_reward { get; set;}

		//任务广告的时间
		public float tiptip_time_task { get; set;}
		/// <summary>
		/// Zero gives 20 here and 15 in TipTipShowTime_Task, and neither default is stored.
		/// </summary>
		public float TipTipShowTime_Reward { 
			get {
				

				if(tiptip_time_reward==0)
					return 20;
				
				return tiptip_time_reward;
			}
		}

		public float TipTipShowTime_Task { 
			get {

				if(tiptip_time_task==0)
					return 15;
				
				return tiptip_time_task;
			}
		}

		//公告系统ID
		public int gonggao_sys_id { set; get;}
		//公告系统是否只出现一次
		public int gonggao_is_just_show_once { set; get;}
		//1显示/2不显示
		public int gonggao_sys_isshow { set; get;}
		//统一公告内容
		public string gonggao_sys_desc { set; get;}

		//加成表情JSON
		public string shizi_box_reward_power_items { set; get;}

	}
}
