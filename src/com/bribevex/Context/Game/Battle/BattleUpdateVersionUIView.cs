/*
 * Update-version prompt view that exposes the buttons its mediator wires and, on each show, fills
 * the body with the localized update message.
 */
using UnityEngine.UI;
using com.bribevex.SDK.UI;
using com.bribevex.Common;

namespace com.bribevex.Context.Game.Battle
{
    public class BattleUpdateVersionUIView : BattleBaseUIView
    {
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

        protected override void InitAfterShow()
        {
            base.InitAfterShow();
            Content.text = ManagerMediator.TextDict.GetString(TextDictType.UpdateVersion);
        }
    }
}
