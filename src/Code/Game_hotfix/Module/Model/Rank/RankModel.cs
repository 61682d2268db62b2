/*
 * Collects ranking entries. API_rank empties ranks and requests Slot/rank. Each DATA_RANK item
 * received goes through updateCommandData into ranks, keyed by rank_index, and a later item with
 * the same index replaces the earlier one.
 */
using UnityEngine;
using System.Collections;
using Code.Game_hotfix.GameLib;

using LitJson;
using System.Collections.Generic;
using Code.Game_hotfix.Module.Model.Rank.vo;

namespace Code.Game_hotfix.Module.Model.Rank {

	public class RankModel:BaseModel<RankModel>,IBaseModel {

		public Dictionary<long, RankVo> ranks = new Dictionary<long, RankVo>();


		public override void initDataListener()
		{
			this.setDataListen("DATA_RANK");
		}



		/**获取排名 数据 开始**/
		public void API_rank(System.Action cb) {
			
			// Clearing before the request means entries from an earlier fetch cannot remain
			// alongside new ones.
			ranks.Clear();
			string url = "Slot/rank";
			Hashtable keys = new Hashtable();
			this.request(url, keys, cb, null);
		}
		public override void updateCommandData (LitJson.JsonData obj)
		{

			RankVo data = new RankVo ();
			data.initData (obj);
			this.ranks [data.rank_index] = data;
		}
	}
}
