/*
 * Shows a rival's building or four raid spots depending on the shared slot model's status, sends
 * the player's choice through the enemy result model and closes itself once that status empties.
 * Init lays the view out once from slot_status and then listens for the two click events. Each
 * server callback reads UserSlotModel again: after a raid the four spots are redrawn first, and
 * then any empty status triggers the finish event and closes the window.
 */
using BDFramework.UFlux;
using BDFramework.UI;
using Code.Game_hotfix.GameLib;
using Code.Game_hotfix.Module.Model.Enemy;
using Code.Game_hotfix.Module.Model.Slot;
using Game.GameCore;
using UnityEngine;
using UnityEngine.UI;

namespace Code.Game_hotfix.Module.View {
    /// <summary>
    /// The window id here is the same one checkBackToMain passes to CLoseModule, so the window
    /// closes itself.
    /// </summary>
    [UIAttribute((int) WinEnum.GAME_ENEMY_VIEW, "Windows/SlotEnemy/SlotEnemyView")]
    public class SlotEnemyView : BaseView {
        //标题
        [TransformPath("enemy_title/title")]
        public Text enemy_treasure;

        //被偷对象
        [TransformPath("bg/stole_target_1")]
        public Image stole_target_1;

        [TransformPath("bg/stole_target_2")]
        public Image stole_target_2;

        [TransformPath("bg/stole_target_3")]
        public Image stole_target_3;

        [TransformPath("bg/stole_target_4")]
        public Image stole_target_4;

        //攻击类型
        [TransformPath("bg/enemy_building")]
        public Image enemy_building;


        public SlotEnemyView(string path) : base(path) {
        }

        /// <summary>
        /// initView runs after base.Init and before the listeners are added, so the first layout is
        /// in place before any callback can redraw it.
        /// </summary>
        public override void Init() {
            base.Init();
            initView();
            initEvent();
        }

        private void setStoleView() {
            stole_target_1.gameObject.SetActive(true);
            stole_target_2.gameObject.SetActive(true);
            stole_target_3.gameObject.SetActive(true);
            stole_target_4.gameObject.SetActive(true);
            enemy_building.gameObject.SetActive(false);

            updateStoleSeat();
        }

        /// <summary>
        /// 更新偷窃数据
        /// </summary>
        private void updateStoleSeat() {
            setStoleSeat(1, stole_target_1.gameObject);
            setStoleSeat(2, stole_target_2.gameObject);
            setStoleSeat(3, stole_target_3.gameObject);
            setStoleSeat(4, stole_target_4.gameObject);
        }

        /// <summary>
        /// The seat number is looked up as a string key, so seat 2 checks "2". A raided seat shows
        /// its "pit" child and hides the spot's own image, and an unraided seat does the reverse.
        /// Every seat object needs a child named "pit", because Find returns null otherwise and the
        /// .gameObject access throws.
        /// </summary>
        private void setStoleSeat(int seat, GameObject seatObj) {
            if (UserSlotModel.getInstance().data.EnemyStoleSeats.ContainsKey(seat.ToString())) {
                seatObj.transform.Find("pit").gameObject.SetActive(true);
                seatObj.GetComponent<Image>().enabled = false;
            }
            else {
                seatObj.transform.Find("pit").gameObject.SetActive(false);
                seatObj.GetComponent<Image>().enabled = true;
            }
        }


        private void setAttackView() {
            stole_target_1.gameObject.SetActive(false);
            stole_target_2.gameObject.SetActive(false);
            stole_target_3.gameObject.SetActive(false);
            stole_target_4.gameObject.SetActive(false);
            enemy_building.gameObject.SetActive(true);
        }

        /// <summary>
        /// The early return makes "attack" win. Any status other than "attack" or "stole" leaves
        /// the prefab's default visibility as it is.
        /// </summary>
        private void initView() {
            if (UserSlotModel.getInstance().data.slot_status == "attack") {
                setAttackView();
                return;
            }

            if (UserSlotModel.getInstance().data.slot_status == "stole") setStoleView();
        }

        /// <summary>
        /// 检查是否已经完成
        /// </summary>
        private void checkBackToMain() {
            // An empty status is taken to mean the result is finished, so the finish event fires
            // before this window closes.
            if (UserSlotModel.getInstance().data.slot_status == "") {
                GameEventManager.DispatchEvent("SHOW_SLOT_RESULT_FINISH", null);
                ModuleManager.CLoseModule(WinEnum.GAME_ENEMY_VIEW);
            }
        }


        private void initEvent() {
            AddEventListener("CLICK_TO_ATTACK_ENEMY", o => {
                // An attack sends 0 as its second argument, and its callback only checks whether
                // to close.
                UserEnemyResultModel.getInstance().API_enemy("attack", 0, () => {
                    checkBackToMain();
                });
            });
            AddEventListener("CLICK_TO_RAID_ENEMY", o => {
                // The event payload is the seat number, and its string form is parsed, so a
                // non-numeric payload throws FormatException. The spots are redrawn before the
                // close check.
                UserEnemyResultModel.getInstance().API_enemy("stole", int.Parse(o.ToString()), () => {
                    updateStoleSeat();
                    checkBackToMain();
                });
            });
        }
    }
}
