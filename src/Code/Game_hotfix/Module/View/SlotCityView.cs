/*
 * City screen with five building slots, a to e. Each slot's image and hammer button are refreshed
 * from UserBuildingsModel levels: level 0 shows only the hammer, levels 1 to 6 show the building
 * with its hammer, and level 7 or more hides the hammer. A create-building event upgrades through
 * the model, and its success callback redraws all slots, plays a build effect on the upgraded one
 * and asks the top bar to update. A hammer turns gray when the user cannot afford that slot's next
 * level.
 */
using BDFramework.UI;
using BDFramework.UFlux;
using DG.Tweening;
using Game.GameCore;
using UnityEngine;
using UnityEngine.UI;
using Code.Game_hotfix.GameLib;
using Code.Game_hotfix.Module.Model.User;
using Code.Game_hotfix.Module.Model.Slot;

namespace Code.Game_hotfix.Module.View
{
    [UIAttribute((int)WinEnum.SLOT_CITY_VIEW, "Windows/SlotCity/SlotCityView")]
    public class SlotCityView : BaseView
    {
        /// <summary>
        /// Images for slots a to e. Each one's parent must also contain a child named "hammer".
        /// </summary>
        [TransformPath("background/buildings/buildinga/building")]
        private Image buildinga = null;
        [TransformPath("background/buildings/buildingb/building")]
        private Image buildingb = null;
        [TransformPath("background/buildings/buildingc/building")]
        private Image buildingc = null;
        [TransformPath("background/buildings/buildingd/building")]
        private Image buildingd = null;
        [TransformPath("background/buildings/buildinge/building")]
        private Image buildinge = null;

        /// <summary>
        /// Template for the build effect that _buildingEff clones onto a slot.
        /// </summary>
        [TransformPath("Effect_make_building")]
        private Transform Effect_make_building = null;
        
        [TransformPath("Effect_broken_smoke")]
        private Transform Effect_broken_smoke = null;


        public SlotCityView(string path) : base(path)
        {


        }

        public override void Init()
        {
            base.Init();
            // Closing opens the main view rather than closing this module directly.
            AddEventListener(GameEventEnum.CLICK_TO_CLOSE_SLOT_CITY_VIEW, (o) => { ModuleManager.OpenModule(WinEnum.Game_Main_View); });
            this.AddEventListener(GameEventEnum.CLICK_TO_OPEN_CITY_MAPS_VIEW, (o) => { ModuleManager.OpenModule(WinEnum.SLOT_CITY_MAPS_VIEW); });

            this.AddEventListener(GameEventEnum.CLICK_TO_CREATE_BUILDING, (o) =>
            { 
                string buildType = o.ToString();
                // The payload is the slot letter "a" to "e". The view updates only after the
                // model's success callback.
                BaseModel<UserBuildingsModel>.getInstance().API_upBuilding(buildType, () =>
                {
                    // Redrawing comes before the effect, so the fade-in plays on the new sprite
                    // and on an image already made visible.
                    this.updateUserBuildings();
                    this.buildingEffect(buildType);
                    GameEventManager.DispatchEvent("UPDATE_GAME_TOP_VIEW");
                });

            });

            // First draw, from model data already held.
            this.updateUserBuildings();

        }

        private void _buildingEff(GameObject obj)
        {

            // Drops the building to fully transparent in 0.01 s, then fades it back in over 0.5 s.
            var seq = DOTween.Sequence();
            seq.Append(obj.GetComponent<Image>().DOFade(0, 0.01f));
            seq.Append(obj.GetComponent<Image>().DOFade(1f, 0.5f));
          
            // The clone is placed at the building's origin at unit scale and gets
            // AutoDestoryComponent before it is activated.
            var go = GameObject.Instantiate(Effect_make_building.gameObject, obj.transform);
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = Vector3.zero;
            go.AddComponent<AutoDestoryComponent>();
            go.SetActive(true);
        }

        private void buildingEffect(string buildType)
        {
            // Letters outside a to e play no effect.
            switch (buildType)
            {
                case "a":
                    this._buildingEff(this.buildinga.gameObject);
                    break;
                case "b":
                    this._buildingEff(this.buildingb.gameObject);
                    break;
                case "c":
                    this._buildingEff(this.buildingc.gameObject);
                    break;
                case "d":
                    this._buildingEff(this.buildingd.gameObject);
                    break;
                case "e":
                    this._buildingEff(this.buildinge.gameObject);
                    break;
                default:
                    break;
            }

        }

        

