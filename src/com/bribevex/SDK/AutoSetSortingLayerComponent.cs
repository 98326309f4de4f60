/*
 * Copies the nearest ancestor Canvas's sorting layer onto every Canvas in this subtree, inactive
 * ones included, whenever AutoReset is called.
 */
using UnityEngine;

namespace com.bribevex.SDK
{
    /// <summary>
    /// 自动设置排序层：界面被挂到另一层的画布下之后，让自身及子节点上的画布都用所在父画布的排序层
    /// </summary>
    public class AutoSetSortingLayerComponent : MonoBehaviour
    {
        /// <summary>
        /// 按当前父画布重新设置排序层
        /// </summary>
        public void AutoReset()
        {
            // Searching from the parent keeps this object's own Canvas from being picked, since
            // GetComponentInParent also checks the object itself.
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
