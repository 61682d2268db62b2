/*
 * Receives a UIMsgData so that a UI element can handle messages sent to it.
 */
namespace BDFramework.UFlux
{
    /// <summary>
    /// 实现UIMessage.SendMessage接口
    /// </summary>
    public interface IUIMessage
    {
        void SendMessage(UIMsgData uiMsg);
    }
}
