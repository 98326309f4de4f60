/*
 * Shows a granted reward and credits it. On show it reads an item id and amount from the show
 * parameters, displays the item's big sprite and a multiplied amount text, and adds the amount to
 * the model.
 */
using com.bribevex.Common;
using com.bribevex.Context.UI;
using com.bribevex.SDK;
using com.bribevex.SDK.UI;
using UnityEngine;
using UnityEngine.UI;

namespace com.bribevex.Context.Game.Brick
{
	public class BrickGetSomethingSuccessUIView : BrickBaseUIView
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
			var num = ShowParams.GetParam<float>(1, -1);

			var templateData = ManagerMediator.DataManager.GetTableData<TableTemplateSquareItem>(id);
			// Without a table row for the id, nothing is shown or credited.
			if (templateData == null) return;

			RSpriteLoader.SetSprite(Icon, templateData.BigSpriteId);
			LanguageManager.SetText(Value, ManagerMediator.TextDict.GetString(TextDictType.Multiply, num));
			Model.AddItem(id, num);
		}
	}
}
