/*
 * Starts the game's models, modules and version request, opens the login view, and then turns each
 * frame into events on GameEventManager. GAME_Update and GAME_FixedUpdate are both sent once per
 * frame, so the second one does not follow a fixed time step. GAME_SecondUpdate is sent once per
 * whole second of frame time.
 */
using System.Collections;
using BDFramework.GameStart;
using BDFramework.UI;
using Code.Game_hotfix.GameLib;
using Code.Game_hotfix.Module;
using Game.GameCore;
using Game.Model;
using UnityEngine;

namespace Code.Game_hotfix
{
    /// <summary>
    /// 热更入口: unity 调用 Start 一次, 之后每帧调用 Update 和 LateUpdate
    /// </summary>
    public class HotfixGameStart : IHotfixGameStart
    {
        private float second;

        public void Start()
        {
            ModelHelper.getInstance().initModelBase(GameConfig.server_url, new Hashtable(), null, null, null);
            ModelHelper.getInstance().initModeListen();
            ModuleHelper.getInstance().initModule();
            // loadVersion only sends the request, and its data comes back in a later frame, after
            // the login view below has opened.
            MainBaseClass<VersionModel>.getInstance().loadVersion();
            ModuleManager.OpenModule(WinEnum.Game_Login_View);
        }

        public void Update()
        {
            GameEventManager.DispatchEvent("GAME_Update");
            GameEventManager.DispatchEvent("GAME_FixedUpdate");
            second += Time.deltaTime;
            if (second >= 1)
            {
                // Subtracting 1 instead of zeroing keeps the leftover time. With 0.3 s frames the
                // sum goes 0.3, 0.6, 0.9, 1.2, which fires once and keeps 0.2.
                second -= 1;
                GameEventManager.DispatchEvent("GAME_SecondUpdate");
            }
        }

        public void LateUpdate()
        {
        }
    }
}
