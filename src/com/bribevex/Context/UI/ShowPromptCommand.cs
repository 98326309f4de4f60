/*
 * Shows a text prompt by opening the Prompt dynamic effect. Once its view is ready, the callback
 * puts Content into the first child Text and caps the text width at 1000, letting shorter text
 * size itself.
 */
using com.bribevex.SDK.UI;
using strange.extensions.command.impl;
using strange.extensions.context.api;
using UnityEngine;
using UnityEngine.UI;

namespace com.bribevex.Context.UI
{
    /// <summary>
    /// 显示提示
    /// </summary>
    public class ShowPromptCommand : UIBaseCommand
    {
        private const int _textMaxWidth = 1000;

        [Inject]
        public string Content { get; set; }

        public override void Execute()
        {
            UIDynamicEffectSuper uiDynamicEffect = ManagerMediator.UIDynamicEffectManager.Open(UIDynamicEffectName.Prompt);
            uiDynamicEffect.Play(delegate(GameObject viewGameObject)
            {
                if (null == viewGameObject)
                {
                    return;
                }
                
                Text textElement = viewGameObject.GetComponentInChildren<Text>();
                if (null == textElement)
                {
                    return;
                }
                
                textElement.text = Content;
                ContentSizeFitter contentSizeFitter = textElement.GetComponent<ContentSizeFitter>();
                // A text whose preferred width is 1200 stops sizing horizontally and gets a fixed
                // width of 1000 at its preferred height, so it wraps. At 600 the fitter keeps
                // sizing the box to the text.
                if (textElement.preferredWidth >= _textMaxWidth)
                {
                    contentSizeFitter.horizontalFit = ContentSizeFitter.FitMode.Unconstrained;
                    textElement.rectTransform.sizeDelta = new Vector2(_textMaxWidth, textElement.preferredHeight);
                }
                else
                {
                    contentSizeFitter.horizontalFit = ContentSizeFitter.FitMode.PreferredSize;
                }
            });
        }
    }
}
