/*
 * Shows one of two agreement texts from the version model, then fits the scroll content to the
 * text's height. setXy fills the title and body and clears isInitSize. The next FixedUpdate reads
 * the text height and sizes the content once. The agree click just closes the window.
 */
using BDFramework.UFlux;
using BDFramework.UI;
using Code.Game_hotfix.GameLib;
using Code.Game_hotfix.Module.Model;
using Game.GameCore;
using Game.GameUtils;
using Game.Model;
using LitJson;
using UnityEngine;
using UnityEngine.UI;
namespace Code.Game_hotfix.Module.View
{
    [UI((int)WinEnum.Game_Public_XYView, "Windows/SlotPublic/GameXYView")]
        public class GameXYView: BaseView
        {
                /// <summary>
                /// False until the content has been sized to the current text. It starts false, so
                /// the first FixedUpdate after opening also sizes the content.
                /// </summary>
                private bool isInitSize;
                [TransformPath("bg/title")] public Text title;
                [TransformPath("bg/Scroll View")] public ScrollRect scrollView;
                [TransformPath("bg/Scroll View/Viewport/Content")] public RectTransform content;
                [TransformPath("bg/Scroll View/Viewport/Content/Text")] public Text text;
                public GameXYView(string path) : base(path)
                {
                }


                public override void Init()
                {
                    base.Init();

                    AddEventListener("CLICK_TO_AGREEN_XY", (o) =>
                    {
                        ModuleManager.CLoseModule(WinEnum.Game_Public_XYView);
                    });

                }

                public void setXy(string type)
                {
                    // Only "yhxy" and "ysxy" change the texts; any other type leaves them as they
                    // were but still triggers a resize.
                    switch (type)
                    {
                        case "yhxy" :
                            title.text = MainBaseClass<VersionModel>.getInstance().data.customer_protocol_name;
                            text.text = MainBaseClass<VersionModel>.getInstance().data.customer_protocol;
                            break;
                        case "ysxy" :
                            title.text = MainBaseClass<VersionModel>.getInstance().data.customer_secret_protocol_name;
                            text.text = MainBaseClass<VersionModel>.getInstance().data.customer_secret_protocol;
                            break;
 
                    }
                    isInitSize = false;
                    
                    
                }

                public override void FixedUpdate()
                {
                    if (!isInitSize)
                    {
                        // A sizeDelta x of 0 leaves the content width to its anchors, and the
                        // height is copied from the text, so a text 1200 tall gives a content 1200
                        // tall.
                        content.sizeDelta = new Vector2(0,text.rectTransform().sizeDelta.y);
                        isInitSize = true;
                    }
                }
                
        }
}
