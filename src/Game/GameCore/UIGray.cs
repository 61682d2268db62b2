/*
 * Greys an Image by giving it the Materials/UIGray resource material, and restores it by clearing
 * the material. Any material the image had before greying is not brought back.
 */
using BDFramework.ResourceMgr;
using UnityEngine;
using UnityEngine.UI;

namespace Game.GameCore
{
    /// <summary>
    /// 图片置灰和还原
    /// </summary>
    public class UIGray
    {
        public static void SetUIGray(Image img)
        {
            img.material = BResources.Load<Material>("Materials/UIGray");
        }

        public static void Recovery(Image img)
        {
            img.material = null;
        }
    }
}
