/*
 * Layers three-phase events over BaseModelEventManager. Each DispatchEvent sends the payload to
 * key plus "_before", then to key, then to key plus "_after", so the before and after listeners
 * bracket the main handlers. Before and after listeners are parameterless and are registered on
 * the suffixed keys.
 */
using Game.GameCore;
using LitJson;
using System;

namespace Code.Game_hotfix.GameLib
{
    public class ModelEventManager
    {
        /// <summary>
        /// 派发事件
        /// </summary>
        /// <param name="key">Key.</param>
        /// <param name="value">Value.</param>
        public static void DispatchEvent(String key, LitJson.JsonData value = null)
        {
            // The order of these three calls is what lets BaseModel's updateCommandDataOnBefore
            // run ahead of updateCommandData, and updateCommandDataOnAfter run after it.
            BaseModelEventManager.Dispatch<LitJson.JsonData>(beforeKey(key), value);
            BaseModelEventManager.Dispatch<LitJson.JsonData>(key, value);
            BaseModelEventManager.Dispatch<LitJson.JsonData>(afterKey(key), value);
        }

        public static void AddEventListenerOnAfter(string key, Action afterListener)
        {
            BaseModelEventManager.addEventListen(afterKey(key), afterListener);
        }


        static string beforeKey(string key)
        {
            return key + "_before";
        }

        private static string afterKey(string key)
        {
            return key + "_after";
        }

        public static void AddEventListenerOnBefore(string key, Action beforeListener)
        {
            BaseModelEventManager.addEventListen(beforeKey(key), beforeListener);
        }


        /// <summary>
        /// 添加一个监听
        /// </summary>
        /// <param name="key">Key.</param>
        /// <param name="listener">Listener.</param>
        public static void AddEventListener(String key, Action<LitJson.JsonData> listener)
        {
            // A listener added here for a key that already ends in _before or _after also fires in
            // that phase of the base key.
            BaseModelEventManager.addEventListen<LitJson.JsonData>(key, listener);
        }

        /// <summary>
        /// 移除一个监听
        /// </summary>
        /// <param name="key">Key.</param>
        /// <param name="listener">Listener.</param>
        public static void RemoveEventListner(String key, Action<LitJson.JsonData> listener)
        {
            BaseModelEventManager.removeEventListen<LitJson.JsonData>(key, listener);
        }
    }
}
