/*
 * An array slot of two int columns. It is valid only when neither value is -1, and SkipField skips
 * two fields so a skipped slot spans the same columns as a read one.
 */
namespace com.bribevex.Common
{
	public class TwoIntDataArrayElement : ITableDataArrayElement
	{
        public int First;
        public int Second;
		
        public void MapData(ITableSerializer s, int lineIndex)
		{
			s.Parse(lineIndex, ref First);

			s.Parse(lineIndex, ref Second);
		}

		public void SkipField(ITableSerializer s, int lineIndex)
		{
			s.SkipField(lineIndex);

			s.SkipField(lineIndex);
		}

		public bool Valid
		{
			get
			{
				return -1 != First && -1 != Second;
			}
		}
    }
}
