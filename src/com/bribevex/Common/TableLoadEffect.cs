/*
 * Maps one row of the effect table: after the base columns it reads the effect id string and the
 * name, then hands the same serializer and LineIndex to EffectDatabaseValue, which reads the
 * columns that follow.
 */
using com.bribevex.SDK;

namespace com.bribevex.Common
{
	public class TableTemplateEffect : TableTemplateBase, ITableTemplateEnum
	{
		public string EnumString { get { return _effectIdString; } }
        public string Comment { get { return _name; } }

		private string _effectIdString;
        private string _name;
        public readonly EffectDatabase EffectDatabaseValue = new EffectDatabase();

        public TableTemplateEffect(int lineIndex) : base(lineIndex)
		{
		}

		public override void MapData(ITableSerializer s)
		{
			base.MapData(s);
			s.Parse(LineIndex, ref _effectIdString);
            s.Parse(LineIndex, ref _name);
            EffectDatabaseValue.MapData(s, LineIndex);
        }
	}
}
