/*
 * Command that opens a dynamic UI effect under an injected parent and puts the injected text in
 * it.
 */
using com.bribevex.Common;
using com.bribevex.Context.UI;
using com.bribevex.SDK;
using com.bribevex.SDK.UI;
using UnityEngine;
using UnityEngine.UI;

namespace com.bribevex.Context.Game.UI
{
    public class QiPaoCommand : UIBaseCommand
    {
        [Inject]
        public string Content { get; set; }
        [Inject]
        public Transform Parent { get; set; }

        public override void Execute()
        {
            // The play callback writes Content into the first Text found under the effect. If the
            // game object or the Text is missing, it returns without changing anything.
            ManagerMediator.UIDynamicEffectManager.Open(UIDynamicEffectName.QiPao, Parent).Play((GameObject viewGameObject) =>
            {
                if (null == viewGameObject)
                {
                    return;
                }
                var text = viewGameObject.GetComponentInChildren<Text>();
                if (null == text)
                {
                    return;
                }
                text.text = Content;
            });
        }
    }
}
