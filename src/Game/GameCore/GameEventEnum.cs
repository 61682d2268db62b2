/*
 * Each constant's value is spelled the same as its name. A value changed here no longer matches
 * any game_event string already saved on a GameButton. Because these are const, their values are
 * copied into calling code when it compiles, so a change only reaches code that is rebuilt.
 */
namespace Game.GameCore
{
    /// <summary>
    /// 界面点击和通知的事件名
    /// </summary>
    public class GameEventEnum
    {
        public const string CLICK_CONFIRM_WINDOW_BTN = "CLICK_CONFIRM_WINDOW_BTN";
        public const string CLICK_SHOP_BUY_BTN = "CLICK_SHOP_BUY_BTN";
        public const string CLICK_TO_AGREE_XY = "CLICK_TO_AGREE_XY";
        public const string CLICK_TO_CHECK_IDNAME = "CLICK_TO_CHECK_IDNAME";
        public const string CLICK_TO_CLOSE_AD_REWARD_VIEW = "CLICK_TO_CLOSE_AD_REWARD_VIEW";
        public const string CLICK_TO_CLOSE_SHOP = "CLICK_TO_CLOSE_SHOP";
        public const string CLICK_TO_CLOSE_SLOT_CITY_VIEW = "CLICK_TO_CLOSE_SLOT_CITY_VIEW";
        public const string CLICK_TO_CREATE_BUILDING = "CLICK_TO_CREATE_BUILDING";
        public const string CLICK_TO_LOGIN_WECHAT = "CLICK_TO_LOGIN_WECHAT";
        public const string CLICK_TO_OPEN_CITY_MAPS_VIEW = "CLICK_TO_OPEN_CITY_MAPS_VIEW";
        public const string CLICK_TO_OPEN_XY = "CLICK_TO_OPEN_XY";
        public const string CLICK_TO_WATCH_ADREWARD_VIDEO = "CLICK_TO_WATCH_ADREWARD_VIDEO";
        public const string CLOSE_USER_ID_CHECKIN_VIEW = "CLOSE_USER_ID_CHECKIN_VIEW";
        public const string UPDATE_USER_INFO = "UPDATE_USER_INFO";
    }
}
