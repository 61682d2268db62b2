/*
 * Drives one reel column of a three-column slot display. init clones a template cell six times
 * into a vertical stack. startRun arms a timed spin and shows blur layers, and a caller must
 * invoke updateRun each frame to scroll the cells down and wrap them back to the top. When the
 * time runs out, showResultAnimation writes this column's three symbols from a nine-entry result
 * list, snaps the stack back and plays a short bounce, and then showFinish clears the running
 * flags. justShowResult skips the spin and only places the symbols.
 */
using BDFramework.UFlux;
using BDFramework.UFlux.View.Props;
using DG.Tweening;
using Code.Game_hotfix.GameLib;
using Game.GameCore;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Code.Game_hotfix.Module.View
{
    [Component("Windows/Main/Component/SlotColsComponent")]
    public class Component_SlotCols : ATComponent<Propos_SlotCols>
    {
        /// <summary>
        /// Template cell found under "item_1". It stays hidden and is the origin that resetPos and
        /// updateRun measure against.
        /// </summary>
        public Image baseItem;

        //状态
        public int col_id = 1;
        /// <summary>
        /// Vertical spacing between stacked cells. Six cells span 6 × 152 = 912 units, which is
        /// also the distance a cell jumps when it wraps.
        /// </summary>
        public float hight_gap = 152;
        public List<string> itemNames = new List<string>();
        public List<Image> items = new List<Image>();
        /// <summary>
        /// Units moved per updateRun call. It is not scaled by frame time, so the scroll speed
        /// follows the frame rate.
        /// </summary>
        float speed = 50;

        /// <summary>
        /// isRuning gates the per-frame scroll. isRunFinish stays false from startRun until the
        /// bounce ends, so a new spin cannot start during the bounce.
        /// </summary>
        bool isRuning = false;                         //滚动中
        public bool isRunFinish = true;               //运行结束
        /// <summary>
        /// Counts down in updateRun, and reaching zero or below stops the scroll.
        /// </summary>
        float _runTime = 0.5f;                        //运行时间

        /// <summary>
        /// Flattened 3×3 result where index = row * 3 + (col_id - 1). Each value picks the sprite
        /// "item" + value.
        /// </summary>
        private List<int> resultData;
        private Image lastImage;

        public override void Destroy()
        {
            base.Destroy();

        }

        //直接显示
        public void justShowResult(int _col_id, List<int> _resultData)
        {
            // On this path no timer or flag is touched, and showFinish is not called.
            this.resultData = _resultData;
            this.col_id = _col_id;
            this.showResultAnimation(true);
        }

        public void startRun(float runTime, int _col_id, List<int> _resultData)
        {
            resultData = _resultData;
            this.col_id = _col_id;
            // Rejects a new spin while a previous one is scrolling or still bouncing. The result
            // and column above are already replaced either way.
            if (!this.isRunFinish || isRuning)
            {
                return;
            }
            _runTime = runTime;
            isRunFinish = false;
            isRuning = true;
            //播放声音
            AudioManager.Instance.playAudio("spin_run");
            // Each cell hides its own sprite and shows three blur copies. A delayed callback
            // restores them 0.25 s before the timer ends (runTime 0.5 restores at 0.25 s), so the
            // symbols are sharp before the reel settles.
            foreach (var image in items)
            {
                image.enabled = false;
                image.transform.Find("dim_image1").GetComponent<Image>().gameObject.SetActive(true);
                image.transform.Find("dim_image3").GetComponent<Image>().gameObject.SetActive(true);
                image.transform.Find("dim_image2").GetComponent<Image>().gameObject.SetActive(true);
                CommonsFunc.doTweenDelay(runTime - 0.25f, 0, () => {
                    image.transform.Find("dim_image1").GetComponent<Image>().gameObject.SetActive(false);
                    image.transform.Find("dim_image2").GetComponent<Image>().gameObject.SetActive(false);
                    image.transform.Find("dim_image3").GetComponent<Image>().gameObject.SetActive(false);
                    image.enabled = true;
                });
            }
        }


        public void init(Transform parent)
        {
            itemNames.Add("item1");
            itemNames.Add("item2");
            itemNames.Add("item3");
            itemNames.Add("item4");
            itemNames.Add("item5");
            itemNames.Add("item6");
            // Shuffles the six symbol names so each column starts in its own order. The loop below
            // assumes exactly six names.
            itemNames = CommonsFunc.RandomSortList(itemNames);

            this.Transform.SetParent(parent);
            baseItem =  this.Transform.Find("item_1").GetComponent<Image>();
            baseItem.gameObject.SetActive(false);

            for (int i = 0; i < 6; i++)
            {
                var itemName = itemNames[i];
                // Clones the hidden template into the same parent so the copies share its anchor.
                // Each clone must have children named dim_image1 to dim_image3.
                var ximage = GameObject.Instantiate<GameObject>(this.baseItem.gameObject, this.baseItem.transform.parent).GetComponent<Image>();
                ximage.gameObject.SetActive(true);
                ximage.sprite = GameResourceManager.loadSlotItem(itemName);
                ximage.transform.Find("dim_image1").GetComponent<Image>().gameObject.SetActive(false);
                ximage.transform.Find("dim_image2").GetComponent<Image>().gameObject.SetActive(false);
                ximage.transform.Find("dim_image3").GetComponent<Image>().gameObject.SetActive(false);

                // The blur layers reuse the main sprite so they show the same symbol.
                ximage.transform.Find("dim_image1").GetComponent<Image>().sprite = ximage.sprite;
                ximage.transform.Find("dim_image2").GetComponent<Image>().sprite = ximage.sprite;
                ximage.transform.Find("dim_image3").GetComponent<Image>().sprite = ximage.sprite;
                ximage.rectTransform().localPosition = ximage.rectTransform().localPosition + new Vector3(0, i * hight_gap, 0);
                // Tags the clone with its index as "seat_id", so the fifth clone gets "4".
                var g = ximage.gameObject.AddComponent<GameObjctProperty>();
                g.setParam("seat_id", i + "");
                items.Add(ximage);
            }
            // Replaces the offsets set above with positions measured from the template.
            this.resetPos();
        }

        public void resetPos()
        {
            // Stacks items 0 to 5 upward from the template: item 0 sits at its position and item 5
            // sits 5 × 152 = 760 above it.
            for (var i = 0; i < 6; i++)
            {
                this.items[i].rectTransform().localPosition = this.baseItem.rectTransform().localPosition + new Vector3(0, i * hight_gap);
            }
        }

        /// <summary>
        /// Loads the sprite named "item" + key (key 3 gives "item3") and copies it to the three
        /// blur layers.
        /// </summary>
        void setSprite(Image mainImg, int key)
        {
            mainImg.sprite = GameResourceManager.loadSlotItem("item" + key);
            mainImg.transform.Find("dim_image1").GetComponent<Image>().sprite = mainImg.sprite;
            mainImg.transform.Find("dim_image2").GetComponent<Image>().sprite = mainImg.sprite;
            mainImg.transform.Find("dim_image3").GetComponent<Image>().sprite = mainImg.sprite;
        }

        public void showResultAnimation(bool justShow = false)
        {
            // If resultData or items is too short for the indices below, the
            // ArgumentOutOfRangeException is swallowed. No bounce plays and showFinish is not
            // reached, so isRunFinish stays false.
            try
            {
                // Column 2, for instance, reads indices 1, 4 and 7 into items 0 to 2, which after
                // resetPos are the lowest three cells. Items 3 to 5 keep their previous sprites,
                // and a col_id outside 1 to 3 sets no sprites.
                switch (this.col_id)
                {
                    case 1:
                        this.setSprite(items[0], this.resultData[0]);
                        this.setSprite(items[1], this.resultData[3]);
                        this.setSprite(items[2], this.resultData[6]);
                        break;
                    case 2:
                        this.setSprite(items[0], this.resultData[1]);
                        this.setSprite(items[1], this.resultData[4]);
                        this.setSprite(items[2], this.resultData[7]);
                        break;
                    case 3:
                        this.setSprite(items[0], this.resultData[2]);
                        this.setSprite(items[1], this.resultData[5]);
                        this.setSprite(items[2], this.resultData[8]);
                        break;
                }
                this.resetPos();
                //直接显示
                if (justShow)
                {
                    this.items.ForEach(x =>
                    {
                        // Near-zero tween to the current Y, since resetPos has already set the
                        // positions.
                        x.transform.DOLocalMoveY(x.transform.localPosition.y, 0.0001f);
                    });
                }
                else
                {
                    // Raises every cell 15 units almost at once. The callback then builds a second
                    // sequence that lowers them 15 units over 0.25 s, and only after that does
                    // showFinish run.
                    var seq = DOTween.Sequence();
                    this.items.ForEach(x =>
                    {
                        seq.Join(x.transform.DOLocalMoveY(x.transform.localPosition.y + 15, 0.01f));
                    });

                    seq.AppendCallback(() =>
                    {
                        var restore_seq = DOTween.Sequence();
                        this.items.ForEach(x =>
                        {
                            // The target Y is read when the callback runs, after the raise is
                            // done, so each cell returns to its reset height.
                            restore_seq.Join(x.transform.DOLocalMoveY(x.transform.localPosition.y - 15, 0.25f));
                        });
                        restore_seq.AppendCallback(() =>
                        {
                            this.showFinish();
                        });
                    });
                }
            }catch(ArgumentOutOfRangeException)
            {
            }
        }

        private void showFinish()
        {
            this.isRuning = false;
            this.isRunFinish = true;
            // Only column 3 raises SHOW_SLOT_RESULT_FINISH, so listeners get one notice per spin
            // from that column.
            if (col_id == 3)
            {
                GameEventManager.DispatchEvent("SHOW_SLOT_RESULT_FINISH");
            }

        }


        public void updateRun()
        {
            if (!isRuning)
            {
                return;
            }
            // On the call where the countdown crosses zero, the result is shown at once, but the
            // loop below still moves each cell one more step.
            _runTime -= Time.deltaTime;
            if (_runTime <= 0)
            {
                isRuning = false;
                this.showResultAnimation();

            }
            foreach (var image in this.items)
            {
                Vector3 imgpos = image.transform.rectTransform().anchoredPosition;
                Vector3 basepos = this.baseItem.transform.rectTransform().anchoredPosition;
                // Wrap rule: a cell at or below 150 units under the template jumps up 912 units,
                // so with the template at 0 a cell at -150 moves to 762, the top of the stack. Any
                // other cell drops 50 units.
                if (imgpos.y <= basepos.y - 150)
                {
                    //调换位置
                    image.transform.rectTransform().anchoredPosition = imgpos + new Vector3(0, 6 * hight_gap);
                    lastImage = image;
                }
                else
                {
                    image.transform.rectTransform().anchoredPosition = new Vector3(imgpos.x, imgpos.y - speed, imgpos.z);
                }
            }
        }
    }

    /// <summary>
    /// Empty props type, required as the generic argument of ATComponent.
    /// </summary>
    public class Propos_SlotCols : APropsBase
    {
    }
}
