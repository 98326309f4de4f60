/*
 * Splits a UTF-8 config bundle into named JSON blocks and hands them out one at a time. UnpackHead
 * must run first. It decodes the whole stream, cuts it at each '#' header line, stores (name,
 * JSON) pairs in _configs and resets the read cursor. UnPackSingleConfig then walks that list in
 * order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace DataPacker
{
    /// <summary>
    /// 配置数据包的解包：每个配置以“#配置名”一行开头，其后直到下一个“#”行为该配置的Json
    /// </summary>
    public class ConfigUnPacker
    {
        private readonly MemoryStream _stream;
        private readonly List<KeyValuePair<string, string>> _configs = new List<KeyValuePair<string, string>>();
        /// <summary>
        /// Read cursor into _configs. UnpackHead sets it to 0, and each successful
        /// UnPackSingleConfig call advances it by one.
        /// </summary>
        private int _index;

        public ConfigUnPacker(MemoryStream stream)
        {
            _stream = stream;
        }

        public void UnpackHead()
        {
            _configs.Clear();
            _index = 0;

            string name = null;
            var json = new StringBuilder();
            // ToArray copies the whole buffer whatever the stream's Position is. A leading
            // byte-order mark is dropped so that the first header line still starts with '#'.
            var text = Encoding.UTF8.GetString(_stream.ToArray()).TrimStart('\uFEFF');
            foreach (var rawLine in text.Split('\n'))
            {
                // Splitting on '\n' leaves a trailing '\r' on CRLF text, so it is trimmed before
                // the header test and before the line goes into the JSON.
                var line = rawLine.TrimEnd('\r');
                if (line.StartsWith("#", StringComparison.Ordinal))
                {
                    // Flushes the previous block before the next one starts. Text before the first
                    // header has no name, so Add discards it.
                    Add(name, json);
                    name = line.Substring(1).Trim();
                    json.Length = 0;
                    continue;
                }
                json.AppendLine(line);
            }
            Add(name, json);
        }

        /// <summary>
        /// A null or empty name is skipped, so a bare '#' line also drops the JSON under it.
        /// Duplicate names are kept as separate entries.
        /// </summary>
        private void Add(string name, StringBuilder json)
        {
            if (!string.IsNullOrEmpty(name))
            {
                _configs.Add(new KeyValuePair<string, string>(name, json.ToString().Trim()));
            }
        }

        /// <summary>
        /// After two stored configs, the third call returns false with both outputs null.
        /// </summary>
        public bool UnPackSingleConfig(out string configName, out string json)
        {
            if (_index >= _configs.Count)
            {
                configName = null;
                json = null;
                return false;
            }

            configName = _configs[_index].Key;
            json = _configs[_index].Value;
            _index++;
            return true;
        }
    }
}
