/*
 * A TableDataArray of one-string slots, where a null or empty string marks an empty slot. IsEqual
 * compares the stored strings against a plain array in order.
 */
using System;

namespace com.bribevex.Common
{
    public class StringDataArray : TableDataArray<StringDataArrayElement>
    {
        public StringDataArray(int maxCount) : base(maxCount)
        {
        }

        public bool IsEqual(string []values)
        {
            // An empty array matches anything, including null: with Count 0, values null returns
            // true.
            if (Count > 0)
            {
                if (null == values)
                {
                    return false;
                }
                // Otherwise the lengths must match before any element is compared, which keeps
                // values[i] in range below.
                if (Count != values.Length)
                {
                    return false;
                }
            }
            // Elements are compared from the last one down with ordinal, case-sensitive rules.
            // Count 2 holding "a","b" against "a","B" returns false at index 1.
            for (int i = Count - 1; i >= 0; i--)
            {
                if (0 != string.Compare(Elements[i].Param, values[i], StringComparison.Ordinal))
                {
                    return false;
                }
            }
            return true;
        }
    }

    public class StringDataArrayElement : ITableDataArrayElement
	{
        public string Param;
		
        public void MapData(ITableSerializer s, int lineIndex)
		{
			s.Parse(lineIndex, ref Param);
		}

		public void SkipField(ITableSerializer s, int lineIndex)
		{
			s.SkipField(lineIndex);
		}

		public bool Valid
		{
			get
			{
				return !string.IsNullOrEmpty(Param);
			}
		}
    }
}
