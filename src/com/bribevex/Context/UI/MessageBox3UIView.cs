/*
 * Fills a confirm-only message box from the OpenMessageBoxCommand parameters: title, content and
 * the confirm label are set, and Confirm's click runs ConfirmAction. Cancel is injected but not
 * bound here, and CancelString and CancelAction are not read.
 */
using com.bribevex.Common;
using com.bribevex.SDK.UI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace com.bribevex.Context.UI
{
    public class MessageBox3UIView : UIBaseUIView
    {
        [AutoUIInject("Panel/Title/Text")]
        public Text Title;
        [AutoUIInject("Panel/Content")]
        public Text Content;
        [AutoUIInject("Panel/Confirm/Text")]
        public Text  ConfirmText;
        [AutoUIInject("Panel/Confirm")]
        public EventTriggerListener Confirm;
        [AutoUIInject("Panel/Cancel")]
        public EventTriggerListener Cancel;

        protected override void InitAfterShow()
        {
            base.InitAfterShow();
            var openParam = ShowParams.GetParam<OpenMessageBoxCommand.CommandParam>();
            if(null == openParam)
                return;
            Title.text       = openParam.TitleString;
            Content.text     = openParam.ContentString1;
            ConfirmText.text = openParam.ConfirmString;
            Confirm.OnClickDelegate = (_, _) => { openParam.ConfirmAction(); };
        }
    }
}
