/*
 * Binds the given module id with isNoUseScaleWindow false, isCLoseAndUnloader true and
 * isCloseOtherModule false; ModuleHelper registers it last, as Game_Reconvert_spin_View.
 */
using BDFramework.UI;
using UnityEngine;
using Code.Game_hotfix.GameLib;
using Code.Game_hotfix.Module.Model;
using Code.Game_hotfix.Module.View;
namespace Code.Game_hotfix.Module.Controller.Main {
	public class ReconvertSpinController : BaseController {
		public ReconvertSpinController(WinEnum module_name) : base() {
            controller_name = module_name;
			isNoUseScaleWindow = false;
			isCLoseAndUnloader = true;

			isCloseOtherModule = false;
		}

		public override void init() {
			base.init();
		}
	}
}
