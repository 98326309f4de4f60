/*
 * View for the real-name authentication panel. It holds the name and ID-number input fields and
 * the Sure and Cancel buttons, all found by path. The mediator checks the name for emptiness and
 * the ID number for exactly 18 characters before it submits them.
 */
using com.bribevex.Common;
using com.bribevex.SDK;
using com.bribevex.SDK.UI;
using UnityEngine;
using UnityEngine.UI;

namespace com.bribevex.Context.Game.Player
{
    /// <summary>
    /// 实名认证
    /// </summary>
    public class RealNameAuthenticationUIView : PlayerBaseUIView
    {
        /// <summary>
        /// 取消
        /// </summary>
        [AutoUIInject("Panel/Cancel")]public EventTriggerListener Cancel;
        
        /// <summary>
        /// 确定
        /// </summary>
        [AutoUIInject("Panel/Sure")]public EventTriggerListener Sure;
        
        /// <summary>
        /// 名字输入框
        /// </summary>
        [AutoUIInject("Panel/NameInputField")]public InputField NameInputField;
        
        /// <summary>
        /// ID输入框
        /// </summary>
        [AutoUIInject("Panel/IDNumberInputField")]public InputField IDNumberInputField;

        /// <summary>
        /// 输入点击
        /// </summary>
        [AutoUIInject("Panel/NameInputField")] public EventTriggerListener NameClick;

        /// <summary>
        /// Found at the same path as IDNumberInputField, so this listener sits on the input field's
        /// object. The mediator uses the tap to open the SDK keyboard with the field's current
        /// text.
        /// </summary>
        [AutoUIInject("Panel/IDNumberInputField")]
        public EventTriggerListener NumberClick;


        protected override void InitAfterShow()
        {
            base.InitAfterShow();
        }
    }
}
