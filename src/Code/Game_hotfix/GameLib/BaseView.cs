/*
 * Base class for UI windows. On Init it sizes the root RectTransform to the design resolution and
 * subscribes to three game-wide tick events, and fixed ticks are passed on to an overridable
 * FixedUpdate. Every subscription made through AddEventListener is also kept in listenDatas, so
 * Destroy can unregister all of them before the base window is torn down. CloseViewDisAppearAni
 * plays a short grow-then-shrink tween on the child named bg and then runs a callback;
 * ModuleManager uses that callback to delay the real close.
 */
using System.Collections.Generic;
using System;
using BDFramework.Mgr;
using BDFramework.UFlux;
using Code.Game_hotfix.Module;
using UnityEngine;
using Game.GameCore;
using DG.Tweening;
namespace Code.Game_hotfix.GameLib
{
    public class BaseView : AWindow
    {
        /// <summary>
        /// Maps each key to the listener subscribed through AddEventListener. Only one listener is
        /// allowed per key, because Dictionary.Add throws on a repeated key.
        /// </summary>
        protected Dictionary<string, Action<object>> listenDatas;

        /// <summary>
        /// Seconds for the grow phase of the close tween; the field below sets the shrink phase.
        /// </summary>
        float CloseViewDoleyTimetobig = 0.1f;
        float CloseViewDoleyTime = 0.05f;
        public BaseView(string path) : base(path)
        {
            
            listenDatas = new Dictionary<string, Action<object>>();
        }
        /// <summary>
        /// 界面初始化结束
        /// </summary>
        public virtual void OnInitFinish()
        {

        }
       
        public override void Init()
        {
            base.Init();
            // One axis is fixed to the design size and the other is stretched by the screen
            // aspect. With width following and a base width of 720, a 1080x2160 screen gives
            // fllowScale 1.5 and a size of 720x1440.
            float scale = Screen.height / GameConfig.BASE_HEIGHT;
            float fllowScale = Screen.width / GameConfig.BASE_WIDTH;
            if (Transform.GetComponent<RectTransform>() != null)
            {
                if (GameConfig.isFllowerWidth)
                {
                    Transform.GetComponent<RectTransform>().sizeDelta = new Vector2(GameConfig.BASE_WIDTH, Screen.height / fllowScale);
                }
                else
                {
                    Transform.GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.width / scale, GameConfig.BASE_HEIGHT);
                }
            }
            // These go through AddEventListener so that Destroy removes them again.
            AddEventListener("GAME_FixedUpdate", GAME_FixedUpdate);
            AddEventListener("GAME_Update", GAME_Update);
            AddEventListener("GAME_SecondUpdate", SecondUpdate);

        }
        /// <summary>
        /// Calls the parameterless FixedUpdate, so subclasses can override it without handling the
        /// event argument.
        /// </summary>
        protected virtual void GAME_FixedUpdate(object obj)
        {
            FixedUpdate();
        }
        public virtual void FixedUpdate()
        {

        }
        

        protected virtual void SecondUpdate(object obj)
        {
            
        }
        protected virtual void GAME_Update(object obj)
        {

        }
        protected void AddEventListener(string key, Action<object> listener)
        {
            // The key is recorded before subscribing, so a repeated key throws here and the
            // manager never receives a second copy.
            listenDatas.Add(key, listener);
            GameEventManager.AddEventListener(key, listener);
        }
        protected void RemoveEventListner(string key, Action<object> listener)
        {
            // Unsubscribes from the manager only; listenDatas is left unchanged.
            GameEventManager.RemoveEventListner(key, listener);
        }
        protected void clearAllEventListen()
        {
            while (listenDatas.Count > 0)
            {
                // Removes one entry per pass and then breaks out, because removing from a
                // dictionary while enumerating it invalidates the enumerator.
                foreach (var item in listenDatas)
                {
                    RemoveEventListner(item.Key, item.Value);
                    listenDatas.Remove(item.Key);
                    break;
                }
            }
        }

        public override void Destroy()
        {
            // Listeners are dropped first, so no tick event reaches the window after its base
            // teardown.
            clearAllEventListen();
           
            base.Destroy();
        }

       public virtual void CloseViewDisAppearAni(Action callback = null)
        {
            // Without a bg child there is nothing to animate, so the callback runs at once.
            Transform bg = Transform.Find("bg");
            if(bg == null)
            {
                callback?.Invoke();
                return;
            }
            // bg scales to 1.05 over 0.1 s. A second sequence then shrinks it to 0.3 over 0.05 s,
            // and only after that is the callback invoked.
            Sequence seq = DOTween.Sequence();
            seq.Append(bg.DOScale(Vector3.one * 1.05f, CloseViewDoleyTimetobig));
            seq.AppendCallback(() => 
            {
                Sequence seq2 = DOTween.Sequence();
                seq2.Append(bg.DOScale(Vector3.one * 0.3f,  CloseViewDoleyTime));
                seq2.AppendCallback(() =>
                {
                    callback?.Invoke();
                });
                
            });

            
        }

    }
}
