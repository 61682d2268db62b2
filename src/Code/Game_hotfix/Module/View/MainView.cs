/*
 * Drives the main slot screen: three reel columns, the spin-energy bar, the last reward and the
 * wheel timer. CLICK_TO_RUN_SLOT sends one spin request through UserSlotModel, and the callback
 * starts the columns with the result. SHOW_SLOT_RESULT_FINISH later plays a coin effect and
 * refreshes the display. isShowResultFinish is the shared gate that blocks a new spin until the
 * previous one has finished or an alert has been confirmed. On opening, the screen also checks in
 * a fixed order which pending windows to show.
 */
using System.Collections.Generic;
using BDFramework.UFlux;
using Code.Game_hotfix.GameLib;
using Code.Game_hotfix.Module.Model.Enemy;
using Code.Game_hotfix.Module.Model.GameSys;
using Code.Game_hotfix.Module.Model.Slot;
using Code.Game_hotfix.Module.Model.User;
using DG.Tweening;
using Game.GameCore;
using UnityEngine;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;

namespace Code.Game_hotfix.Module.View
{
	[UI((int)BDFramework.UI.WinEnum.Game_Main_View, "Windows/Main/MainView")]
	public class MainView : BaseView
	{
		
		public MainView(string path) : base(path)
		{
			Debug.Log("@@@@@@@@@@@@@@@@@@@@@@@@@@@@@MAinView MainViewMainViewMainView");
		}

		[TransformPath("bg/middle/ScrollView/Viewport/Content")]
		public RectTransform RectContent;

		[TransformPath("bg/middle/top/last_reward_gold")]
		public Text last_reward_gold;

		[TransformPath("bg/middle/bar_spin_bg/spin_bar")]
		public Image bar_spin;

		[TransformPath("bg/middle/bar_spin_bg/spin_value")]
		public Text user_spine;

		[TransformPath("bg/middle/spin_timer/spin_timer_text")]
		public Text spine_timer_text;

		[TransformPath("bg/middle/spin_desc/spin_desc_text")]
		public Text spin_desc_text;

		private int curr_selected_cake_id;
		private int curr_select_seat_id;

		[TransformPath("Effect_show_coin_reward_few")]
		public Transform Effect_show_coin_reward_few;

		[TransformPath("Effect_show_coin_reward_lot")]
		public Transform Effect_show_coin_reward_lot;
		
		/// <summary>
		/// Holds one column per entry of colsPos, in the same order, and that order gives each
		/// column its 1-based index when results are shown.
		/// </summary>
		List<Component_SlotCols> slotCols = new List<Component_SlotCols>();

		/// <summary>
		/// Spin multiplier, starting at 1. It is shown as 体力x followed by the value and is sent
		/// with each spin request.
		/// </summary>
		private int curr_spin_level = 1;
		public List<Vector2> colsPos = new List<Vector2>();
		
		/// <summary>
		/// Becomes false as soon as a spin request is sent. It becomes true again after the result
		/// is shown if no enemy view opens, or when an alert is confirmed.
		/// </summary>
		public bool isShowResultFinish = true;
		
	
		[TransformPath("bg/top_buttons/btn_wheel/time_border/Text")]
		public Text wheel_time_text;

		public override void Init()
		{
			Debug.Log("@@@@@@@@@@@@@@@@@@@@@@@@@@@@@MAinView Init");
			base.Init();
			initView();
			initEvent();
		}

		/// <summary>
		/// Opens at most one window, by priority: the ID check (skipped when GameConfig.isDebug is
		/// set), then daily check-in, then spin reconversion when hasConvertSpins is above zero. It
		/// runs again when the ID check view closes, so the next pending window can follow.
		/// </summary>
		public void checkBefore()
		{
			if (!GameConfig.isDebug && BaseModel<UserModel>.getInstance().isIdCheck())
			{
				ModuleManager.OpenModule(BDFramework.UI.WinEnum.GAME_USER_ID_CHECKIN);
			}else
			if (BaseModel<UserModel>.getInstance().isDailyTaskInToDay())
			{
				ModuleManager.OpenModule(BDFramework.UI.WinEnum.DailyCheckInView);
			}
			else if (BaseModel<UserSlotModel>.getInstance().hasConvertSpins() > 0)
			{
				ModuleManager.OpenModule(BDFramework.UI.WinEnum.Game_Reconvert_spin_View);
			}
		}
		
		public override void OnInitFinish()
		{
			checkShowEnemyView();
			ModuleManager.OpenModule(BDFramework.UI.WinEnum.Game_Top_View);
			checkBefore();
		}

		/// <summary>
		/// colsPos must be filled before initSlotCols builds one column per position, and
		/// justShowResult needs those columns to exist already.
		/// </summary>
		private void initView()
		{
			updateUserInfo();
			
			// The three column positions are 199 units apart horizontally and share the same
			// height.
			colsPos.Add(new Vector2(-189,-21));
			colsPos.Add(new Vector2(10,-21));
			colsPos.Add(new Vector2(209,-21));
			
			
			initSlotCols();

			justShowResult();
		}

