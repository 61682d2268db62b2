/*
 * A manager attribute whose BindType holds the type being adapted, or null when unset.
 */
using System;
using BDFramework.Mgr;


namespace BDFramework.UFlux
{
    /// <summary>
    /// 绑定数据适配器用的Attribute（编译器时用）
    /// </summary>
    public class ComponentBindAdaptorAttribute : ManagerAttribute
    {
        public Type BindType = null;
    }
}
