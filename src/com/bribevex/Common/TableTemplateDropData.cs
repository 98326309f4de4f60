/*
 * An array slot of two int columns: matter id, then probability. A matter id of -1 marks the slot
 * empty, and SkipField skips two fields so a skipped slot spans as many columns as a read one.
 */
namespace com.bribevex.Common
{
    public class TableTemplateDropData : ITableDataArrayElement
    {
        public int MatterId;
        public int Prob;

        public void MapData(ITableSerializer s, int lineIndex)
        {
            s.Parse(lineIndex, ref MatterId);
            s.Parse(lineIndex, ref Prob);
        }

        public bool Valid
        {
            get { return -1 != MatterId; }
        }

        public void SkipField(ITableSerializer s, int lineIndex)
        {
            s.SkipField(lineIndex);
            s.SkipField(lineIndex);
        }
    }
}