		private void initSlotCols()
		{
			foreach (var pos in colsPos)
			{
				var slotCol = new Component_SlotCols();
				slotCol.init(RectContent.transform);
				slotCol.Transform.rectTransform().anchoredPosition = pos;
				slotCols.Add(slotCol);
			}
		}
		
		

		
		/// <summary>
		/// Each fixed tick advances every column's animation and then refreshes the wheel timer.
		/// </summary>
		protected override void GAME_FixedUpdate(object obj)
		{
			foreach (var slotCol in slotCols)
			{
				slotCol.updateRun();
			}
			checkWheelTime();
		}

		private void checkWheelTime()
		{
			// Once the next wheel time has passed, the timer border (the text's parent) is hidden.
			// Otherwise it is shown with the remaining time from getTimeSecond. A time equal to
			// the server time still counts as pending.
			if (BaseModel<UserModel>.getInstance().data.wheel_next_time < BaseModel<GameSysModel>.getInstance().getGameServerTime())
			{
				wheel_time_text.text = "开始";
				wheel_time_text.transform.parent.gameObject.SetActive(false);
			}
			else
			{
				wheel_time_text.transform.parent.gameObject.SetActive(true);
				wheel_time_text.text =
					BaseModel<GameSysModel>.getInstance().getTimeSecond(
						BaseModel<UserModel>.getInstance().data.wheel_next_time);
			}
		}

		private void initEvent()
		{
			AddEventListener("CLOSE_USER_ID_CHECKIN_VIEW",(o=>{
				checkBefore();
			}));
			AddEventListener("CLICK_TO_RUN_SLOT", CLICK_TO_RUN_SLOT);
			AddEventListener("SHOW_SLOT_RESULT_FINISH", SHOW_SLOT_RESULT_FINISH);
			//转动请求被拒绝(提示框确定)后可以再转
			AddEventListener("CLICK_ALERT_WINDOW_OK", o => { isShowResultFinish = true; });
			AddEventListener("CLICK_TO_OPEN_CITY", CLICK_TO_OPEN_CITY);
			AddEventListener("CLICK_TO_OPEN_ADREWARD", CLICK_TO_OPEN_ADREWARD);
			AddEventListener("CLICK_TO_OPEN_TASK", o =>
			{
				ModuleManager.OpenModule(BDFramework.UI.WinEnum.Game_Task_View);
			});
			
			AddEventListener("CLICK_TO_OPEN_RANK", o =>
			{
				ModuleManager.OpenModule(BDFramework.UI.WinEnum.Game_Rank_View);
			});
			
			AddEventListener("CLICK_TO_OPEN_WHEEL_VIEW", o =>
			{
				ModuleManager.OpenModule(BDFramework.UI.WinEnum.Game_Wheel_View);
			});
			
			AddEventListener("CLICK_TO_OPEN_DAILY_CHECKIN_VIEW", o =>
			{
				ModuleManager.OpenModule(BDFramework.UI.WinEnum.DailyCheckInView);
			});
			
			AddEventListener("CLICK_TO_UP_SPIN_LEVEL", (obj) =>
			{
				// getUpSpin derives the next multiplier from the current one, and the label is
				// refreshed straight away.
				curr_spin_level = BaseModel<UserSlotModel>.getInstance().getUpSpin(curr_spin_level);
				updateSpinLevel();
			});
			
			AddEventListener("UPDATE_USER_INFO", o =>
			{
				updateUserInfo();
			});
		}



		public void updateSpinLevel()
		{
			spine_timer_text.text = "体力x" + curr_spin_level;
		}

		/// <summary>
		/// Only the strings 1 and 2 open the ad reward window, which is fetched after it is opened
		/// and is given the same string. Any other value is ignored.
		/// </summary>
		void CLICK_TO_OPEN_ADREWARD(object obj)
		{
			switch (obj.ToString())
			{
				case "1":
					ModuleManager.OpenModule(BDFramework.UI.WinEnum.GAME_AD_REWARD_VIEW);
					(ModuleManager.getInstance().getModuleWindow(BDFramework.UI.WinEnum.GAME_AD_REWARD_VIEW)
						as SlotAdRewardView).show(obj.ToString());
					break;
				case "2":
					ModuleManager.OpenModule(BDFramework.UI.WinEnum.GAME_AD_REWARD_VIEW);
					(ModuleManager.getInstance().getModuleWindow(BDFramework.UI.WinEnum.GAME_AD_REWARD_VIEW) as SlotAdRewardView)
						.show(obj.ToString());
					break;

				default:
					break;

			}
		}

		void CLICK_TO_OPEN_CITY(object obj)
		{
			ModuleManager.OpenModule(BDFramework.UI.WinEnum.SLOT_CITY_VIEW);
		}


