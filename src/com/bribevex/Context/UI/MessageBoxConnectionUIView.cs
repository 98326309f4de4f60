/*
 * Shows the connection message box with a blurred backdrop, a confirm label and action from the
 * OpenMessageBoxCommand parameters, and one of two content objects depending on which screens are
 * open.
 */
using com.bribevex.Common;
using com.bribevex.SDK;
using com.bribevex.SDK.UI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace com.bribevex.Context.UI
{
    public class MessageBoxConnectionUIView : UIBaseUIView
    {
        [AutoUIInject()]
        public Image Quit;
        [AutoUIInject("Panel/Confirm")]
        public EventTriggerListener Confirm;

        [AutoUIInject("Panel/Confirm/Text")]
        public Text  ConfirmContent;

        [AutoUIInject("Panel/Content")]
        public GameObject Content;
        [AutoUIInject("Panel/Content1")]
        public GameObject Content1;

        protected override void InitAfterShow()
        {
            base.InitAfterShow();
            // Runs before the parameter check, so the backdrop is set even when no parameters were
            // supplied.
            ImageHelper.SetBlurScreenShot(Quit, RectTransform);
            
            var openParam = ShowParams.GetParam<OpenMessageBoxCommand.CommandParam>();
            if(null == openParam)
                return;
            ConfirmContent.text = openParam.ConfirmString;
            Confirm.OnClickDelegate = (_, _) => { openParam.ConfirmAction(); };
            
            // Example: with Login active and CreateHuman not active, Content1 is shown and Content
            // hidden; if CreateHuman is also active, or Login is not, Content is shown instead.
            var isInLoginPanel = Singleton<UIModel>.Instance.IsUIActive(UIDefine.Name.Login)
                                 && !Singleton<UIModel>.Instance.IsUIActive(UIDefine.Name.CreateHuman);
            GameObjectHelper.SetActiveSilent(Content, !isInLoginPanel);
            GameObjectHelper.SetActiveSilent(Content1, isInLoginPanel);
        }
    }
}
