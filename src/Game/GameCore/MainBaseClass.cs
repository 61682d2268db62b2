using Code.Game_hotfix.GameLib;

namespace Game.GameCore
{
    /// <summary>
    /// 主工程的单例类
    /// </summary>
    public class MainBaseClass<T> : BaseClass<T> where T : class, new()
    {
    }
}
