/*
 * Controller for an alert window module, with isNoUseScaleWindow false, isCLoseAndUnloader true
 * and isCloseOtherModule false; showMsg passes a message and an optional callback to its
 * AlertWindowView through setWindowParams.
 */
using System;
using BDFramework.UI;
using Code.Game_hotfix.GameLib;
using Code.Game_hotfix.Module.Model;
using Code.Game_hotfix.Module.View;
namespace Code.Game_hotfix.Module.Controller
{
    /**
     *提示
     */
public class AlertWindowController : BaseController
{
    public AlertWindowController(WinEnum module_name) : base()
    {
        controller_name = module_name;
        isNoUseScaleWindow = false;
		isCLoseAndUnloader = true;
		isCloseOtherModule = false;
    }

    public override void init()
    {
		base.init();
		
    }

	public void showMsg(string str, System.Action cb=null) {
		(getWindow() as AlertWindowView).setWindowParams(str,cb);
	}
}
}
