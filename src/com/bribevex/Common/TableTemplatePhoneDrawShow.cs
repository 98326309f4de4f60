
/*
 * Maps a row holding a name, an icon and an ItemType, read in that order after the base columns;
 * PostImportData does nothing.
 */
namespace com.bribevex.Common
{
    // 在手机抽盲盒和抽屉随机展示
    public class TableTemplatePhoneDrawShow : TableTemplateBase
    {
        public string Name;
        public string Icon;
        public ItemType ItemType;

        public TableTemplatePhoneDrawShow(int lineIndex) : base(lineIndex)
		{
		}

        public override void MapData(ITableSerializer s)
		{
			base.MapData(s);
            s.Parse(LineIndex, ref Name);
            s.Parse(LineIndex, ref Icon);
            s.Parse(LineIndex, ref ItemType, TypeUtils.GetEnumInvalid<ItemType>());
        }

        public override void PostImportData()
        {
        }
    }
}
