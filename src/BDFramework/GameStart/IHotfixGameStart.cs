/*
 * Unity forwards its Start, Update and LateUpdate calls through this to the hot-updated entry.
 */
namespace BDFramework.GameStart
{
    /// <summary>
    /// 所有的热更入口的接口类
    /// 
    /// 在unity中调用使用
    /// 
    /// 热更新中实现，这块是给unity使用的接口
    /// 这样删除脚本时，就可以做到不会丢失引用
    /// </summary>
    public interface IHotfixGameStart
    {
        void Start();
        void Update();
        void LateUpdate();
    }
}
