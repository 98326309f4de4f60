/*
 * Shows a granted item when the panel opens and adds it to the model. The item id and amount are
 * read from the show parameters, the icon and "×amount" text are taken from the item's table
 * template, and the item is added at that moment.
 */
using com.bribevex.Common;
using com.bribevex.SDK;
using com.bribevex.SDK.UI;
using UnityEngine.UI;

namespace com.bribevex.Context.Game.Ball
{
    public class BallGetSomethingSuccessUIView : BallBaseUIView
    {
        [AutoUIInject("Panel/Ok")]
        public EventTriggerListener Ok;

        [AutoUIInject("Panel/Icon")]
        public Image Icon;

        [AutoUIInject("Panel/Value")]
        public Text Value;

        protected override void InitAfterShow()
        {
            base.InitAfterShow();
          
            // Parameter 0 is the item id and parameter 1 is the amount. If a parameter is missing,
            // the defaults are -1 and -1f.
            var id = ShowParams.GetParam(0, -1);

            var value = ShowParams.GetParam(1, -1f);

            var tableTemplateItem = ManagerMediator.DataManager.GetTableData<TableTemplateItem>(id);

            // An id with no template row returns early. The icon and text stay as they were, and
            // nothing is granted.
            if (tableTemplateItem == null)
            {
                return;
            }

            RSpriteLoader.SetSprite(Icon, tableTemplateItem.SpriteId, false);

            LanguageManager.SetText(Value,ManagerMediator.TextDict.GetString(TextDictType.Multiply, value));

            // The item is granted when the panel is shown, not when Ok is pressed, so each showing
            // grants once.
            Model.AddItem(id, value, -1);

        }

    }
}
