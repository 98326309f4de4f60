/*
 * Maps one audio table row: enum name, asset path, audio category, loop and fade switches, and
 * volume, read in that column order.
 */
using com.bribevex.SDK.Audio;

namespace com.bribevex.Common
{
	public class TableTemplateAudio : TableTemplateBase, ITableTemplateEnum
	{
		public string ResourcePath { get; private set; }
		public AudioManager.AudioTypeSource.AudioType AudioType;
		public bool IsLoop;
		public bool IsFadeIn;
		public bool IsFadeOut;
		public float DefaultVolume;   // 一首歌曲所有部分的相对音量，始终保持相同 【该列数据前端表头为默认音量，但是在使用的时候并不需要默认，需要保持自动调整的音量绝对始终保持相同】
		/// <summary>
		/// EnumString names the row, while Comment shows the raw path from the table.
		/// </summary>
		public string EnumString { get { return _audioEnumString; } }
        public string Comment { get { return _audioPath; } }

		private string _audioEnumString;
		private string _audioPath;

		public TableTemplateAudio(int lineIndex) : base(lineIndex)
		{
		}
		
		public override void MapData(ITableSerializer s)
		{
			base.MapData(s);
			s.Parse(LineIndex, ref _audioEnumString);	
			s.Parse(LineIndex, ref _audioPath);	
			s.Parse(LineIndex, ref AudioType, TypeUtils.GetEnumInvalid<AudioManager.AudioTypeSource.AudioType>());
			s.Parse(LineIndex, ref IsLoop);	
			s.Parse(LineIndex, ref IsFadeIn);	
			s.Parse(LineIndex, ref IsFadeOut);	
			s.Parse(LineIndex, ref DefaultVolume);	

			// ResourcePath is derived only after _audioPath has been parsed, so it stays unset
			// until MapData has run.
			ResourcePath = PathUtils.GetResourcePathFromAudioPath(_audioPath);
		}
	}
}
