/*
 * Turns dotted version strings into integers that compare in the same order as the versions.
 * ParsePart reduces each of the first three segments to 0..999, and the loop packs them as
 * base-1000 digits. An empty argument falls back to the installed app's version, and an empty app
 * version yields 0.
 */
using UnityEngine;

namespace com.bribevex.Common
{
    /// <summary>
    /// 版本号：应用的版本字符串（如 "1.2.3"）和可比较大小的版本数字
    /// </summary>
    public static class Version
    {
        /// <summary>
        /// 版本号每一段占的进位（每段取值 0 ~ 999）
        /// </summary>
        private const int PartRadix = 1000;

        /// <summary>
        /// 参与计算的段数：主版本.次版本.修订号
        /// </summary>
        private const int PartCount = 3;

        /// <summary>
        /// 安装包的版本名（Android 的 versionName）
        /// </summary>
        public static string GetAndroidAppVersion()
        {
            return Application.version;
        }

        /// <summary>
        /// 本地安装包的版本数字
        /// </summary>
        public static int GetVersionNum()
        {
            return GetVersionNum(GetAndroidAppVersion());
        }

        /// <summary>
        /// 版本字符串转成可比较大小的数字："1.2.3" → 1002003；段数不足补 0，多出的段忽略；
        /// 为空时取本地安装包的版本
        /// </summary>
        public static int GetVersionNum(string version)
        {
            if (string.IsNullOrEmpty(version))
            {
                version = GetAndroidAppVersion();
                if (string.IsNullOrEmpty(version))
                {
                    return 0;
                }
            }

            // The whole string and each segment are trimmed, so " 2 . 10 " reads as 2 and 10. The
            // packing then runs 2, then 2*1000+10 = 2010, then 2010*1000+0 = 2010000, because the
            // missing third segment counts as 0.
            string[] parts = version.Trim().Split('.');
            int ret = 0;
            for (int i = 0; i < PartCount; ++i)
            {
                int part = 0;
                if (i < parts.Length)
                {
                    part = ParsePart(parts[i].Trim());
                }

                ret = ret * PartRadix + part;
            }

            return ret;
        }

        /// <summary>
        /// 取一段开头的数字部分（"3-beta" → 3），超出范围的按最大值算
        /// </summary>
        private static int ParsePart(string part)
        {
            int value = 0;
            // Parsing stops at the first non-digit, so an empty segment or one like "v1" gives 0,
            // while "1234" reaches 1234 on its fourth digit and returns 999.
            for (int i = 0; i < part.Length; ++i)
            {
                char c = part[i];
                if (c < '0' || c > '9')
                {
                    break;
                }

                value = value * 10 + (c - '0');
                // Capping each segment at 999 keeps the packed result at most 999999999, inside
                // int range.
                if (value >= PartRadix)
                {
                    return PartRadix - 1;
                }
            }

            return value;
        }
    }
}
