/*
 * Coin ranking window. Init requests the ranking through RankModel.API_rank and builds the list
 * only in its callback. Each rank entry gets a copy of the template row, filled with name, score
 * and reward icons. All copies are then handed to CalcScroll for layout in the scroll content. The
 * close click just closes the window.
 */
using System;
using System.Collections.Generic;
using BDFramework.UFlux;
using BDFramework.UI;
using Code.Game_hotfix.GameLib;
using Code.Game_hotfix.Module.Model;
using Code.Game_hotfix.Module.Model.Rank;
using Code.Game_hotfix.Module.Model.Rank.vo;
using Code.Game_hotfix.Module.Model.User;
using Game.GameUtils;
using Game.Model;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace Code.Game_hotfix.Module.View
{
    /// <summary>
    /// 金币排行
    /// </summary>
    [UI((int)WinEnum.Game_Rank_View, "Windows/SlotRank/SlotRankView")]
    public class RankView : BaseView
    {
        [TransformPath("bg/Scroll View")] private ScrollRect scroll;
        /// <summary>
        /// Template row; it is copied for each entry and is never filled itself.
        /// </summary>
        [TransformPath("bg/Scroll View/Viewport/Content/row")] private RectTransform base_row;
        public RankView(string path) : base(path)
        {
        }

        public override void Init()
        {
            base.Init();

            AddEventListener("CLICK_TO_CLOSE_RANK", (o) =>
            {
                ModuleManager.CLoseModule(WinEnum.Game_Rank_View);
            });
            
            
            BaseModel<RankModel>.getInstance().API_rank(()=>
            {
                updateRankView();

            });
        }



        private void updateRankView()
        {
            var row_size = base_row.rectTransform().sizeDelta;
            var items = new List<RectTransform>();
            foreach (var row in BaseModel<RankModel>.getInstance().ranks)
            {
                // Copies are made under the template's parent, one per entry, in the enumeration
                // order of ranks.
                var obj = Object.Instantiate(base_row.gameObject, base_row.transform.parent);
                updateRankInfo(obj,row.Value);
                obj.SetActive(true);
                items.Add(obj.GetComponent<RectTransform>());
            }
            // Passes the template's size, 1, 0f and 10, together with the copies and the scroll
            // content, so CalcScroll can place the rows.
            CalcScroll.updateScaleContextRowsAndCols(row_size,1,0f,10,items,scroll.content);
        }

        private void updateRankInfo(GameObject obj, RankVo rankinfo)
        {
            obj.transform.Find("name").GetComponent<Text>().text = rankinfo.user_name;
            obj.transform.Find("score_val").GetComponent<Text>().text = rankinfo.score + "";
            var rewards = new List<GameObject>();
            // reward_item lists entries split by ';', each an item key, ':' and a count; every
            // entry needs a ':' or valueChild[1] throws, and an empty string throws too.
            foreach (var item in rankinfo.reward_item.Split(';'))
            {
                var valueChild = item.Split(':');
                var reward = Object.Instantiate(obj.transform.Find("reward_item").gameObject, obj.transform.Find("reward_item").parent);
                rewards.Add(reward);
                reward.SetActive(true);
                reward.GetComponent<Image>().sprite = GameResourceManager.getRewardItemSprite(valueChild[0]);
                reward.transform.Find("value").GetComponent<Text>().text = valueChild[1];
            }
            var index = 0;

            
            // A second pass shifts the icons using rewards.Count, adding each icon's
            // middleSeatPoint offset with a 50 gap to its copied x.
            foreach (var reward in rewards)
            {
                index++;
                var v = CommonsFunc.middleSeatPoint(index, rewards.Count,50);
                reward.transform.localPosition = reward.transform.localPosition + new Vector3(v, 0);
            }
        }
    }
}
