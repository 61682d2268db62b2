/*
 * Double-checked lazy singleton per closed generic type: each T gets its own static instance and
 * lock, and the instance is built by T's parameterless constructor on the first getInstance call.
 */
namespace Code.Game_hotfix.GameLib
{
    /// <summary>
    /// 支持泛型的单态类
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class BaseClass<T> where T : class, new()
    {
        private static readonly object syslock = new object();
        private static T _instance;

        public static T getInstance()
        {
            if (_instance == null)
            {
                lock (syslock)
                {
                    if (_instance == null)
                    {
                        _instance = new T();
                    }
                }
            }

            return _instance;
        }
    }
}
