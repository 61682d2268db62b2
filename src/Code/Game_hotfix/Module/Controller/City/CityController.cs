/*
 * Declares two controllers that take their module id from the caller. CityController sets
 * isNoUseScaleWindow, isCLoseAndUnloader and isCloseOtherModule all to true. MapController matches
 * it except for isCloseOtherModule, which stays false. ModuleHelper registers them under
 * SLOT_CITY_VIEW and SLOT_CITY_MAPS_VIEW.
 */
using BDFramework.UI;
using Code.Game_hotfix.GameLib;
using Code.Game_hotfix.Module.Model;
using Code.Game_hotfix.Module.View;
namespace Code.Game_hotfix.Module.Controller.City
{
public class CityController : BaseController
{
    public CityController(WinEnum module_name) : base()
    {
        controller_name = module_name;
        isNoUseScaleWindow = true;
		isCLoseAndUnloader = true;
        isCloseOtherModule = true;
    }

    public override void init()
    {
        base.init();
    }

}
}
namespace Code.Game_hotfix.Module.Controller.City {
	public class MapController : BaseController {
		public MapController(WinEnum module_name) : base() {
            controller_name = module_name;
			isNoUseScaleWindow = true;
			isCLoseAndUnloader = true;
			
			isCloseOtherModule = false;
		}

		public override void init() {
			base.init();
		}
	}
}
