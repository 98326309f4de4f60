/*
 * Reads one data table whose rows are lists of ushort indexes into a shared string list, turning
 * each cell into a typed field. A cursor per row in _currentColumns tracks the next column:
 * CheckRow resets it and checks the row's width against row 0. Each Parse or SkipField call then
 * consumes exactly one cell and advances the cursor, so calls must follow the table's column
 * order. Empty or out-of-range cells yield a default per type, and conversion exceptions are
 * logged while the cursor still advances through finally. Column 0 of each row is read as the
 * row's integer id for log messages.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace com.bribevex.Common
{
	public class TableSerializer : ITableSerializer
	{
		/// <summary>
		/// Used only to name the table in log messages.
		/// </summary>
		private string 							_fileName;

		/// <summary>
		/// Rows of indexes into _stringCashe; the width of row 0 sets the expected column count for
		/// every row.
		/// </summary>
		private readonly List<List<ushort>> 	_fieldStrings;
		/// <summary>
		/// Shared string table; equal cell texts can share one index.
		/// </summary>
		private readonly List<string> 			_stringCashe;
		/// <summary>
		/// One column cursor per row, sized to the row count at construction.
		/// </summary>
		private int[] 							_currentColumns;
		
		public int RowCount
		{
			get
			{
				if (null == _fieldStrings)
				{
					return 0;
				}

				return _fieldStrings.Count;
			}
		}

		private int ColumnCount
		{
			get
			{
				// A null or empty table gives 0 columns, which makes every cell lookup fail the
				// range check.
				if (null == _fieldStrings || _fieldStrings.Count <= 0 || null == _fieldStrings[0])
				{
					return 0;
				}

				return _fieldStrings[0].Count;
			}
		}

		public TableSerializer(string fileName
		, List<List<ushort>> 	tableContent
		, List<string> 			stringCashe)
		{
			_fileName			= fileName;

			_fieldStrings		= tableContent;
			// Must follow the assignment of _fieldStrings, since RowCount reads it; a null table
			// gives a zero-length cursor array.
			_currentColumns		= new int[RowCount];

			_stringCashe		= stringCashe;
		}

		public ITableSerializer Parse(int lineIndex, ref int value)
		{
			// Each Parse overload delegates to the matching Set and returns this, so a row can be
			// read as a chain such as Parse(i, ref id).Parse(i, ref name).
			Set(lineIndex, ref value);

			return this;
		}

		public ITableSerializer Parse(int lineIndex, ref uint value)
		{
			Set(lineIndex, ref value);

			return this;
		}

		public ITableSerializer Parse(int lineIndex, ref bool value)
		{
			Set(lineIndex, ref value);

			return this;
		}
		
		public ITableSerializer Parse(int lineIndex, ref long value)
		{
			Set(lineIndex, ref value);

			return this;
		}

		public ITableSerializer Parse(int lineIndex, ref ulong value)
		{
			Set(lineIndex, ref value);

			return this;
		}

		public ITableSerializer Parse(int lineIndex, ref float value)
		{
			Set(lineIndex, ref value);

			return this;
		}

		public ITableSerializer Parse(int lineIndex, ref string value)
		{
			Set(lineIndex, ref value);

			return this;
		}

		public ITableSerializer Parse(int lineIndex, ref string[] value)
		{
			Set(lineIndex, ref value);

			return this;
		}

		public ITableSerializer Parse(int lineIndex, ref int[] value)
		{
			Set(lineIndex, ref value);

			return this;
		}

		public ITableSerializer Parse(int lineIndex, ref float[] value)
		{
			Set(lineIndex, ref value);

			return this;
		}

		public ITableSerializer Parse(int lineIndex, ref Vector2 value)
		{
			Set(lineIndex, ref value);

			return this;
		}

		public ITableSerializer Parse(int lineIndex, ref Vector3 value)
		{
			Set(lineIndex, ref value);

			return this;
		}

		public ITableSerializer Parse(int lineIndex, ref Vector4 value)
		{
			Set(lineIndex, ref value);

			return this;
		}

		public ITableSerializer Parse(int lineIndex, ref Color value)
		{
			Set(lineIndex, ref value);

			return this;
		}

		public ITableSerializer Parse<T>(int lineIndex, ref T value, T defualtEnumValue)
		{
			// Meant for enum fields; a non-enum T just receives defualtEnumValue and still
			// consumes the cell.
			Set(lineIndex, ref value, defualtEnumValue);

			return this;
		}

		public ITableSerializer Parse<T>(int lineIndex, ref T[] value, T defualtEnumValue)
		{
			Set(lineIndex, ref value, defualtEnumValue);

			return this;
		}

		public void SkipField(int lineIndex)
		{
			// Advances past a cell without reading it, keeping later fields aligned with their
			// columns.
			EndParseColumn(lineIndex);
		}

		public bool CheckRow(int lineIndex)
		{
			// Resets the row's cursor to column 0; call it before the Parse calls for that row.
			_currentColumns[lineIndex] = 0;

			if (lineIndex < 0 || lineIndex >= _fieldStrings.Count)
			{
				LogManager.LogError("table[", _fileName, "] _fieldStrings[", lineIndex, "][", _currentColumns[lineIndex], "], max row count[", _fieldStrings.Count, "]");
				return false;
			}

			if (_fieldStrings[lineIndex].Count != ColumnCount)
			{
				LogManager.LogError("table[", _fileName, "] row[", lineIndex, "], column count[", _fieldStrings[lineIndex].Count, "], max column count[", ColumnCount, "]");
				// A row of the wrong width has its cursor moved one column, and the caller gets
				// false.
				EndParseColumn(lineIndex);
				return false;
			}

			return true;
		}

		private bool PreSetCheckEmpty(int lineIndex, ref string subString)
		{
			// A column beyond the row's width or the table's width is logged, and the caller falls
			// back to its default.
			if (_currentColumns[lineIndex] < 0 || _currentColumns[lineIndex] >= ColumnCount || _currentColumns[lineIndex] >= _fieldStrings[lineIndex].Count)
			{
				LogManager.LogError("table[", _fileName, "] id[", GetRowId(lineIndex), "] line[", lineIndex, "], column[", _currentColumns[lineIndex], "], max column count[", ColumnCount, "]");
				return false;
			}

			// Two lookups: for a row [4, 0, 7], column 2 yields _stringCashe[7].
			subString = _stringCashe[_fieldStrings[lineIndex][_currentColumns[lineIndex]]];
			if (string.IsNullOrEmpty(subString))
			{
				// An empty cell is not logged here; each Set picks its own default.
				return false;
			}

			return true;
		}

		private void Set(int lineIndex, ref int value)
		{
			try
			{
				string subString = string.Empty;
				if (!PreSetCheckEmpty(lineIndex, ref subString))
				{
					// An empty int cell becomes -1.
					value = -1;
					return;
				}

				value = StringUtils.ToInt(subString);
			}
			catch (Exception e)
			{
				// When conversion throws, the caller's value keeps what it held before, and
				// finally still advances the cursor.
				LogManager.LogException("table[", _fileName, "] id[", GetRowId(lineIndex), "] has invalid value in _fieldStrings[", lineIndex, "][", _currentColumns[lineIndex], "] because of ", e);
			}
			finally
			{
				EndParseColumn(lineIndex);
			}
		}

		private void Set(int lineIndex, ref uint value)
		{
			try
			{
				string subString = string.Empty;
				if (!PreSetCheckEmpty(lineIndex, ref subString))
				{
					// An empty uint cell becomes uint.MaxValue.
					value = uint.MaxValue;
					return;
				}

				value = StringUtils.ToUInt(subString);
			}
			catch (Exception e)
			{
				LogManager.LogException("table[", _fileName, "] id[", GetRowId(lineIndex), "] has invalid value in _fieldStrings[", lineIndex, "][", _currentColumns[lineIndex], "] because of ", e);
			}
			finally
			{
				EndParseColumn(lineIndex);
			}
		}

		private void Set(int lineIndex, ref bool value)
		{
			try
			{
				string subString = string.Empty;
				if (!PreSetCheckEmpty(lineIndex, ref subString))
				{
					// Unlike the other types, an empty bool cell is logged as an error before
					// defaulting to false.
					LogManager.LogError("table[", _fileName, "] id[", GetRowId(lineIndex), "] has invalid value in _fieldStrings[", lineIndex, "][", _currentColumns[lineIndex], "] string:", subString);
					value = false;
					return;
				}

				value = StringUtils.ToBool(subString);
			}
			catch (Exception e)
			{
				LogManager.LogException("table[", _fileName, "] id[", GetRowId(lineIndex), "] has invalid value in _fieldStrings[", lineIndex, "][", _currentColumns[lineIndex], "] because of ", e);
			}
			finally
			{
				EndParseColumn(lineIndex);
			}
		}

		private void Set(int lineIndex, ref long value)
		{
			try
			{
				string subString = string.Empty;
				if (!PreSetCheckEmpty(lineIndex, ref subString))
				{
					// An empty long cell becomes 0.
					value = 0;
					return;
				}

				value = StringUtils.ToLong(subString);
			}
			catch (Exception e)
			{
				LogManager.LogException("table[", _fileName, "] id[", GetRowId(lineIndex), "] has invalid value in _fieldStrings[", lineIndex, "][", _currentColumns[lineIndex], "] because of ", e);
			}
			finally
			{
				EndParseColumn(lineIndex);
			}
		}

		private void Set(int lineIndex, ref ulong value)
		{
			try
			{
				string subString = string.Empty;
				if (!PreSetCheckEmpty(lineIndex, ref subString))
				{
					// An empty ulong cell becomes 0.
					value = 0;
					return;
				}

				value = StringUtils.ToULong(subString);
			}
			catch (Exception e)
			{
				LogManager.LogException("table[", _fileName, "] id[", GetRowId(lineIndex), "] has invalid value in _fieldStrings[", lineIndex, "][", _currentColumns[lineIndex], "] because of ", e);
			}
			finally
			{
				EndParseColumn(lineIndex);
			}
		}

		private void Set(int lineIndex, ref float value)
		{
			try
			{
				string subString = string.Empty;
				if (!PreSetCheckEmpty(lineIndex, ref subString))
				{
					// An empty float cell becomes 0.
					value = 0f;
					return;
				}

				value = StringUtils.ToFloat(subString);
			}
			catch (Exception e)
			{
				LogManager.LogException("table[", _fileName, "] id[", GetRowId(lineIndex), "] has invalid value in _fieldStrings[", lineIndex, "][", _currentColumns[lineIndex], "] because of ", e);
			}
			finally
			{
				EndParseColumn(lineIndex);
			}
		}
		
		private void Set(int lineIndex, ref double value)
		{
			try
			{
				string subString = string.Empty;
				if (!PreSetCheckEmpty(lineIndex, ref subString))
				{
					// The value is parsed through StringUtils.ToFloat and widened to double.
					value = 0f;
					return;
				}

				value = StringUtils.ToFloat(subString);
			}
			catch (Exception e)
			{
				LogManager.LogException("table[", _fileName, "] id[", GetRowId(lineIndex), "] has invalid value in _fieldStrings[", lineIndex, "][", _currentColumns[lineIndex], "] because of ", e);
			}
			finally
			{
				EndParseColumn(lineIndex);
			}
		}

		private void Set(int lineIndex, ref string value)
		{
			try
			{
				// The cell text goes straight into value; an empty or out-of-range cell leaves
				// string.Empty.
				if (!PreSetCheckEmpty(lineIndex, ref value))
				{
					value = string.Empty;
				}
			}
			catch (Exception e)
			{
				LogManager.LogException("table[", _fileName, "] id[", GetRowId(lineIndex), "] has invalid value in _fieldStrings[", lineIndex, "][", _currentColumns[lineIndex], "] because of ", e);
			}
			finally
			{
				EndParseColumn(lineIndex);
			}
		}

		private void Set(int lineIndex, ref string[] value)
		{
			try
			{
				string subString = string.Empty;
				if (!PreSetCheckEmpty(lineIndex, ref subString))
				{
					value = new string[0];
					return;
				}

				// "a|b|c" gives three strings and "a|" gives ["a", ""]; empty pieces are kept.
				value = subString.Split("|".ToCharArray());
			}
			catch (Exception e)
			{
				LogManager.LogException("table[", _fileName, "] id[", GetRowId(lineIndex), "] has invalid value in _fieldStrings[", lineIndex, "][", _currentColumns[lineIndex], "] because of ", e);
			}
			finally
			{
				EndParseColumn(lineIndex);
			}
		}

		private void Set(int lineIndex, ref int[] value)
		{
			try
			{
				string subString = string.Empty;
				if (!PreSetCheckEmpty(lineIndex, ref subString))
				{
					value = new int[0];
					return;
				}

				// Cells use "|" between numbers, for example "1|2|3".
				value = StringUtils.ToIntArray(subString, "|");
			}
			catch (Exception e)
			{
				LogManager.LogException("table[", _fileName, "] id[", GetRowId(lineIndex), "] has invalid value in _fieldStrings[", lineIndex, "][", _currentColumns[lineIndex], "] because of ", e);
			}
			finally
			{
				EndParseColumn(lineIndex);
			}
		}

		private void Set(int lineIndex, ref float[] value)
		{
			try
			{
				string subString = string.Empty;
				if (!PreSetCheckEmpty(lineIndex, ref subString))
				{
					value = new float[0];
					return;
				}

				// "1.5|2" gives {1.5, 2}. An empty piece, as in "1||2", is logged and still passed
				// to StringUtils.ToFloat.
				string[] strings = subString.Split("|".ToCharArray());
				value = new float[strings.Length];
				for (int i = 0; i < strings.Length; i++)
				{
					if (string.IsNullOrEmpty(strings[i]))
					{
						LogManager.LogError("table[", _fileName, "] id[", GetRowId(lineIndex), " has invalid value in _fieldStrings[", lineIndex, "][", _currentColumns[lineIndex], "]");
					}
					value[i] = StringUtils.ToFloat(strings[i]);
				}
			}
			catch (Exception e)
			{
				LogManager.LogException("table[", _fileName, "] id[", GetRowId(lineIndex), "] has invalid value in _fieldStrings[", lineIndex, "][", _currentColumns[lineIndex], "] because of ", e);
			}
			finally
			{
				EndParseColumn(lineIndex);
			}
		}

		private void Set(int lineIndex, ref Vector2 value)
		{
			try
			{
				string subString = string.Empty;
				if (!PreSetCheckEmpty(lineIndex, ref subString))
				{
					value = Vector2.zero;
					return;
				}

				string[] strings = subString.Split("|".ToCharArray());
				// A Vector2 cell must have exactly two parts, such as "3|4"; "3|4|5" is logged and
				// gives Vector2.zero.
				if (2 != strings.Length)
				{
					LogManager.LogError("table[", _fileName, "] id[", GetRowId(lineIndex), " is not a Vector2 in _fieldStrings[", lineIndex, "][", _currentColumns[lineIndex] + "]");
					value = Vector2.zero;
					return;
				}

				value = new Vector2(StringUtils.ToFloat(strings[0]), StringUtils.ToFloat(strings[1]));
			}
			catch (Exception e)
			{
				LogManager.LogException("table[", _fileName, "] id[", GetRowId(lineIndex), "] has invalid value in _fieldStrings[", lineIndex, "][", _currentColumns[lineIndex], "] because of ", e);
			}
			finally
			{
				EndParseColumn(lineIndex);
			}
		}

		private void Set(int lineIndex, ref Vector3 value)
		{
			try
			{
				string subString = string.Empty;
				if (!PreSetCheckEmpty(lineIndex, ref subString))
				{
					value = Vector3.zero;
					return;
				}

				string[] strings = subString.Split("|".ToCharArray());
				// A Vector3 cell must have exactly three parts, such as "1|0|2"; any other count
				// gives Vector3.zero.
				if (3 != strings.Length)
				{
					LogManager.LogError("table[", _fileName, "] id[", GetRowId(lineIndex), " is not a Vector3 in _fieldStrings[", lineIndex, "][", _currentColumns[lineIndex] + "]");
					value = Vector3.zero;
					return;
				}

				value = new Vector3(StringUtils.ToFloat(strings[0]), StringUtils.ToFloat(strings[1]), StringUtils.ToFloat(strings[2]));
			}
			catch (Exception e)
			{
				LogManager.LogException("table[", _fileName, "] id[", GetRowId(lineIndex), "] has invalid value in _fieldStrings[", lineIndex, "][", _currentColumns[lineIndex], "] because of ", e);
			}
			finally
			{
				EndParseColumn(lineIndex);
			}
		}

		private void Set(int lineIndex, ref Vector4 value)
		{
			try
			{
				string subString = string.Empty;
				if (!PreSetCheckEmpty(lineIndex, ref subString))
				{
					value = Vector4.zero;
					return;
				}

				string[] strings = subString.Split("|".ToCharArray());
				// A Vector4 cell must have exactly four parts; any other count gives Vector4.zero.
				if (4 != strings.Length)
				{
					LogManager.LogError("table[", _fileName, "] id[", GetRowId(lineIndex), " is not a Vector4 in _fieldStrings[", lineIndex, "][", _currentColumns[lineIndex] + "]");
					value = Vector4.zero;
					return;
				}

				value = new Vector4(StringUtils.ToFloat(strings[0]), StringUtils.ToFloat(strings[1]), StringUtils.ToFloat(strings[2]), StringUtils.ToFloat(strings[3]));
			}
			catch (Exception e)
			{
				LogManager.LogException("table[", _fileName, "] id[", GetRowId(lineIndex), "] has invalid value in _fieldStrings[", lineIndex, "][", _currentColumns[lineIndex], "] because of ", e);
			}
			finally
			{
				EndParseColumn(lineIndex);
			}
		}

		private void Set(int lineIndex, ref Color value)
		{
			try
			{
				Vector3 tempColor = Vector3.one;
				// The nested Set reads the cell and advances the cursor itself, so this method has
				// no finally that advances it again.
				Set(lineIndex, ref tempColor);

				// Scales each component down, so "255|128|0" gives r = 1.0, g ≈ 0.502, b = 0;
				// alpha keeps its previous value, and an empty cell gives black.
				tempColor *= 0.003921569f;
				value.r = tempColor.x;
				value.g = tempColor.y;
				value.b = tempColor.z;
			}
			catch (Exception e)
			{
				LogManager.LogException("table[", _fileName, "] id[", GetRowId(lineIndex), "] has invalid value in _fieldStrings[", lineIndex, "][", _currentColumns[lineIndex], "] because of ", e);
			}
		}

		private void Set<T>(int lineIndex, ref T value, T defualtEnumValue)
		{
			try
			{
				// The default is assigned first, so a non-enum T or an empty cell ends with
				// defualtEnumValue.
				value = defualtEnumValue;
				if (!typeof(T).IsEnum)
				{
					return;
				}

				string subString = string.Empty;
				if (!PreSetCheckEmpty(lineIndex, ref subString))
				{
					return;
				}

				value = StringUtils.ToEnum(subString, defualtEnumValue);
			}
			catch (Exception e)
			{
				LogManager.LogException("table[", _fileName, "] id[", GetRowId(lineIndex), "] has invalid value in _fieldStrings[", lineIndex, "][", _currentColumns[lineIndex], "] because of ", e);
			}
			finally
			{
				EndParseColumn(lineIndex);
			}
		}

		private void Set<T>(int lineIndex, ref T[] value, T defualtEnumValue)
		{
			try
			{
				string subString = string.Empty;
				if (!PreSetCheckEmpty(lineIndex, ref subString))
				{
					// An empty cell gives an empty array, whatever T is.
					value = new T[0];
					return;
				}

				if (!typeof(T).IsEnum)
				{
					// For a non-enum T, value keeps what it held before, though the cell is still
					// consumed.
					return;
				}

				string[] strings = subString.Split("|".ToCharArray());
				value = new T[strings.Length];
				for (int i = 0; i < strings.Length; i++)
				{
					// Each piece starts at the default, so an empty piece in "A||B" stays default
					// and is logged.
					value[i] = defualtEnumValue;
					if (string.IsNullOrEmpty(strings[i]))
					{
						LogManager.LogError("table[", _fileName, "] id[", GetRowId(lineIndex), " has invalid value in _fieldStrings[", lineIndex, "][", _currentColumns[lineIndex], "]");
					}
					else
					{
						value[i] = StringUtils.ToEnum(strings[i], defualtEnumValue);
					}
				}
			}
			catch (Exception e)
			{
				LogManager.LogException("table[", _fileName, "] id[", GetRowId(lineIndex), "] has invalid value in _fieldStrings[", lineIndex, "][", _currentColumns[lineIndex], "] because of ", e);
			}
			finally
			{
				EndParseColumn(lineIndex);
			}
		}

		private void EndParseColumn(int lineIndex)
		{
			// Called exactly once per cell read, including failure paths, so the next Parse reads
			// the next column.
			_currentColumns[lineIndex]++;
		}

		private int GetRowId(int lineIndex)
		{
			// An invalid row gives -1 in log messages.
			if (null == _fieldStrings || lineIndex < 0 || lineIndex >= RowCount)
			{
				return -1;
			}

			// Column 0 is read as the row's integer id.
			return StringUtils.ToInt(_stringCashe[_fieldStrings[lineIndex][0]]);
		}
	}
}
