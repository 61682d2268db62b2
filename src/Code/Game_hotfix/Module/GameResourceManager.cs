/*
 * Static loaders for game assets. Sprites resolve through UFluxUtils.Load under fixed folder
 * prefixes, while prefabs and the hurt material load through BResources. Remote images arrive
 * through a WWW coroutine started by IEnumeratorTool. The class keeps no state of its own, so each
 * call issues its own load.
 */
using System.Collections;
using BDFramework.UFlux;
using UnityEngine;
using UnityEngine.UI;
using BDFramework.ResourceMgr;
namespace Code.Game_hotfix.Module
{
    public class GameResourceManager
    {
        /// <summary>
        /// 获取奖励图片
        /// </summary>
        /// <param name="rewardName"></param>
        /// <returns></returns>
        public static Sprite getRewardItemSprite(string rewardName)
        {
            // The reward names gold and spins map to the sprite names coin and spin; other names
            // are used as given.
            rewardName = rewardName == "gold" ? "coin" : rewardName;
            rewardName = rewardName == "spins" ? "spin" : rewardName;
            return getSprite("Image/rewarditem/" + rewardName);

        }

        public static Sprite loadSlotItem(string itemName)
        {
            return getSprite("Image/slotitems/" + itemName);
        }
        public static Sprite loadRewardItem(string itemname)
        {

            return getSprite("Image/rewarditem/" + itemname);
        }

        public static Sprite getSprite(string path)
        {
            return UFluxUtils.Load<Sprite>(path);
        }



        public static Sprite getBuildingSpite(string path)
        {
            return UFluxUtils.Load<Sprite>("Image/slotbuildings/" + path);
            
        }
        /// <summary>
        /// Loads the prefab and instantiates a copy, as a child of parent when one is given,
        /// otherwise at the scene root.
        /// </summary>
        private static GameObject makeGob(string path, Transform parent)
        {

            GameObject obj = BResources.Load<GameObject>(path);
            GameObject gob = null;
            if (parent != null)
            {
                gob = GameObject.Instantiate(obj, parent);
            }
            else
            {
                gob = GameObject.Instantiate(obj);
            }
            return gob;
        }

        /// <summary>
        /// 获取受击材质球
        /// </summary>
        /// <returns></returns>
        public static Material getHurtMaterial()
        {
            return BResources.Load<Material>("Mat/HurtMat");
        }
        static void urlImage(Image img, string url)
        {

            // Null or empty URLs are ignored, and no download starts.
            if (url == null || url == "")
            {
                return;
            }
            IEnumeratorTool.StartCoroutine(LoadSpriteByWWW(url, img));
        }
        static IEnumerator LoadSpriteByWWW(string _url, Image _image)
        {
            if (_url != null)
            {

                WWW _www = new WWW(_url);

                // Yielding the WWW suspends the coroutine until the download finishes.
                yield return _www;

                // The sprite spans the whole texture with a centred pivot. It is applied only on
                // success and while the Image still exists; otherwise the error text is logged.
                if (_www.error == null && _image != null)
                {
                    _image.sprite = Sprite.Create(_www.texture, new Rect(0, 0, _www.texture.width, _www.texture.height), new Vector2(0.5f, 0.5f));

                }
                else
                {
                    Debug.LogError(_www.error);

                }
            }
        }
    }
}
