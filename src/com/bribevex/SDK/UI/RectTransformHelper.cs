/*
 * Extension helpers that act on a whole UI subtree, including inactive children: greying images
 * and texts, lowering alpha, and stacking children top-down with optional parent resizing.
 */
using com.bribevex.Common;
using UnityEngine;
using UnityEngine.UI;

namespace com.bribevex.SDK.UI
{
    /// <summary>
    /// RectTransform 工具：整个节点（含子节点）置灰、半透明，子节点竖直依次排列
    /// </summary>
    public static class RectTransformHelper
    {
        private static Material s_greyMaterial;

        private static Material GreyMaterial
        {
            get
            {
                // Loaded lazily and cached; if loading fails, the null result is retried on the
                // next access.
                if (null == s_greyMaterial)
                {
                    s_greyMaterial = Resources.Load<Material>(AbstractResourceLoader.GetResourcePath(PathUtils.UIGreyMaterialResourcePath));
                }

                return s_greyMaterial;
            }
        }

        /// <summary>
        /// 置灰（或恢复）节点下所有图片和文字：图片换成置灰材质，文字按 LinkImageText 的置灰生成
        /// </summary>
        public static void MakeGrey(this RectTransform rectTransform, bool isGrey)
        {
            if (null == rectTransform)
            {
                return;
            }

            // Passing null restores each Image's default material when ungreying.
            Material material = isGrey ? GreyMaterial : null;
            foreach (Image image in rectTransform.GetComponentsInChildren<Image>(true))
            {
                image.material = material;
            }

            foreach (Text text in rectTransform.GetComponentsInChildren<Text>(true))
            {
                text.MakeGrey(isGrey);
            }
        }

        /// <summary>
        /// 节点下所有图片和文字变为半透明（不透明度 1 - alpha）；isAlpha 为 false 时不变
        /// </summary>
        public static void MakeAlpha(this RectTransform rectTransform, bool isAlpha = true, float alpha = 0.7f)
        {
            if (null == rectTransform || !isAlpha)
            {
                return;
            }

            foreach (Graphic graphic in rectTransform.GetComponentsInChildren<Graphic>(true))
            {
                Color color = graphic.color;
                // The alpha is overwritten, not multiplied: with the default 0.7 every graphic
                // ends at 0.3 opacity whatever it had before, and nothing here restores the old
                // value.
                graphic.color = new Color(color.r, color.g, color.b, 1.0f - alpha);
            }
        }

        /// <summary>
        /// 子节点从上往下依次排列：顶部留 paddingTop，之间隔 spacing，底部留 paddingBottom；
        /// isOnlyActive 为 true 时跳过隐藏的子节点；isResizeParent 为 true 时父节点高度设为排列后的总高（不小于 minHeight）
        /// </summary>
        public static void SortChildrenPositionVertically(RectTransform parent, bool isOnlyActive, float paddingTop,
            float paddingBottom, float spacing, float minHeight, bool isResizeParent)
        {
            if (null == parent)
            {
                return;
            }

            // parent.rect and child.localPosition are both measured from the parent's pivot, so
            // they can be combined directly.
            float parentTop = parent.rect.yMax;
            float offset = paddingTop;
            int count = 0;
            for (int i = 0; i < parent.childCount; ++i)
            {
                RectTransform child = parent.GetChild(i) as RectTransform;
                if (null == child || (isOnlyActive && !child.gameObject.activeSelf))
                {
                    continue;
                }

                // Spacing goes only between placed children, so skipped inactive or
                // non-RectTransform children leave no gap.
                if (count > 0)
                {
                    offset += spacing;
                }

                float height = child.rect.height;
                // 子节点的顶边放在父节点顶部往下 offset 处
                float y = parentTop - offset - (1f - child.pivot.y) * height;
                Vector3 localPosition = child.localPosition;
                child.localPosition = new Vector3(localPosition.x, y, localPosition.z);
                offset += height;
                ++count;
            }

            if (isResizeParent)
            {
                // With no placed children the offset is just paddingTop, so the height becomes
                // max(minHeight, paddingTop + paddingBottom).
                parent.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, Mathf.Max(minHeight, offset + paddingBottom));
            }
        }
    }
}
