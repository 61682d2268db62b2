/*
 * Reads and writes strings in Unity's PlayerPrefs. A key never saved reads as an empty string, and
 * each Save writes to disk at once.
 */
using UnityEngine;

namespace Game.GameCore
{
    /// <summary>
    /// 本地保存的数据
    /// </summary>
    public class SysPlayerPrefs
    {
        public static string GetValue(string key)
        {
            return PlayerPrefs.GetString(key, "");
        }

        public static void Save(string key, string value)
        {
            PlayerPrefs.SetString(key, value);
            PlayerPrefs.Save();
        }
    }
}
