/*
 * Shows or hides all UI at once: it sets every canvas in the model's Canvases map active or
 * inactive according to IsShow, using SetActiveSilent. Null entries in the map are skipped.
 */
using UnityEngine;
using com.bribevex.SDK;

namespace com.bribevex.Context.UI
{
    /// <summary>
    /// 显示/隐藏所有UI
    /// </summary>
    public class ShowHideAllUICommand : UIBaseCommand
    {
        [Inject]
        public bool IsShow { get; set; }
        [Inject]
        public UIModel Model { get; set; }

        public override void Execute()
        {
            foreach (var canvas in Model.Canvases.Values)
            {
                if (null == canvas) continue;
                canvas.gameObject.SetActiveSilent(IsShow);
            }
        }
    }
}
