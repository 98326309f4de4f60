/*
 * Extension that assigns a VIP sprite to a UI Image by formatting the level into a sprite name.
 */
using com.bribevex.SDK;
using UnityEngine.UI;

namespace com.bribevex.Common
{
    /// <summary>
    /// 图片工具类
    /// </summary>
    public static class ImageUtils
    {
        public const string VipImage = "N_Image_VIP{0}";
        public const string VipNumberImage = "N_Number_VIP_{0}";

        /// <summary>
        /// 给员工图设置vip标签
        /// </summary>
        /// <param name="image"></param>
        /// <param name="vipLevel"></param>
        /// <param name="isVipImage"></param>
        public static void SetVipImage(this Image image, int vipLevel, bool isVipImage  = true)
        {
            // For example, level 3 gives "N_Image_VIP3", or "N_Number_VIP_3" when isVipImage is
            // false. The name goes through ToEnum with TypeUtils.GetEnumInvalid<SpriteId>() as its
            // argument.
            RSpriteLoader.SetSprite(image, string.Format(isVipImage? VipImage: VipNumberImage, vipLevel).ToEnum(TypeUtils.GetEnumInvalid<SpriteId>()));
        }
    }
}
