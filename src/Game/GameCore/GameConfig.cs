using System;

namespace Game.GameCore
{
    /// <summary>
    /// 游戏配置
    /// </summary>
    public class GameConfig
    {
        //窗口之间的层级间隔
        public static int layerIndexGap = 10;
        public static string version = "1.0.0";
        public static bool isDebug = false;

        //是否按宽度适配屏幕
        public static bool isFllowerWidth = true;
        public static float BASE_WIDTH = 720;
        public static float BASE_HEIGHT = 1280;
        public static string platform_type = "win";

        /// <summary>
        /// 游戏服务器地址 (以 / 结尾), 由环境变量 GAME_SERVER_URL 设置
        /// </summary>
        public static string server_url = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
    }
}
