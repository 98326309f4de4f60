/*
 * Helpers around Unity's JsonUtility. ToJson serializes an object, then rewrites every decimal
 * number in the text to limited precision by splitting on ":" and rejoining. ImportFromJsonContent
 * drops comment lines and tabs before parsing into a given type. The file import and export
 * methods read and write through FileUtils and PathUtils.
 */
using System;
using System.Text;
using UnityEngine;

namespace com.bribevex.Common
{
    public static class JsonUtil
    {
        private const string JsonJoinTypeSplitString = "#JSONTYPE#";

        /// <summary>
        /// Any line whose trimmed text starts with "# (a key such as "#note") is treated as a
        /// comment and dropped.
        /// </summary>
        private const string JsonCommentString = "\"#";

        /// <summary>
        /// 将json内容导出到Resource路径对应的文件
        /// </summary>
        /// <param name="jsonContent"></param>
        /// <param name="jsonResourcePath"></param>
        public static void ExportToJsonFromContent(string jsonContent, string jsonResourcePath)
        {
            // A newline is added after every comma, including any commas inside string values,
            // before the file is written.
            FileUtils.WriteAllText(PathUtils.GetAssetPathFromResourcePath(jsonResourcePath), jsonContent.Replace(",", ",\n"));
        }

        /// <summary>
        /// 序列化（包含对float类保留3位小数的转换）
        /// </summary>
        /// <param name="jsonObject"></param>
        /// <param name="isFloatHighPrecision"></param>
        public static string ToJson(this object jsonObject, bool isFloatHighPrecision = false)
        {
            // Splitting {"a":1.23456,"b":2} on ":" gives the parts {"a", 1.23456,"b" and 2}, so
            // each value sits at the start of a part, together with the next key.
            var parts = JsonUtility.ToJson(jsonObject).Split(new[] { ":" }, StringSplitOptions.None);
            for (var i = 0; i < parts.Length; ++i)
            {
                if (!string.IsNullOrEmpty(parts[i]))
                {
                    // Splitting the part 1.23456,"b" on "," and "}" yields the tokens 1.23456 and
                    // "b"; only numeric tokens containing "." are rewritten.
                    var strs = parts[i].Split(new[] { "," ,"}"}, StringSplitOptions.None);
                    foreach (var str in strs)
                    {
                        if (!string.IsNullOrEmpty(str) && StringUtils.IsNumeric(str) && str.Contains("."))
                        {
                            // Replace swaps every occurrence of the token within this part.
                            parts[i] = parts[i].Replace(str, StringUtils.ToLimitedPrecisionDecimalString(str, isFloatHighPrecision));
                        }
                    }
                }
            }

            // The parts are rejoined with the same ":" they were split on, so the structure of the
            // JSON is kept.
            return StringUtils.LinkTextWithSplitString(":", parts);
        }

        /// <summary>
        /// 导入具体json对象（全路径）
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="path"></param>
        public static T ImportFromJsonFullPath<T>(string path) where T : JsonData
        {
            var content = FileUtils.ReadAllText(path);
            // Both a missing file and an empty file give null instead of an exception.
            return string.IsNullOrEmpty(content) ? null : JsonUtility.FromJson<T>(content);
        }

        /// <summary>
        /// 从json内容导入具体json对象
        /// </summary>
        /// <param name="jsonFileContent"></param>
        /// <param name="type"></param>
        public static JsonData ImportFromJsonContent(string jsonFileContent, Type type)
        {
            // RemoveEmptyEntries drops blank lines before the comment filter runs.
            var lines = jsonFileContent.Split(StringUtils.LineEndings, StringSplitOptions.RemoveEmptyEntries);
            var builder = new StringBuilder();
            foreach (var line in lines)
            {
                if (string.IsNullOrEmpty(line) || line.TrimStart().StartsWith(JsonCommentString))
                {
                    continue;
                }
                // The lines are concatenated with no separator, and tabs are stripped.
                builder.Append(line.Replace("\t", string.Empty));
            }
            // The "as" cast gives null when the parsed type does not derive from JsonData.
            return JsonUtility.FromJson(builder.ToString(), type) as JsonData;
        }
    }
}
