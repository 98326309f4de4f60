/*
 * Maps a scene row with its name, config path, scene and day type, two background music ids and
 * two entrance animation paths, and finds the first combat scene among the loaded rows.
 */
using UnityEngine;
using UnityEngine.UI;
using com.bribevex.SDK.Audio;

namespace com.bribevex.Common
{
	public class TableTemplateScene : TableTemplateBase, ITableTemplateEnum
	{
		public string EnumString { get { return SceneName; } }

		public string Comment { get { return SceneName; } }

		public string SceneName;
		public string SceneConfigResourcePath;
		public SceneType SceneType;
		public DayType DayType;
		public AudioId NormalBgmAudioId;
		public AudioId SpecialBgmAudioId;
		public string BigEntranceAnimationPath;
		public string SmallEntranceAnimationPath;
		public TableTemplateScene(int lineIndex) : base(lineIndex)
		{
		}

		public override void MapData(ITableSerializer s)
		{
			base.MapData(s);
			s.Parse(LineIndex, ref SceneName);	
			s.Parse(LineIndex, ref SceneConfigResourcePath);	
			s.Parse(LineIndex, ref this.SceneType, TypeUtils.GetEnumInvalid<SceneType>());
			s.Parse(LineIndex, ref this.DayType, TypeUtils.GetEnumInvalid<DayType>());
			s.Parse(LineIndex, ref NormalBgmAudioId, TypeUtils.GetEnumInvalid<AudioId>());	
			s.Parse(LineIndex, ref SpecialBgmAudioId, TypeUtils.GetEnumInvalid<AudioId>());	
			// One column between the music ids and the animation paths is skipped.
			s.SkipField(LineIndex);
			s.Parse(LineIndex, ref BigEntranceAnimationPath);	
			s.Parse(LineIndex, ref SmallEntranceAnimationPath);
		}

		/// <summary>
		/// Walks rows by line from 0 to count minus one and returns the first row whose SceneType
		/// is Combat, cast from its TemplateId; an empty table, or one with no combat row, gives
		/// the invalid SceneId.
		/// </summary>
		public static SceneId GetFirstCombatScene()
		{
			var id = TypeUtils.GetEnumInvalid<SceneId>();

			var count = ManagerMediator.DataManager.GetTableRowCount<TableTemplateScene>();
			for (int i = 0; i < count; i++)
			{
				var tableRow = ManagerMediator.DataManager.GetTableDataByLine<TableTemplateScene>(i);
				if (tableRow.SceneType == SceneType.Combat)
				{
					return (SceneId)tableRow.TemplateId;
				}
			}
			return id;
		}
    }
}
