/*
 * Stores one audio id per AudioType for a model: MapData reads one int column per enum member into
 * _audioTypes, and GetAudioId indexes that array by the enum's value.
 */
namespace com.bribevex.Common
{
    public class TableTemplateModelAudio : TableTemplateBase
    {
        public enum AudioType
        {
            YiDong = 0,
            KaiHuo = 1,
            SiWang = 2,
            MingZhong = 3,
            JiChuan = 4,
            WeiMingZhong = 5,
            TiaoDan = 6,
            TeXieKaiHuo = 7,
            ShaChe = 8,
        }

        /// <summary>
        /// Sized by the number of AudioType members; since their values run 0 to 8 with no gaps,
        /// each value is also its array index, e.g. SiWang reads slot 2.
        /// </summary>
        private readonly AudioId[] _audioTypes = new AudioId[TypeUtils.GetEnumCount<AudioType>()];

        public TableTemplateModelAudio(int lineIndex) : base(lineIndex)
        {
        }

        public override void MapData(ITableSerializer s)
        {
            base.MapData(s);

            for (int i = 0; i < _audioTypes.Length; i++)
            {
                int value = -1;
                s.Parse(LineIndex, ref value);
                _audioTypes[i] = (AudioId) value;
            }
        }

		public AudioId GetAudioId(AudioType audioType)
		{
			// An undefined value is logged and answered with the invalid AudioId instead of
			// indexing the array.
			if (!TypeUtils.IsEnumDefined(audioType))
			{
				LogManager.LogError("Invalid audio type ", audioType);
				return TypeUtils.GetEnumInvalid<AudioId>();
			}
			return _audioTypes[(int) audioType];
		}
    }
}
