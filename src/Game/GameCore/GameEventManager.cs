/*
 * Maps each event key to its Action<object> listeners in static state shared by the whole process.
 * Both HotfixGameStart's frame events and GameButton clicks go through it.
 */
using System;
using System.Collections.Generic;

namespace Game.GameCore
{
    /// <summary>
    /// 游戏事件: 按 key 注册监听, 派发时按注册顺序调用
    /// </summary>
    public class GameEventManager
    {
        private static readonly Dictionary<string, List<Action<object>>> listeners = new Dictionary<string, List<Action<object>>>();

        public static void AddEventListener(string key, Action<object> listener)
        {
            if (!listeners.ContainsKey(key))
            {
                listeners[key] = new List<Action<object>>();
            }
            // Adding the same delegate twice makes it run twice per dispatch, and each
            // RemoveEventListner call takes out only one copy.
            listeners[key].Add(listener);
        }

        public static void RemoveEventListner(string key, Action<object> listener)
        {
            if (listeners.ContainsKey(key))
            {
                listeners[key].Remove(listener);
            }
        }

        /// <summary>
        /// 派发事件, 监听里可以再添加或移除监听
        /// </summary>
        public static void DispatchEvent(string key, object param = null)
        {
            // A key with no listeners does nothing.
            if (listeners.ContainsKey(key))
            {
                // Because the loop walks a copy, a listener removed by an earlier one in the same
                // dispatch still runs this time.
                foreach (var listener in listeners[key].ToArray())
                {
                    listener(param);
                }
            }
        }
    }
}
