/*
 * Integer ids for every window. Views pass their id through UIAttribute, and ModuleManager closes
 * them by that id, so each value must stay unique.
 */
namespace BDFramework.UI
{
    public enum WinEnum
    {
Game_Main_View = 1,
Game_Reconvert_spin_View = 10001,
Game_Top_View = 1001,
SLOT_CITY_VIEW = 2,
Game_Rank_View = 3,
GAME_AD_REWARD_VIEW = 30001,
SLOT_CITY_MAPS_VIEW = 30002,
SLOT_RED_POWER_VIEW = 30003,
Game_Shop_View = 5,
Game_Task_View = 6,
GAME_USER_ID_CHECKIN = 110002,
GAME_USER_INFO = 110001,
Game_Share_View = 120001,
GAME_RED_REWARD = 150001,
GAME_RED_REWARD_RECORD = 150002,
GAME_ENEMY_VIEW = 160001,
Game_Wheel_View = 8,
DailyCheckInView = 9080001,
Game_TestView = 1000000001,
GAME_GUIDE_VIEW = 190001,
Game_Login_View = 101,
SHOP_VIEW = 201,
Game_Public_Prompt_View = 90001,
Game_Public_HttpModal_view = 90002,
Game_Public_ConfirmWindow_View = 90003,
Game_Public_AlertView = 90005,
Game_Public_XYView = 90006,
Game_Ad_Test_View = 110005,

        //框架用
        Win_Main = 99999, //构建 UI 树用的结点
        /// <summary>
        /// The members after this have no value and count up from here: Win_Demo5_Atlas is 100001
        /// and Win_Demo_Datalistener is 100011. All of them stay below the 110001 game id, so none
        /// collide.
        /// </summary>
        Win_Demo1 = 100000,
        Win_Demo5_Atlas,
        Win_UFlux,
        Win_UFlux_01Component_03,
        Win_UFlux_01Component_04,
        Win_UFlux_Test002,
        Win_UFlux_Test003,
        Win_UFlux_Test004,
        Win_UFlux_Test005,
        Win_UFlux_Test006,
        Win_UFlux_Test007_DI,
        Win_Demo_Datalistener
    }
}
