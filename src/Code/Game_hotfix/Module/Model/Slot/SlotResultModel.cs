/*
 * Keeps the latest slot spin result from DATA_SLOT_RESULT data. Each update refills the same
 * SlotResultVo in place, and clear swaps in a fresh, empty one.
 */
using UnityEngine;
using Code.Game_hotfix.GameLib;
using Code.Game_hotfix.Module.Model.Slot.Vo;

namespace Code.Game_hotfix.Module.Model.Slot {
	public class SlotResultModel:BaseModel<SlotResultModel>,IBaseModel {

		public SlotResultVo data = new SlotResultVo();


		public override void initDataListener()
		{
			this.setDataListen("DATA_SLOT_RESULT");
		}

		public void clear() {
			data= new SlotResultVo ();
		}
		public override void updateCommandData(LitJson.JsonData obj)
		{
			data.initData (obj);
		}


	}
}
