/*
 * Event names declared as enum values (TestEvent1 is 0 and TestEvent2 is 1), plus a handler
 * interface with a single Do method.
 */
namespace Game.demo_EventManager
{
    /// <summary>
    /// 事件管理器使用 1
    ///  
    /// 使用Enum定义事件名称
    /// </summary>
    public enum DemoEventEnum
    {
        TestEvent1,
        TestEvent2,
    }
    
    public interface IDemoEvent
    {
        void Do();
    }
}
