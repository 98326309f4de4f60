/*
 * Holds one int column per array slot; a value of -1 marks an empty slot, which TableDataArray
 * treats as invalid.
 */
namespace com.bribevex.Common
{
	public class IntDataArrayElement : ITableDataArrayElement
	{
        public int Param;
		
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
				return -1 != Param;
			}
		}
    }
}
