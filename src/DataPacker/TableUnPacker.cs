/*
 * Parses a UTF-8 text bundle of tab-separated tables into string-index form. UnpackAll first
 * clears every earlier result and then scans line by line. A '#' line opens a new table, and any
 * other line becomes a row. Each cell is interned through CacheString, so each distinct cell text
 * is stored once in StringCache and rows hold its ushort index.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace DataPacker
{
    /// <summary>
    /// 表格数据包的解包：每张表以“#表名”一行开头，其后每行一条数据，各列以Tab分隔，列的顺序即MapData的解析顺序；
    /// 以“//”开头的行是注释。所有单元格的字符串存入StringCache，表格内容保存其下标。
    /// </summary>
    public class TableUnPacker
    {
        private readonly byte[] _bytes;
        /// <summary>
        /// Reverse lookup from cell text to its position in StringCache. CacheString keeps the two
        /// in step.
        /// </summary>
        private readonly Dictionary<string, ushort> _stringIndexes = new Dictionary<string, ushort>();

        public int TableCount
        {
            get { return TableNames.Count; }
        }

        public List<string> TableNames { get; private set; }

        public List<List<List<ushort>>> TableContents { get; private set; }

        public List<string> StringCache { get; private set; }

        public TableUnPacker(MemoryStream stream) : this(stream.ToArray())
        {
        }

        public TableUnPacker(byte[] bytes)
        {
            _bytes = bytes;
            TableNames = new List<string>();
            TableContents = new List<List<List<ushort>>>();
            StringCache = new List<string>();
        }

        public void UnpackAll()
        {
            TableNames.Clear();
            TableContents.Clear();
            StringCache.Clear();
            _stringIndexes.Clear();

            List<List<ushort>> rows = null;
            // The byte-order mark is stripped so that a '#' on the first line is still recognised
            // as a header.
            var text = Encoding.UTF8.GetString(_bytes).TrimStart('\uFEFF');
            foreach (var rawLine in text.Split('\n'))
            {
                var line = rawLine.TrimEnd('\r');
                if (line.StartsWith("#", StringComparison.Ordinal))
                {
                    rows = new List<List<ushort>>();
                    TableNames.Add(line.Substring(1).Trim());
                    TableContents.Add(rows);
                    continue;
                }

                // Lines before the first header, blank lines and '//' lines produce no row. A
                // header still creates a table even if no rows follow it.
                if (null == rows || line.Trim().Length == 0 || line.StartsWith("//", StringComparison.Ordinal))
                {
                    continue;
                }

                var row = new List<ushort>();
                foreach (var cell in line.Split('\t'))
                {
                    // Cells are trimmed, so " a " and "a" share one index. An empty cell between
                    // two tabs is cached as the empty string.
                    row.Add(CacheString(cell.Trim()));
                }
                rows.Add(row);
            }
        }

        private ushort CacheString(string value)
        {
            ushort index;
            if (!_stringIndexes.TryGetValue(value, out index))
            {
                // Because of checked, the 65537th distinct string (index 65536) throws
                // OverflowException instead of wrapping round to index 0.
                index = checked((ushort)StringCache.Count);
                StringCache.Add(value);
                _stringIndexes.Add(value, index);
            }
            return index;
        }
    }
}