        public override void OnInitFinish()
        {
            base.OnInitFinish();
            // The top bar opens after this view finishes initializing.
            ModuleManager.OpenModule(WinEnum.Game_Top_View);
        }

        private void updateUserBuildings()
        {
 
            // IDs 1 to 5 correspond to slots a to e. Sprites and visibility are set first, then
            // each hammer's gray state.
            this._updateBUilding(1, BaseModel<UserBuildingsModel>.getInstance().data.building_seat_level_a);
            this._updateBUilding(2, BaseModel<UserBuildingsModel>.getInstance().data.building_seat_level_b);
            this._updateBUilding(3, BaseModel<UserBuildingsModel>.getInstance().data.building_seat_level_c);
            this._updateBUilding(4, BaseModel<UserBuildingsModel>.getInstance().data.building_seat_level_d);
            this._updateBUilding(5, BaseModel<UserBuildingsModel>.getInstance().data.building_seat_level_e);
            this.updateBuildingsHammer("a", BaseModel<UserBuildingsModel>.getInstance().data.building_seat_level_a);
            this.updateBuildingsHammer("b", BaseModel<UserBuildingsModel>.getInstance().data.building_seat_level_b);
            this.updateBuildingsHammer("c", BaseModel<UserBuildingsModel>.getInstance().data.building_seat_level_c);
            this.updateBuildingsHammer("d", BaseModel<UserBuildingsModel>.getInstance().data.building_seat_level_d);
            this.updateBuildingsHammer("e", BaseModel<UserBuildingsModel>.getInstance().data.building_seat_level_e);
 

        }

        /// <summary>
        /// Grays the slot's hammer when the user's gold is not enough for the next level's price.
        /// Unknown letters fall back to slot a's hammer.
        /// </summary>
        private void updateBuildingsHammer(string buildingType, int level)
        {
            GameObject hammarObj = null;
            switch (buildingType)
            {
                case "a":
                hammarObj = buildinga.transform.parent.Find("hammer").gameObject;
                    break;
                case "b":
                    hammarObj = buildingb.transform.parent.Find("hammer").gameObject;
                    break;
                case "c":
                    hammarObj = buildingc.transform.parent.Find("hammer").gameObject;
                    break;
                case "d":
                    hammarObj = buildingd.transform.parent.Find("hammer").gameObject;
                    break;
                case "e":
                    hammarObj = buildinge.transform.parent.Find("hammer").gameObject;
                    break;
                default:
                    hammarObj = buildinga.transform.parent.Find("hammer").gameObject;
                    break;
            }
            // The price comes from the model for this slot at its current level.
            long nextCost = BaseModel<UserBuildingsModel>.getInstance().getNextBuildingPirce(buildingType, level);
 
            if (BaseModel<UserModel>.getInstance().isEnoughGold(nextCost))
            {
                hammarObj.GetComponent<GameButton>().unGray();
            }
            else
            {
                hammarObj.GetComponent<GameButton>().setGray();
            }
        }

        private void _updateBUilding(int buildId, int level)
        {
            // buildId must be 1 to 5. Any other value leaves buildImg null, and the first access
            // below throws.
            Image buildImg = null;
            string spritePath = "";
            switch (buildId)
            {
                case 1:
                    buildImg = this.buildinga;
                    // The sprite path is the slot number, a slash, then the letter plus the level,
                    // so slot 2 at level 3 gives "2/b3".
                    spritePath = "1/a"+level;
                    break;
                case 2:
                    buildImg = this.buildingb;
                    spritePath = "2/b" + level;
                    break;
                case 3:
                    buildImg = this.buildingc;
                    spritePath = "3/c" + level;
                    break;
                case 4:
                    buildImg = this.buildingd;
                    spritePath = "4/d" + level;
                    break;
                case 5:
                    buildImg = this.buildinge;
                    spritePath = "5/e" + level;
                    break;
            }
            // Level 0 means not built: the image hides and the hammer shows so the slot can be
            // built.
            if (level == 0)
            {
                buildImg.gameObject.SetActive(false);
                buildImg.transform.parent.Find("hammer").gameObject.SetActive(true);
            }
            else
            {
                buildImg.sprite = GameResourceManager.getBuildingSpite(spritePath);
                buildImg.gameObject.SetActive(true);
                // Level 7 or more is the top level, so the hammer is hidden and the method
                // returns.
                if (level >= 7) //最高级
                {
                    buildImg.transform.parent.Find("hammer").gameObject.SetActive(false);
                    return;
                }
                buildImg.transform.parent.Find("hammer").gameObject.SetActive(true);
            }
        }
    }
}
