/*
 * Keeps one list of delegates per string key in static state that every caller shares. Listeners
 * are stored as plain Delegate, so one list can hold ones that take the dispatched value and ones
 * that take nothing, and Dispatch sorts them out by type when it calls them. A key gets its list
 * on its first add. Adding a delegate twice makes it run twice.
 */
using System;
using System.Collections.Generic;

namespace Game.GameCore
{
    /// <summary>
    /// 数据事件: 一个 key 的监听可以带数据 (Action&lt;T&gt;) 或不带 (Action), 派发时按注册顺序调用
    /// </summary>
    public class BaseModelEventManager
    {
        private static readonly Dictionary<string, List<Delegate>> listeners = new Dictionary<string, List<Delegate>>();

        public static void addEventListen(string key, Action listener)
        {
            add(key, listener);
        }

        public static void addEventListen<T>(string key, Action<T> listener)
        {
            add(key, listener);
        }

        public static void removeEventListen<T>(string key, Action<T> listener)
        {
            if (listeners.ContainsKey(key))
            {
                listeners[key].Remove(listener);
            }
        }

        private static void add(string key, Delegate listener)
        {
            if (!listeners.ContainsKey(key))
            {
                listeners[key] = new List<Delegate>();
            }
            listeners[key].Add(listener);
        }

        public static void Dispatch<T>(string key, T value)
        {
            if (!listeners.ContainsKey(key))
            {
                return;
            }
            // The copy lets a listener add or remove listeners during a dispatch; those changes
            // take effect from the next dispatch.
            foreach (var listener in listeners[key].ToArray())
            {
                // A listener whose type argument fits neither cast is skipped without notice, such
                // as an Action<int> under Dispatch<string>. Action<object> still matches
                // Dispatch<string> because Action is contravariant.
                var withData = listener as Action<T>;
                var noData = listener as Action;
                if (withData != null)
                {
                    withData(value);
                }
                else if (noData != null)
                {
                    noData();
                }
            }
        }
    }
}
