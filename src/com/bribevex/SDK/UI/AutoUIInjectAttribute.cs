/*
 * Describes, per field, which child nodes the factory should read. GetPaths turns the chosen
 * constructor's arguments into the list of relative paths that the factory resolves.
 */
using System;

namespace com.bribevex.SDK.UI
{
    /// <summary>
    /// 自动注入 UI 字段：按相对路径在节点下查找对象并赋给字段。
    /// ()：路径为字段名；("A/B/C")：该路径；(new[]{…})：多个路径，单个字段取第一个找到的，数组字段每个路径一个元素；
    /// (true)：节点自身；("X/Cash?", 起始序号, 个数)：数组，? 依次替换为序号，找不到的子节点跳过
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false, Inherited = true)]
    public class AutoUIInjectAttribute : Attribute
    {
        /// <summary>
        /// 数组路径中被序号替换的占位符
        /// </summary>
        public const string IndexPlaceholder = "?";

        /// <summary>
        /// 路径，为空时使用字段名
        /// </summary>
        public string[] Paths { get; private set; }

        /// <summary>
        /// 是否注入节点自身
        /// </summary>
        public bool IsSelf { get; private set; }

        /// <summary>
        /// 数组路径的格式，? 为序号
        /// </summary>
        public string PathFormat { get; private set; }

        public int StartIndex { get; private set; }

        public int Count { get; private set; }

        public AutoUIInjectAttribute()
        {
        }

        public AutoUIInjectAttribute(string path)
        {
            Paths = new[] { path };
        }

        public AutoUIInjectAttribute(string[] paths)
        {
            Paths = paths;
        }

        public AutoUIInjectAttribute(bool isSelf)
        {
            IsSelf = isSelf;
        }

        public AutoUIInjectAttribute(string pathFormat, int startIndex, int count)
        {
            PathFormat = pathFormat;
            StartIndex = startIndex;
            Count = count;
        }

        /// <summary>
        /// 字段要注入的路径；空字符串表示节点自身
        /// </summary>
        public string[] GetPaths(string fieldName)
        {
            // Precedence is self, then indexed format, then explicit paths, then the field name.
            // The factory resolves an empty string to the root node itself.
            if (IsSelf)
            {
                return new[] { string.Empty };
            }

            if (null != PathFormat)
            {
                // Every "?" in the format is replaced; for ("Item?", 1, 3) this yields Item1,
                // Item2, Item3, and a zero or negative count yields an empty array.
                var paths = new string[Math.Max(0, Count)];
                for (int i = 0; i < paths.Length; i++)
                {
                    paths[i] = PathFormat.Replace(IndexPlaceholder, (StartIndex + i).ToString());
                }
                return paths;
            }

            // Covers both the parameterless constructor and an explicit empty array; the bool
            // constructor called with false also ends here.
            if (null == Paths || 0 == Paths.Length)
            {
                return new[] { fieldName };
            }

            return Paths;
        }
    }
}
