/*
 * City map window that, when opened, marks each area marker under area as succ or lock from the
 * user's city_id. It closes on its click event.
 */
using System.Collections.Generic;
using BDFramework.UFlux;
using BDFramework.UI;
using Code.Game_hotfix.GameLib;
using LitJson;
using UnityEngine;
using UnityEngine.UI;

namespace Code.Game_hotfix.Module.View
{        
        [UI((int)WinEnum.SLOT_CITY_MAPS_VIEW, "Windows/SlotCity/SlotCityMapsView")]
        public class SlotCityMapsView: BaseView
        {
                [TransformPath("area")] public Image area;
                public  SlotCityMapsView(string path) : base(path)
                {
                }

                public override void Init()
                {
                        base.Init();

                        AddEventListener("CLICK_TO_CLOSE_CITY_MAPS_VIEW", (o) =>
                        {
                                ModuleManager.CLoseModule(WinEnum.SLOT_CITY_MAPS_VIEW);
                        });   
                        // GetComponentsInChildren includes area itself and, by default, only
                        // active objects, in hierarchy order; that order sets each marker's
                        // number.
                        var items = area.GetComponentsInChildren<Game.GameCore.GameObjctProperty>();
                        var infos = new List<string>();
                        var index = 0;
                        foreach (var obj in items)
                        {
                               index++;
                                // Markers are numbered from 1, and only numbers below city_id get
                                // the succ sprite: city_id 3 marks areas 1 and 2 as succ and area
                                // 3 onward as lock.
                                if (BaseModel<Code.Game_hotfix.Module.Model.User.UserBuildingsModel>.getInstance().data.city_id  > index)
                                {
                                        obj.GetComponent<Image>().sprite = GameResourceManager.getSprite("Image/slotmaps/map_area_succ");
                                }
                                else
                                {
                                        obj.GetComponent<Image>().sprite = GameResourceManager.getSprite("Image/slotmaps/map_area_lock");
                                }
                        }
                        Debug.Log(JsonMapper.ToJson(infos));   
                       
                }
        }
}
