/*
 * Stand-in for the ByteDance (CSJ) ad SDK and its Unity script, and for the UniClipboard plug-in.
 * No ad network is reached: each call logs which kind of ad, and which ad id, was asked for.
 */
using UnityEngine;

namespace ByteDance.Union
{
    public class Singeton<T> where T : new()
    {
        public static T Instance { get; } = new T();
    }
}

namespace Game.Library.CSJLib
{
    public class CSJFunctionScript
    {
        public void LoadExpressNativeAdBottom(string id)
        {
            Debug.Log("ad: banner " + id);
        }

        public void closeNavitiveAd()
        {
            Debug.Log("ad: close native");
        }

        public void LoadExpressRewardAdV(string id, int rewardId)
        {
            Debug.Log("ad: reward-video " + id + " reward " + rewardId);
        }

        public void LoadExpressFullscreenV(string id, bool isHorizontal)
        {
            Debug.Log("ad: fullscreen-video " + id + (isHorizontal ? " landscape" : " portrait"));
        }

        public void LoadNormalSplashAd(string id)
        {
            Debug.Log("ad: splash " + id);
        }
    }
}

/// <summary>
/// The system clipboard: keeps the text last copied.
/// </summary>
public static class UniClipboard
{
    static string text;

    public static void SetText(string value)
    {
        text = value;
    }
}
