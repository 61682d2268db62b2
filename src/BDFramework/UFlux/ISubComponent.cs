/*
 * Registers a child component under the name of the field that holds it.
 */
namespace BDFramework.UFlux
{
    /// <summary>
    /// 实现这个接口就只能识别第一级组件，组件里图集等属性不能添加自定义
    /// </summary>
    public interface ISubComponent
    {
        void RegisterSubComponent(string fieldname,IComponent component);
    }
}
