/*
 * View for the update-version popup. It exposes the Confirm, Cancel and Quit triggers that its
 * mediator binds, and on show fills the content text from the UpdateVersion text entry. The title
 * and confirm labels are not set here.
 */
using com.bribevex.SDK.UI;
using com.bribevex.Common;
using UnityEngine.UI;

namespace com.bribevex.Context.Game.Brick
{
    public class BrickUpdateVersionUIView : BrickBaseUIView
    {
#pragma warning disable 0649
        [AutoUIInject("Panel/Title/Text")]
        public Text Title;
        [AutoUIInject("Panel/Content")]
        public Text Content;
        [AutoUIInject("Panel/Confirm/Text")]
        public Text ConfirmText;
        [AutoUIInject("Panel/Confirm")]
        public EventTriggerListener Confirm;
        [AutoUIInject("Panel/Cancel")]
        public EventTriggerListener Cancel;
        [AutoUIInject("Quit")]
        public EventTriggerListener Quit;
#pragma warning restore 0649

        protected override void InitAfterShow()
        {
            base.InitAfterShow();
            Content.text = ManagerMediator.TextDict.GetString(TextDictType.UpdateVersion);
        }
    }
}
