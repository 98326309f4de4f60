/*
 * Maps one animation table row: the animation name, which serves as both enum string and comment,
 * then a model audio type, then an int flag for whether playback stops with the animation.
 */
using UnityEngine;

namespace com.bribevex.Common
{
	public class TableTemplateAnimation : TableTemplateBase, ITableTemplateEnum
	{
		/// <summary>
		/// Any nonzero column value counts as true.
		/// </summary>
		public bool StopPlayWhenAnimationStop { get { return _stopPlayWhenAnimationStop != 0; } }
        public TableTemplateModelAudio.AudioType AudioType;
		public string EnumString { get { return _animationString; } }
        public string Comment { get { return _animationString; } }
	
		private string _animationString;
        private int _stopPlayWhenAnimationStop;

		public TableTemplateAnimation(int lineIndex) : base(lineIndex)
		{
		}
		
		public override void MapData(ITableSerializer s)
		{
			base.MapData(s);
			s.Parse(LineIndex, ref _animationString);	
			s.Parse(LineIndex, ref AudioType, TypeUtils.GetEnumInvalid<TableTemplateModelAudio.AudioType>());
			s.Parse(LineIndex, ref _stopPlayWhenAnimationStop);	
		}
	}
}
