/*
 * Plays the DoubleClick dynamic effect. In the callback that Play receives, it sets the text of
 * the first BmpFontText found under the effect's object to the Multiply text formatted with Nums.
 * A null object or a missing component ends the callback silently.
 */
using com.bribevex.Common;
using com.bribevex.SDK.UI;
using strange.extensions.command.impl;

namespace com.bribevex.Context.UI
{
    public class ShowDoubleClickCommand : UIBaseCommand
    {
        [Inject]
        public int Nums { get; set; }

        public override void Execute()
        {
            ManagerMediator.UIDynamicEffectManager.Open(UIDynamicEffectName.DoubleClick).Play(viewGameObject =>
            {
                if (null == viewGameObject)
                {
                    return;
                }

                var bmpFontText = viewGameObject.GetComponentInChildren<BmpFontText>();
                if (null == bmpFontText)
                {
                    return;
                }
                bmpFontText.bmpText = ManagerMediator.TextDict.GetString(TextDictType.Multiply, Nums); 
            });
        }
    }
}
