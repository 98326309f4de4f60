/*
 * Maps a chat emoji row: an Icon column followed by an EscapeChar column, both kept as strings.
 */
namespace com.bribevex.Common
{
    public class TableTemplateChatEmoji : TableTemplateBase
    {
        public string Icon;
		public string EscapeChar;
		
        public TableTemplateChatEmoji(int lineIndex) : base(lineIndex)
        {
        }

        public override void MapData(ITableSerializer s)
        {
            base.MapData(s);
            s.Parse(LineIndex, ref Icon);
			s.Parse(LineIndex, ref EscapeChar);
		}
	
	}
}
