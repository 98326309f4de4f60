/*
 * Row template for a square item. After the id it skips one column and reads the name text id,
 * then skips another column. It then reads the description text id, the sprite name, a big sprite
 * enum and the item type. Each call takes the next field, so the call order must follow the
 * columns. Name and Describe resolve their text through LanguageManager on every access.
 */
using UnityEngine;

namespace com.bribevex.Common
{   
    public class TableTemplateSquareItem : TableTemplateBase
    {
        public int NameId;
        public int DescribeId;
        public string SpriteId;
        public SpriteId BigSpriteId;

        public ItemType ItemType;

        public string Name
        {
            get
            {
                return LanguageManager.ToContent(NameId);
            }
        }
        public string Describe
        {
            get
            {
                return LanguageManager.ToContent(DescribeId);
            }
        }
		public TableTemplateSquareItem(int lineIndex) : base(lineIndex)
		{
		}

		public override void MapData(ITableSerializer s)
		{
			base.MapData(s);

			s.SkipField(LineIndex);

			s.Parse(LineIndex, ref NameId);
			
			s.SkipField(LineIndex);
			
			s.Parse(LineIndex, ref DescribeId);
			
			s.Parse(LineIndex, ref SpriteId);

			s.Parse(LineIndex, ref BigSpriteId, TypeUtils.GetEnumInvalid<SpriteId>());

			s.Parse(LineIndex, ref ItemType, TypeUtils.GetEnumInvalid<ItemType>());

		}

		public override void PostImportData()
		{
		}
    }
}
