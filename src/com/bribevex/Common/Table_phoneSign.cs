/*
 * Row template read as Num, Day text, Desc text and an Icon sprite enum. The enum parse passes
 * SpriteId's invalid value from TypeUtils as its third argument.
 */
using UnityEngine;

namespace com.bribevex.Common
{   
    public class TableTemplatePhoneSign : TableTemplateBase
    {
        public int Num;
        public string Day;
        public string Desc;
        public SpriteId Icon;

		public TableTemplatePhoneSign(int lineIndex) : base(lineIndex)
		{
		}

		public override void MapData(ITableSerializer s)
		{
			base.MapData(s);

			s.Parse(LineIndex, ref Num);
			s.Parse(LineIndex, ref Day);
			s.Parse(LineIndex, ref Desc);
			s.Parse(LineIndex, ref Icon, TypeUtils.GetEnumInvalid<SpriteId>());
		}

		public override void PostImportData()
		{
		}
    }
}
