/*
 * Task window whose only behaviour is closing itself when CLICK_TO_CLOSE_TASK is raised. MainView
 * opens it on CLICK_TO_OPEN_TASK.
 */
using BDFramework.UFlux;
using Code.Game_hotfix.GameLib;
using Code.Game_hotfix.Module.Model;
using Game.GameCore;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Code.Game_hotfix.Module.View
{
    [UI((int)BDFramework.UI.WinEnum.Game_Task_View, "Windows/SlotTask/SlotTaskView")]
    public class TaskView : BaseView
    {
        public TaskView(string path) : base(path)
        {
        }

        public override void Init()
        {
            base.Init();

            AddEventListener("CLICK_TO_CLOSE_TASK", o =>
            {
                ModuleManager.CLoseModule(BDFramework.UI.WinEnum.Game_Task_View);
            });
        }
    }
}
