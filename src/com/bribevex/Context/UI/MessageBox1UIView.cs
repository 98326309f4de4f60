/*
 * Fills a two-button message box with warning text from the OpenMessageBoxCommand parameters
 * attached to the show call. InitAfterShow runs the base setup, then copies the title, content,
 * warning and both button labels into the fields injected by path, and binds each button's click
 * to the matching action. If no such parameter was supplied, the fields keep whatever text and
 * bindings they had.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using com.bribevex.Common;
using com.bribevex.SDK;
using com.bribevex.SDK.UI;
namespace com.bribevex.Context.UI
{
    public class MessageBox1UIView : UIBaseUIView
    {
        [AutoUIInject("Panel/Title/Text")]
        public Text             Title;
        [AutoUIInject("Panel/Content")]
        public Text             Content;
        [AutoUIInject("Panel/WarningContent")]
        public Text WarningContent;
        [AutoUIInject("Panel/Confirm/Text")]
        public Text             ConfirmText;
        [AutoUIInject("Panel/Cancel/Text")]
        public Text             CancelText;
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
            WarningContent.text = openParam.WarningContentString;
            ConfirmText.text = openParam.ConfirmString;
            CancelText.text  = openParam.CancelString;
            // The lambdas capture this openParam, so a click runs the actions from the latest
            // show.
            Confirm.OnClickDelegate = (_,_)=>{openParam.ConfirmAction();};
            Cancel.OnClickDelegate  = (_,_)=>{openParam.CancelAction();};
        }
    }
}
