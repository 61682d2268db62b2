/*
 * Three UI layers declared from bottom to top, with values 0, 1 and 2.
 */
namespace BDFramework.UFlux
{
    /// <summary>
    /// UI层级设定
    /// </summary>
    public enum UILayer
    {
        Bottom,
        Center,
        Top
    }
}
