/*
 * Message ids for a UFlux test window, where testMsg is the only value (0).
 */
namespace BDFramework.UFlux.UFluxTest004
{
    public enum WinMsg
    {
        testMsg
    }
}
