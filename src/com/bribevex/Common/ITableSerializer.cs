/*
 * Declares a reader for table rows, one column at a time. Each Parse overload fills its ref
 * argument from the row given by lineIndex and returns the reader, so one row's fields can be read
 * in a single chained expression. SkipField passes over a column, and CheckRow is asked about a
 * whole row.
 */
using UnityEngine;

namespace com.bribevex.Common
{
    /// <summary>
    /// 表格读取器：按行逐列读出各种类型的字段
    /// </summary>
    public interface ITableSerializer
    {
        ITableSerializer Parse(int lineIndex, ref int value);

        ITableSerializer Parse(int lineIndex, ref uint value);

        ITableSerializer Parse(int lineIndex, ref bool value);

        ITableSerializer Parse(int lineIndex, ref long value);

        ITableSerializer Parse(int lineIndex, ref ulong value);

        ITableSerializer Parse(int lineIndex, ref float value);

        ITableSerializer Parse(int lineIndex, ref string value);

        ITableSerializer Parse(int lineIndex, ref string[] value);

        ITableSerializer Parse(int lineIndex, ref int[] value);

        ITableSerializer Parse(int lineIndex, ref float[] value);

        ITableSerializer Parse(int lineIndex, ref Vector2 value);

        ITableSerializer Parse(int lineIndex, ref Vector3 value);

        ITableSerializer Parse(int lineIndex, ref Vector4 value);

        ITableSerializer Parse(int lineIndex, ref Color value);

        /// <summary>
        /// The generic overloads take one extra value of T, named defualtEnumValue, next to the ref
        /// target. They cover field types that have no fixed overload above.
        /// </summary>
        ITableSerializer Parse<T>(int lineIndex, ref T value, T defualtEnumValue);

        ITableSerializer Parse<T>(int lineIndex, ref T[] value, T defualtEnumValue);

        void SkipField(int lineIndex);

        bool CheckRow(int lineIndex);
    }
}