		/// <summary>
		/// Returns true only when it opened the enemy view, which lets the caller keep spinning
		/// blocked while that view is up.
		/// </summary>
		bool checkShowEnemyView()
		{
			if(BaseModel<UserSlotModel>.getInstance().isShowEnemyView()){
				ModuleManager.OpenModule(BDFramework.UI.WinEnum.GAME_ENEMY_VIEW);
                return true;
			}
            return false;
		}

		void SHOW_SLOT_RESULT_FINISH(object obj)
		{
			// If the enemy view opens here, isShowResultFinish stays false and spinning remains
			// blocked.
			if(!checkShowEnemyView()){
				isShowResultFinish = true;
			}
            
            if(BaseModel<UserSlotModel>.getInstance().data.last_reward_gold > 0){
                GameObject effGo = null;
                
                // A reward of at least 1,000,000 plays the large coin effect. For example, 250,000
                // plays the small one.
                if(BaseModel<UserSlotModel>.getInstance().data.last_reward_gold >= 1000000){
                    effGo = Effect_show_coin_reward_lot.gameObject;
                }else{
                    effGo = Effect_show_coin_reward_few.gameObject;
                }

                // The scene object serves as a template. A clone is made under the same parent,
                // activated, reset to unit scale and given an AutoDestoryComponent with
                // destory_time 3, so the template itself stays unchanged.
                var go = GameObject.Instantiate(effGo, effGo.transform.parent);
				
                go.SetActive(true);
                go.transform.localScale = Vector3.one;
				go.AddComponent<AutoDestoryComponent>().destory_time = 3;
            }
			updateUserInfo();
		}

		/// <summary>
        /// 用于直接显示上次结果的
        /// </summary>
        public void justShowResult(){
            // Columns are numbered from 1 and each receives the whole result list. Nothing is
            // drawn when the list is empty.
            var lastResult= BaseModel<UserSlotModel>.getInstance().data.LastResult;
			if(lastResult.Count>0){
				int i = 0;
				foreach (var slotCol in slotCols)
				{
					i++;
					slotCol.justShowResult(i,lastResult);
				}
            }
        }

		void CLICK_TO_RUN_SLOT(object obj)
		{
			// Taps made while a spin is running are ignored. The gate is closed before the
			// request, so repeated taps cannot send a second request.
			if (!isShowResultFinish)
			{
				return;
			}
			isShowResultFinish = false;
			BaseModel<UserSlotModel>.getInstance().API_result(curr_spin_level, () =>
            {
                updateUserSpin();
                var lastResult = BaseModel<UserSlotModel>.getInstance().data.LastResult;
                isShowResultFinish = false;
                
                int i = 0;
                foreach (var slotCol in slotCols)
                {
                    i++;
                    // The first argument grows by 0.25 per column, giving 0.9, 1.15 and 1.4 for
                    // columns 1 to 3.
                    slotCol.startRun(0.65f+ i * 0.25f,i,lastResult);
                }
            });
		}
		
		/// <summary>
		/// Caps the displayed energy at FullSpin. The bar tweens over 0.5 to value/FullSpin,
		/// clamped at 1, and adding 0f keeps that division in floating point. For example, value 65
		/// with FullSpin 50 gives a full bar, the label 50 and 附加体力值:15. Value 30 gives a bar at
		/// 0.6 and the restore-rate text instead.
		/// </summary>
		private void updateUserSpin()
		{
			var value = BaseModel<UserSlotModel>.getInstance().data.user_spins;
			
			bar_spin.DOFillAmount((value>BaseModel<GameSysModel>.getInstance().data.FullSpin) ? 1 : value/(BaseModel<GameSysModel>.getInstance().data.FullSpin+0f) , 0.5f);
			user_spine.text = value <= BaseModel<GameSysModel>.getInstance().data.FullSpin ? (value.ToString()??"") : (BaseModel<GameSysModel>.getInstance().data.FullSpin.ToString()??"");
            updateSpinLevel();
			
			if (value > BaseModel<GameSysModel>.getInstance().data.FullSpin)
			{
				spin_desc_text.text = "附加体力值:" + (value - BaseModel<GameSysModel>.getInstance().data.FullSpin);
			}
			else
			{
				var spinValue = BaseModel<GameSysModel>.getInstance().data.Restores_spin_value;
				spin_desc_text.text = "每" + BaseModel<GameSysModel>.getInstance().data.Restores_spin_time + "分钟" + "恢复" + spinValue + "点体力";
			}
		}

		/// <summary>
		/// Refreshes the last-reward label, asks the top view to update through
		/// UPDATE_GAME_TOP_VIEW, and redraws the energy display.
		/// </summary>
		private void updateUserInfo()
		{
			last_reward_gold.text = BaseModel<UserSlotModel>.getInstance().data.last_reward_gold + "";
			GameEventManager.DispatchEvent("UPDATE_GAME_TOP_VIEW");
			updateUserSpin();
		}
	}
}
