namespace Game.GameCore
{
    /// <summary>
    /// 运行环境: 平台类型和平台账号
    /// </summary>
    public class GameEnv
    {
        public static GameEnv instance = new GameEnv();

        public string PlatformType
        {
            get { return GameConfig.platform_type; }
        }

        //非 win 平台由 sdk 登录后设置
        public string platform_uid = "";
    }
}
