/*
 * An array of weekday-plus-time entries. A parsed element reads a weekday int and a time string,
 * sets IsWeek true, and is invalid when the time is empty. The conversion constructor instead
 * copies each time from a TimeSpanOfDayArray with IsWeek false, so the same type holds both weekly
 * and daily times.
 */
using System;
namespace com.bribevex.Common
{
    public class WeekTimeSpanOfDayArray : TableDataArray<WeekTimeSpanOfDayArrayElement>
    {
        public WeekTimeSpanOfDayArray(int maxCount) : base(maxCount)
        {
        }

        /// <summary>
        /// The slot count equals the source's stored count, and WeekDay stays 0 on copied elements.
        /// </summary>
        public WeekTimeSpanOfDayArray(TimeSpanOfDayArray timeSpanOfDayArray) : base(timeSpanOfDayArray.Count)
        {
            foreach (var elem in timeSpanOfDayArray.Elements)
            {
                Elements.Add(new WeekTimeSpanOfDayArrayElement(){IsWeek = false, TimeSpan = elem.TimeSpan});
            }
        }
    }

    public class WeekTimeSpanOfDayArrayElement : ITableDataArrayElement
	{
        public bool IsWeek;
        public int WeekDay;
        public TimeSpan TimeSpan;
		
        public void MapData(ITableSerializer s, int lineIndex)
		{
			IsWeek = true;
			string tmpTimeStr = string.Empty;
			// WeekDay is read before the time, so both columns are used even when the time is
			// empty; this matches the two fields SkipField skips.
			s.Parse(lineIndex, ref WeekDay);
			s.Parse(lineIndex, ref tmpTimeStr);
			if (string.IsNullOrEmpty(tmpTimeStr))
			{
				Valid = false;
				return;
			}
            Valid = true;
			// Malformed time text makes TimeSpan.Parse throw, which TableDataArray.MapData logs
			// before ending the read.
			TimeSpan = TimeSpan.Parse(tmpTimeStr);
		}

		public void SkipField(ITableSerializer s, int lineIndex)
		{
			s.SkipField(lineIndex);
			s.SkipField(lineIndex);
		}

        public bool Valid { get; set; }
    }
}
