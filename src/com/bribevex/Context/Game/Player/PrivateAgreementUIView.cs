/*
 * View for the privacy agreement panel. Its agree, cancel and tip listeners are found by path
 * under Panel, and PrivateAgreementUIMediator attaches their actions. InitAfterShow adds nothing
 * beyond the base call.
 */
using com.bribevex.Common;
using com.bribevex.SDK;
using com.bribevex.SDK.UI;
using UnityEngine.UI;

namespace com.bribevex.Context.Game.Player
{
    /// <summary>
    /// 隐私协议UI
    /// </summary>
    public class PrivateAgreementUIView : PlayerBaseUIView
    {
        /// <summary>
        /// 同意
        /// </summary>
        [AutoUIInject("Panel/Sure")]public EventTriggerListener Sure;
        
        /// <summary>
        /// 取消
        /// </summary>
        [AutoUIInject("Panel/Cancel")]public EventTriggerListener Cancel;
        
        [AutoUIInject("Panel/Tip")]public EventTriggerListener Tip;

        protected override void InitAfterShow()
        {
            base.InitAfterShow();
        }
    }
}
