/*
 * Copies the sorting layer of the nearest Canvas above this node's parent onto every Canvas on
 * this node and its children, inactive ones included; sorting order is left as it is.
 */
using UnityEngine;

namespace com.bribevex.SDK
{
    /// <summary>
    /// 界面里的特效节点：让特效上的画布跟随所在界面画布的排序层，使特效显示在界面之上
    /// </summary>
    public class SetOrderInLayerComponent : MonoBehaviour
    {
        /// <summary>
        /// 按所在界面的画布设置排序
        /// </summary>
        public void AutoSet()
        {
            // The search starts at the parent so that this node's own Canvas is not picked as the
            // source.
            Canvas parentCanvas = null == transform.parent ? null : transform.parent.GetComponentInParent<Canvas>();
            if (null == parentCanvas)
            {
                return;
            }

            foreach (Canvas canvas in GetComponentsInChildren<Canvas>(true))
            {
                canvas.sortingLayerName = parentCanvas.sortingLayerName;
            }
        }
    }
}
