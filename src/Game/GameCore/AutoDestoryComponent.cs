/*
 * Counts destory_time down by each frame's time and destroys its own node on the first frame where
 * the count reaches zero or below.
 */
using UnityEngine;

namespace Game.GameCore
{
    /// <summary>
    /// destory_time 秒后销毁所在节点
    /// </summary>
    public class AutoDestoryComponent : MonoBehaviour
    {
        public float destory_time = 1;

        private void Update()
        {
            destory_time -= Time.deltaTime;
            if (destory_time <= 0)
            {
                Destroy(gameObject);
            }
        }
    }
}
