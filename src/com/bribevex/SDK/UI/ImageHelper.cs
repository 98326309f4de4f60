/*
 * Captures the current screen into a texture, shrinks it by the configured down-sample factor and
 * shows it as the Image's sprite, optionally sized to match a full-screen rect. The capture runs
 * only when a client config exists and has ShowScreenBlur set; otherwise the image is left
 * unchanged.
 */
using com.bribevex.Common;
using UnityEngine;
using UnityEngine.UI;

namespace com.bribevex.SDK.UI
{
    /// <summary>
    /// Image 工具：把当前屏幕截图（按客户端配置下采样、模糊）设为弹框的背景
    /// </summary>
    public static class ImageHelper
    {
        /// <summary>
        /// 客户端配置开启背景模糊（ShowScreenBlur）时，截取屏幕设为 image 的图片，并铺满 fullScreenRect；
        /// 未开启时 image 保持原样
        /// </summary>
        public static void SetBlurScreenShot(Image image, RectTransform fullScreenRect)
        {
            // A null image returns at once, before any texture is allocated.
            if (null == image)
            {
                return;
            }

            ClientConfig clientConfig = ManagerMediator.ConfigManager?.ClientConfig;
            if (null == clientConfig || !clientConfig.ShowScreenBlur)
            {
                return;
            }

            // The factor is floored at 1 and each side at 1 pixel: a 1920x1080 screen with factor
            // 4 gives 480x270, and a factor of 0 keeps the full size.
            int downSample = Mathf.Max(1, clientConfig.ScreenBlurDownSampleNum);
            int width = Mathf.Max(1, Screen.width / downSample);
            int height = Mathf.Max(1, Screen.height / downSample);
            var fullTexture = new Texture2D(Screen.width, Screen.height, TextureFormat.ARGB32, false);
            fullTexture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
            fullTexture.Apply();
            // Blit scales the full capture into the smaller temporary target. That target is made
            // active only while it is read back, after which the previous target is restored and
            // the temporary one returned.
            RenderTexture downRt = RenderTexture.GetTemporary(width, height);
            Graphics.Blit(fullTexture, downRt);
            RenderTexture prevActive = RenderTexture.active;
            RenderTexture.active = downRt;
            var texture = new Texture2D(width, height, TextureFormat.ARGB32, false);
            texture.ReadPixels(new Rect(0, 0, width, height), 0, 0);
            texture.Apply();
            RenderTexture.active = prevActive;
            RenderTexture.ReleaseTemporary(downRt);
            UnityEngine.Object.Destroy(fullTexture);

            image.sprite = Sprite.Create(texture, new Rect(0, 0, width, height), new Vector2(0.5f, 0.5f));
            image.color = Color.white;

            if (null != fullScreenRect)
            {
                Vector2 size = fullScreenRect.rect.size;
                RectTransform imageRect = image.rectTransform;
                imageRect.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, size.x);
                imageRect.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, size.y);
            }
        }
    }
}
