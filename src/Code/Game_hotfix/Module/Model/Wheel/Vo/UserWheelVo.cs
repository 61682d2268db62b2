/*
 * Wheel data value object whose only field is an integer id.
 */
using UnityEngine;
using Code.Game_hotfix.GameLib;

namespace Code.Game_hotfix.Module.Model.Wheel.Vo {
	public class UserWheelVo:BaseVo {
		// 用户ID
		public int id { get; set; }



	}
}
