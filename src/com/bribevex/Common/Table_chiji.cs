/*
 * Row template for a timed period. After the id it reads the start and end times as raw strings,
 * then BonusWeight, GainTiLi and BonusTemplateId. It then reads two text ids, each preceded by a
 * skipped column. The two text properties resolve those ids through LanguageManager on each
 * access.
 */
using UnityEngine;

namespace com.bribevex.Common
{   
    public class TableTemplateChiji : TableTemplateBase
    {
        public string StartTime;
        public string EndTime;
        public int BonusWeight;
        public int GainTiLi;
        public int BonusTemplateId;
        public int TimeFrameNameId;
        public int NotificationContentId;

        public string TimeFrameName
        {
            get
            {
                return LanguageManager.ToContent(TimeFrameNameId);
            }
        }
        public string NotificationContent
        {
            get
            {
                return LanguageManager.ToContent(NotificationContentId);
            }
        }

		public TableTemplateChiji(int lineIndex) : base(lineIndex)
		{
		}

		public override void MapData(ITableSerializer s)
		{
			base.MapData(s);

			// The times are stored as text; nothing here parses or checks them.
			s.Parse(LineIndex, ref StartTime);

			s.Parse(LineIndex, ref EndTime);

			s.Parse(LineIndex, ref BonusWeight);

			s.Parse(LineIndex, ref GainTiLi);

			s.Parse(LineIndex, ref BonusTemplateId);

			// A skipped column comes before the name id; removing the skip would shift every later
			// field by one.
			s.SkipField(LineIndex);

			s.Parse(LineIndex, ref TimeFrameNameId);
			
			s.SkipField(LineIndex);
			
			s.Parse(LineIndex, ref NotificationContentId);
		}

		public override void PostImportData()
		{
		}
    }
}
