/*
 * Sets the scene canvas active or inactive according to ShowOrHide. The background sprite is set
 * only when showing, so hiding leaves the previous sprite in place for the next show.
 */
using com.bribevex.Common;
using com.bribevex.SDK;
using JetBrains.Annotations;
using UnityEngine;

namespace com.bribevex.Context.UI
{
    public class ShowOrHideSceneBackgroundCommand : UIBaseCommand
    {
        [CanBeNull]
        [Inject]
        public bool ShowOrHide { get; set; }

        [CanBeNull]
        [Inject]
        public SpriteId SceneBackSpriteId { get; set; }

        public override void Execute()
        {
            this.UIModel.SceneCanvas.gameObject.SetActiveSilent(ShowOrHide);

            if (false == ShowOrHide) return;

            this.UIModel.SceneBackgroundElementView.SetBackground(SceneBackSpriteId);
        }
    }
}
