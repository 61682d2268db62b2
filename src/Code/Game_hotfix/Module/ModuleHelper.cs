/*
 * Registers the game's module controllers with ModuleManager and gives static shortcuts for the
 * shared alert, confirm and prompt windows. initModule binds each new controller to its WinEnum
 * id. Each Show helper later opens a module by that same id, fetches its controller, casts it to
 * the matching type and passes the message on. The instance is a lazily created singleton used for
 * initModule, while the Show helpers are static.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using BDFramework.UI;
using Code.Game_hotfix.GameLib;
using Code.Game_hotfix.Module.Model;
using Code.Game_hotfix.Module.Controller;
using Code.Game_hotfix.Module.Controller.Main;
using Code.Game_hotfix.Module.Controller.Wheel;
using Code.Game_hotfix.Module.Controller.Task;
using Code.Game_hotfix.Module.Controller.City;
using Code.Game_hotfix.Module.Controller.Shop;
using Code.Game_hotfix.Module.Controller.Rank;
using Code.Game_hotfix.Module.Controller.RpReward;
using Code.Game_hotfix.Module.Controller.Login;
using Code.Game_hotfix.Module.Controller.SlotShare;
using Code.Game_hotfix.Module.Controller.SlotDailyCheckIn;
using Code.Game_hotfix.Module.Controller.SlotUser;
using Code.Game_hotfix.Module.Controller.RedReward;
using Code.Game_hotfix.Module.Controller.SlotEnemy;
using Code.Game_hotfix.Module.Controller.WatchAd;
using Code.Game_hotfix.Module.Controller.TestAd;
using Code.Game_hotfix.Module.View;
using DG.Tweening;
namespace Code.Game_hotfix.Module {
    /**
     *框架里模块模块辅助类  
     * 
     * 初始化所有模块
     */
    public class ModuleHelper {
        private static ModuleHelper instance;
		/// <summary>
		/// Creates the instance on the first call, checking only for null, and returns that same
		/// object afterwards.
		/// </summary>
		public static ModuleHelper getInstance() {
			if(instance==null){
				instance = new ModuleHelper();
			}
			return instance;
		}

		/// <summary>
		/// Opens the alert module before fetching its controller, so showMsg reaches a window that
		/// OpenModule has already handled. If the registered controller is not an
		/// AlertWindowController, the as cast gives null and the call throws.
		/// </summary>
		public static void ShowAlertWindow(string str,Action cb =null) {
				ModuleManager.OpenModule(WinEnum.Game_Public_AlertView);
				(ModuleManager.GetController(WinEnum.Game_Public_AlertView) as AlertWindowController).showMsg(str,cb);
		}

		/// <summary>
		/// Same order as ShowAlertWindow, for the confirm window, with separate optional ok and
		/// cancel callbacks.
		/// </summary>
		public static void ShowConfirmWindow(string str,Action okcb=null,Action cancelCb=null) {
			ModuleManager.OpenModule(WinEnum.Game_Public_ConfirmWindow_View);
			(ModuleManager.GetController(WinEnum.Game_Public_ConfirmWindow_View) as ConfirmWindowController).showMsg(str,okcb,cancelCb);
		}

		/// <summary>
		/// ShowGameMsg and ShowSysMsg share Game_Public_Prompt_View and differ only in which
		/// PromptView method shows the text.
		/// </summary>
		public static void ShowGameMsg(string str) {
			ModuleManager.OpenModule(WinEnum.Game_Public_Prompt_View);
			(ModuleManager.GetController(WinEnum.Game_Public_Prompt_View) as PrommptController).showGameMsg(str);
		}

		public static void ShowSysMsg(string str) {
			ModuleManager.OpenModule(WinEnum.Game_Public_Prompt_View);
			(ModuleManager.GetController(WinEnum.Game_Public_Prompt_View) as PrommptController).showSysMsg(str);
		}


		/// <summary>
		/// Must run before any Show helper, because those look up controllers by the ids registered
		/// here; each id is bound to exactly one new controller.
		/// </summary>
		public void initModule() {
            ModuleManager.CreateModule(new LoginController(WinEnum.Game_Login_View));
            ModuleManager.CreateModule(new MainController(WinEnum.Game_Main_View));

			//test
            ModuleManager.CreateModule(new TestAdController(WinEnum.Game_Ad_Test_View));

			
			ModuleManager.CreateModule(new ShopController(WinEnum.SHOP_VIEW));
			ModuleManager.CreateModule(new CityController(WinEnum.SLOT_CITY_VIEW));
			ModuleManager.CreateModule(new ActiveRankController(WinEnum.Game_Rank_View));
			ModuleManager.CreateModule(new AdRewardController(WinEnum.GAME_AD_REWARD_VIEW));
			ModuleManager.CreateModule(new TaskController(WinEnum.Game_Task_View));
			ModuleManager.CreateModule(new WheelController(WinEnum.Game_Wheel_View));

			ModuleManager.CreateModule(new MapController(WinEnum.SLOT_CITY_MAPS_VIEW));

			ModuleManager.CreateModule(new SlotDailyCheckInController(WinEnum.DailyCheckInView));
			ModuleManager.CreateModule(new RedRewardController(WinEnum.GAME_RED_REWARD));
			ModuleManager.CreateModule(new RedRewardRecordController(WinEnum.GAME_RED_REWARD_RECORD));
			ModuleManager.CreateModule(new SlotShareController(WinEnum.Game_Share_View));

			ModuleManager.CreateModule(new SlotUserController(WinEnum.GAME_USER_INFO));
			ModuleManager.CreateModule(new SlotUserIDCheckInController(WinEnum.GAME_USER_ID_CHECKIN));

			// These three ids are the ones the static Show helpers open.
			ModuleManager.CreateModule(new AlertWindowController(WinEnum.Game_Public_AlertView));
			ModuleManager.CreateModule(new ConfirmWindowController(WinEnum.Game_Public_ConfirmWindow_View));
			ModuleManager.CreateModule(new PrommptController(WinEnum.Game_Public_Prompt_View));

			ModuleManager.CreateModule(new SlotEnemyController(WinEnum.GAME_ENEMY_VIEW));

			ModuleManager.CreateModule(new GameTopController(WinEnum.Game_Top_View));
			ModuleManager.CreateModule(new GameXYController(WinEnum.Game_Public_XYView));

			ModuleManager.CreateModule(new ReconvertSpinController(WinEnum.Game_Reconvert_spin_View));
		}



	

    }


}
