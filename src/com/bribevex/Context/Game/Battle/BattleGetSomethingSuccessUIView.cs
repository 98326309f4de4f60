/*
 * Shows one granted item. When displayed, it reads an item id (default -1) and an amount from the
 * show parameters, looks the id up in the battle item table, sets the large icon and the
 * multiplied amount text, and adds the item to the model.
 */
using com.bribevex.SDK;
using com.bribevex.ChannelSDK;
using com.bribevex.Common;
using com.bribevex.Context.UI;
using DiffMatchPatch;
using DG.Tweening;
using DragonBones;
using com.bribevex.SDK.UI;
using UnityEngine.UI;
using UnityEngine;

namespace com.bribevex.Context.Game.Battle
{
    public class BattleGetSomethingSuccessUIView : BattleBaseUIView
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
            var id = ShowParams.GetParam<int>(0, -1);
            var num = ShowParams.GetParam<float>(1);
            var table = ManagerMediator.DataManager.GetTableData<TableTemplateBattleItem>(id);
            // An id with no table row leaves the icon and text unset and grants nothing.
            if (table == null)
            {
                return;
            }
            RSpriteLoader.SetSprite(Icon,table.BigSpriteId);
            LanguageManager.SetText(Value, ManagerMediator.TextDict.GetString(TextDictType.Multiply,num));
            Model.AddItem(id,num);
        }
    }
}
