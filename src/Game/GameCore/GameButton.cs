/*
 * setGray and unGray turn the Image on the same node grey and back through UIGray. The click
 * parameter is sent as the string field, even when it holds a number.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Game.GameCore
{
    /// <summary>
    /// 点击时派发 game_event, 参数为 game_event_param
    /// </summary>
    public class GameButton : MonoBehaviour, IPointerClickHandler
    {
        public string game_event = "";
        public string game_event_param = "";

        public void OnPointerClick(PointerEventData eventData)
        {
            GameEventManager.DispatchEvent(game_event, game_event_param);
        }

        public void setGray()
        {
            UIGray.SetUIGray(GetComponent<Image>());
        }

        public void unGray()
        {
            UIGray.Recovery(GetComponent<Image>());
        }
    }
}
