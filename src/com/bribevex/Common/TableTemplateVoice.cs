
/*
 * Maps a voice row: name, voice id, one skipped column, a delay and a list of audio ids; VoiceId
 * serves as both the enum string and the comment.
 */
namespace com.bribevex.Common
{
    public class TableTemplateVoice : TableTemplateBase, ITableTemplateEnum
    {
        public string VoiceName;
        public string VoiceId;
        public int DelayTimes;
        public int[] AudioIds;

        public string EnumString
        {
            get { return VoiceId; }
        }
        public string Comment
        {
            get
            { return VoiceId; }
        }

        public TableTemplateVoice(int lineIndex) : base(lineIndex)
        {
        }

        public override void MapData(ITableSerializer s)
        {
            base.MapData(s);
            s.Parse(LineIndex, ref VoiceName);
            s.Parse(LineIndex, ref VoiceId);
            s.SkipField(LineIndex);
            s.Parse(LineIndex, ref DelayTimes);
            // AudioIds is filled by a single Parse call into an int array.
            s.Parse(LineIndex, ref AudioIds);
        }
    }
}
