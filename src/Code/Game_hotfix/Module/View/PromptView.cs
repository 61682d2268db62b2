/*
 * Shows a short toast in one of two styles, game or system, and then closes its own window. Each
 * style has its own DOTween sequence. A new message of the same style kills the running sequence
 * first, so only the newest message's timing decides when that sequence closes the window. Both
 * sequences end by closing the same window.
 */
using System.Linq;
using Code.Game_hotfix.GameLib;
using Code.Game_hotfix.Module.Model.Slot;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine;
using BDFramework.UFlux;
using System.Reflection;

namespace Code.Game_hotfix.Module.View
{
    [UI((int)BDFramework.UI.WinEnum.Game_Public_Prompt_View, "Windows/SlotPublic/PromptView")]
    public class PromptView : BaseView
    {
        [TransformPath("game_msg_border")]
        Image game_msg_border;

        [TransformPath("sys_msg_border")]
        Image sys_msg_border;

        [TransformPath("sys_msg_border/desc")]
        Text sys_msg;

        [TransformPath("game_msg_border/desc")]
        Text game_msg;

        private bool isShowing = false;


        DG.Tweening.Sequence gameMsgSq = null;
        DG.Tweening.Sequence sysMsgSq = null;

        public void showGameMessage(string str)
        {
            if (gameMsgSq != null)
            {
                gameMsgSq.Pause();
                gameMsgSq.Kill();
            }

            game_msg.text = str;
            this.game_msg_border.gameObject.SetActive(true);

            // Rotation is reset before the tween. The first one-second step rotates to zero, which
            // holds the text still, and the second turns it 90 degrees about X over 0.35 seconds,
            // edge-on, before the close.
            this.game_msg.transform.rotation = Quaternion.identity;
            gameMsgSq = DOTween.Sequence();

            gameMsgSq.Append(this.game_msg.transform.DOLocalRotate(Vector3.zero, 1));
            gameMsgSq.Append(this.game_msg.transform.DOLocalRotate(new Vector3(90, 0, 0), 0.35f));
            gameMsgSq.AppendCallback(() =>
            {
                ModuleManager.CLoseModule(BDFramework.UI.WinEnum.Game_Public_Prompt_View);
            });
        }

        public void showSystemMessage(string str)
        {
            if (sysMsgSq != null)
            {
                sysMsgSq.Pause();
                sysMsgSq.Kill();
            }

            sys_msg.text = str;

            sys_msg_border.gameObject.SetActive(true);

            sysMsgSq = DOTween.Sequence();
            // A near-instant fade to full opacity, one second held at full opacity, then a
            // one-second fade out, which adds up to about 2 seconds before the close.
            sysMsgSq.Append(this.sys_msg_border.DOFade(1, 0.001f));
            sysMsgSq.Append(this.sys_msg_border.DOFade(1, 1));
            sysMsgSq.Append(this.sys_msg_border.DOFade(0, 1));
            sysMsgSq.AppendCallback(() =>
            {
                ModuleManager.CLoseModule(BDFramework.UI.WinEnum.Game_Public_Prompt_View);
            });
        }

        public PromptView(string path) : base(path)
        {
        }

        /// <summary>
        /// Both borders start hidden, and each show method activates only its own border.
        /// </summary>
        public override void Init()
        {
            base.Init();
            this.game_msg_border.gameObject.SetActive(false);
            this.sys_msg_border.gameObject.SetActive(false);
        }
    }
}
