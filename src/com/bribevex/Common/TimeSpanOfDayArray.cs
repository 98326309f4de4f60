/*
 * An array of time-of-day values, one string column per slot. An empty string marks the slot
 * invalid, which by default ends the array read in TableDataArray. Otherwise the text is parsed
 * into a TimeSpan, so "08:30:00" gives 8 h 30 min. The list constructor wraps existing elements
 * and sets the slot count to their number.
 */
using System;
using System.Collections.Generic;
namespace com.bribevex.Common
{
    public class TimeSpanOfDayArray : TableDataArray<TimeSpanOfDayArrayElement>
    {
        public TimeSpanOfDayArray(int maxCount) : base(maxCount)
        {
        }

        public TimeSpanOfDayArray(List<TimeSpanOfDayArrayElement> elements) : base(elements)
        {
        }
    }

    public class TimeSpanOfDayArrayElement : ITableDataArrayElement
	{
        public string TimeStr;
        public TimeSpan TimeSpan;
		
        public void MapData(ITableSerializer s, int lineIndex)
		{
			// The field is cleared first because TableDataArray reuses the same element after an
			// invalid slot.
			TimeStr = string.Empty;
			s.Parse(lineIndex, ref TimeStr);
			if (string.IsNullOrEmpty(TimeStr))
			{
				Valid = false;
				return;
			}
            Valid = true;
			// TimeSpan.Parse throws on malformed text; TableDataArray.MapData logs that and stops
			// reading the array.
			TimeSpan = TimeSpan.Parse(TimeStr);
		}

		public void SkipField(ITableSerializer s, int lineIndex)
		{
			s.SkipField(lineIndex);
		}

        public bool Valid { get; set; }
    }
}
