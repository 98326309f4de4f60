/*
 * Sets the sprite of a UI Image from a sprite table entry or from a resource path, loading it
 * through a path-shared loader that looks the sprite up in its atlas by name. Each Image keeps one
 * loader in s_ImageLoaders and its latest request number in s_ImageRequestIds. A new request
 * replaces both and releases the old loader, and a load result is applied only if its number is
 * still the latest. ReleaseAllSprites drops the records and loaders of the Images under a
 * transform and of Images already destroyed.
 */
using System.Collections.Generic;
using com.bribevex.Common;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace com.bribevex.SDK
{
    /// <summary>
    /// 图片加载：按 sprite 表（图集路径 + 图片名）或按资源路径给 Image 设置图片，
    /// 记下每个 Image 当前持有的图片加载器，换图或界面销毁时放下
    /// </summary>
    public static class RSpriteLoader
    {
        /// <summary>
        /// 单张图片的加载器，路径为“图集路径/图片名”：先在图集里按名字找，找不到再按路径加载单张图片
        /// </summary>
        private sealed class SpriteAssetLoader : RSimpleResourceLoader<SpriteAssetLoader, Sprite>
        {
            protected override Object LoadAsset(string resourcePath)
            {
                // Example: "UI/Atlas/icon" splits into atlas "UI/Atlas" and sprite "icon". A path
                // with no slash, or with only a leading one, skips the atlas search.
                int slashIndex = resourcePath.LastIndexOf('/');
                if (slashIndex > 0)
                {
                    string atlasPath = resourcePath.Substring(0, slashIndex);
                    string spriteName = resourcePath.Substring(slashIndex + 1);
                    foreach (Sprite sprite in Resources.LoadAll<Sprite>(atlasPath))
                    {
                        if (null != sprite && sprite.name == spriteName)
                        {
                            return sprite;
                        }
                    }
                }

                // Falls back to loading the whole path as a single Sprite, for instance when no
                // sprite in the atlas has that name.
                return base.LoadAsset(resourcePath);
            }
        }

        /// <summary>
        /// The loader each Image currently holds; it is replaced and released on the next request
        /// for that Image or by ReleaseAllSprites.
        /// </summary>
        private static readonly Dictionary<Image, SpriteAssetLoader> s_ImageLoaders = new Dictionary<Image, SpriteAssetLoader>();

        /// <summary>
        /// 每个 Image 最近一次设置图片的请求号，异步加载回来时只认最近一次
        /// </summary>
        private static readonly Dictionary<Image, int> s_ImageRequestIds = new Dictionary<Image, int>();

        /// <summary>
        /// Incremented before use, so the first request gets 1.
        /// </summary>
        private static int s_NextRequestId;

        /// <summary>
        /// 按 sprite 表设置图片
        /// </summary>
        public static void SetSprite(this Image image, SpriteId spriteId, bool isAsync = false)
        {
            if (null == image)
            {
                return;
            }

            // A sprite id with no table row is ignored silently and the Image keeps its current
            // sprite.
            var tableTemplateSprite = ManagerMediator.DataManager.GetTableData<TableTemplateSprite>((int)spriteId);
            if (null == tableTemplateSprite)
            {
                return;
            }

            string atlasPath = AbstractResourceLoader.GetResourcePath(tableTemplateSprite.AtlasResourcePath);
            SetSpriteByPath(image, PathUtils.CombinePath(atlasPath, tableTemplateSprite.SpriteName), isAsync);
        }

        /// <summary>
        /// 按图片名（sprite 表里有的）或资源路径设置图片
        /// </summary>
        public static void SetSprite(this Image image, string spriteName, bool isAsync = false)
        {
            if (null == image)
            {
                return;
            }

            if (string.IsNullOrEmpty(spriteName))
            {
                LogManager.LogError("图片名为空:", image.name);
                return;
            }

            int spriteId;
            // Names listed in the sprite table go through the table; anything else is treated as a
            // resource path.
            if (TableTemplateSprite.SpriteNameIds.TryGetValue(spriteName, out spriteId))
            {
                SetSprite(image, (SpriteId)spriteId, isAsync);
                return;
            }

            SetSpriteByPath(image, spriteName, isAsync);
        }

        private static void SetSpriteByPath(Image image, string spritePath, bool isAsync)
        {
            // The number is stored before Load because a synchronous load runs the callback inside
            // Load, and that callback must find its own number as the latest.
            int requestId = ++s_NextRequestId;
            s_ImageRequestIds[image] = requestId;

            SpriteAssetLoader loader = SpriteAssetLoader.Load(spritePath, (isOk, sprite) =>
            {
                // Unity's null check is also true for an Image destroyed while the load was
                // pending.
                if (null == image)
                {
                    return;
                }

                int currentRequestId;
                // Example: an Image is set asynchronously as request 5 and then again as request
                // 6. When request 5 finishes, 5 ≠ 6, so its sprite is dropped. A missing entry,
                // left by ReleaseImage, also drops the result.
                if (!s_ImageRequestIds.TryGetValue(image, out currentRequestId) || currentRequestId != requestId)
                {
                    return;
                }

                // A failed load leaves the Image showing its previous sprite.
                if (!isOk)
                {
                    return;
                }

                image.sprite = sprite;
            }, isAsync);

            // The new loader is obtained and stored before the previous one is released.
            SpriteAssetLoader lastLoader;
            s_ImageLoaders.TryGetValue(image, out lastLoader);
            s_ImageLoaders[image] = loader;
            if (null != lastLoader)
            {
                lastLoader.Release();
            }
        }

        /// <summary>
        /// 放下 transform 下所有 Image 持有的图片加载器
        /// </summary>
        public static void ReleaseAllSprites(Transform transform)
        {
            if (null == transform)
            {
                return;
            }

            foreach (Image image in transform.GetComponentsInChildren<Image>(true))
            {
                ReleaseImage(image);
            }

            // 顺带清掉已销毁的 Image 的记录
            var destroyedImages = new List<Image>();
            // Destroyed Images still sit in the dictionary as keys but compare equal to null
            // through Unity's operator. They are gathered into a list first because removing
            // entries while enumerating Keys would throw.
            foreach (Image image in s_ImageLoaders.Keys)
            {
                if (null == image)
                {
                    destroyedImages.Add(image);
                }
            }

            foreach (Image image in destroyedImages)
            {
                ReleaseImage(image);
            }
        }

        private static void ReleaseImage(Image image)
        {
            // Removing the request number makes any pending callback for this Image find no entry
            // and skip setting the sprite.
            s_ImageRequestIds.Remove(image);
            SpriteAssetLoader loader;
            if (s_ImageLoaders.TryGetValue(image, out loader))
            {
                s_ImageLoaders.Remove(image);
                loader.Release();
            }
        }
    }
}
