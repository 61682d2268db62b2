/*
 * Controller for a prompt module, and the only controller here that leaves isCLoseAndUnloader
 * false; showGameMsg and showSysMsg forward text to showGameMessage and showSystemMessage on its
 * PromptView.
 */
using BDFramework.UI;
using Code.Game_hotfix.GameLib;
using Code.Game_hotfix.Module.Model;
using Code.Game_hotfix.Module.View;
namespace Code.Game_hotfix.Module.Controller
{
    /**
     *提示
     */
public class PrommptController : BaseController
{
    public PrommptController(WinEnum module_name) : base()
    {
        controller_name = module_name;
        isNoUseScaleWindow = true;
		isCLoseAndUnloader = false;
		isCloseOtherModule = false;
    }

    public override void init()
    {
		base.init();
		
    }


	public void showGameMsg(string str) {
		(getWindow() as PromptView).showGameMessage(str);
	}

	public void showSysMsg(string str) {
		(getWindow() as PromptView).showSystemMessage(str);
	}


}
}
