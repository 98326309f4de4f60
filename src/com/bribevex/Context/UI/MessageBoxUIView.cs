/*
 * Message box view that, once shown, fills its title, tip and warning texts, its two button
 * callbacks and optionally its button labels from the parameters it was shown with. InitAfterShow
 * calls the base version first and then Init, which reads every value from ShowParams by the
 * EMessageBoxParamIndex slots. The callbacks are only stored in public fields here; nothing in
 * this file invokes them.
 */
using System;
using com.bribevex.SDK;
using com.bribevex.SDK.UI;
using UnityEngine.UI;
using com.bribevex.Common;
using UnityEngine;

namespace com.bribevex.Context.UI
{
    public class MessageBoxUIView : UIBaseUIView
    {
        [AutoUIInject("Panel/LeftButton")] public EventTriggerListener LeftButton;
        [AutoUIInject("Panel/RightButton")] public EventTriggerListener RightButton;
        [AutoUIInject("Panel/Title/Text")] public Text Title;
        [AutoUIInject("Panel/TipText")] public Text TipText;
        [AutoUIInject("Panel/WarningTipText")] public Text WarningTipText;
        [AutoUIInject("Panel/LeftButton/Text")] public Text LeftBtnName;
        [AutoUIInject("Panel/RightButton/Text")] public Text RightBtnName;
        public Action LeftButtonClickAction;
        public Action RightButtonClickAction;

        protected override void InitAfterShow()
        {
            base.InitAfterShow();
            Init();
        }

        private void Init()
        {
            // A missing parameter leaves a callback null and a text empty, so each slot is
            // optional.
            LeftButtonClickAction = ShowParams.GetParam<Action>((int) EMessageBoxParamIndex.LeftButtonAction, null);
            RightButtonClickAction = ShowParams.GetParam<Action>((int) EMessageBoxParamIndex.RightButtonAction, null);
            Title.text = ShowParams.GetParam((int) EMessageBoxParamIndex.TitleText, string.Empty);
            TipText.text = ShowParams.GetParam((int) EMessageBoxParamIndex.TipText, string.Empty);
            WarningTipText.text = ShowParams.GetParam((int) EMessageBoxParamIndex.WarningTipText, string.Empty);
            TableTemplateMessageBox messageBox =
                ShowParams.GetParam<TableTemplateMessageBox>((int) EMessageBoxParamIndex.MessageBoxParams, null);
            // Without a MessageBoxParams entry the button labels are left as they were. When it is
            // present, the left button shows CancelText and the right button shows ConfirmText.
            if (messageBox == null) return;
            LeftBtnName.text = messageBox.CancelText;
            RightBtnName.text = messageBox.ConfirmText;
        }
    }
}
