/*
 * Places list elements under fixed map points instead of laying them out in a row. The base
 * content asks GetElementParent for each element's parent, and this class answers from a list of
 * point transforms gathered on the first request. The scroll position is read and set as a
 * two-component normalized vector.
 */
using System.Collections.Generic;
using UnityEngine;

namespace com.bribevex.SDK.UI
{
    /// <summary>
    /// 地图滚动内容：内容节点下原有的子节点是地图上的位置点，
    /// getElementIndexFunc 给出每个数据放在第几个位置点下（没有该位置点时放在内容节点下）；
    /// 滚动条位置为二维（水平，竖直）
    /// </summary>
    public class UIMapScrollViewContent : UIScrollViewContent
    {
        private List<Transform> _mapPoints;

        public void SetScrollbarValue(Vector2 value, float changeTime = 0)
        {
            SetNormalizedPosition(value, changeTime);
        }

        public new Vector2 GetScrollbarValue()
        {
            return NormalizedPosition;
        }

        protected override Transform GetElementParent(int elementIndex)
        {
            // The points are gathered only once. Children that already carry UIContentElement are
            // skipped, so spawned elements are never taken for points.
            if (null == _mapPoints)
            {
                // 第一次生成元素前，内容节点下的子节点都是位置点
                _mapPoints = new List<Transform>();
                foreach (Transform child in transform)
                {
                    if (null == child.GetComponent<UIContentElement>())
                    {
                        _mapPoints.Add(child);
                    }
                }
            }

            // Out-of-range indices and destroyed points fall back to the content node. For
            // example, with 3 points, index 3 or -1 lands under transform.
            if (elementIndex >= 0 && elementIndex < _mapPoints.Count && null != _mapPoints[elementIndex])
            {
                return _mapPoints[elementIndex];
            }

            return transform;
        }
    }
}
