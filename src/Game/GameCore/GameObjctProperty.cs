/*
 * Stores string values by key on its node; setting a key again replaces its earlier value.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Game.GameCore
{
    /// <summary>
    /// 挂在节点上的自定义参数
    /// </summary>
    public class GameObjctProperty : MonoBehaviour
    {
        private Dictionary<string, string> datas = new Dictionary<string, string>();

        public void setParam(string key, string value)
        {
            datas[key] = value;
        }
    }
}
