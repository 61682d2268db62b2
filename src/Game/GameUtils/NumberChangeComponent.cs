/*
 * Holds a long, and on each set writes its decimal text to the Text on the same node, looking that
 * Text up again every time.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Game.GameUtils
{
    /// <summary>
    /// 把数值显示在所在节点的 Text 上
    /// </summary>
    public class NumberChangeComponent : MonoBehaviour
    {
        private long value;

        public long Value
        {
            get { return value; }
            set
            {
                this.value = value;
                GetComponent<Text>().text = value + "";
            }
        }
    }
}
