/*
 * Maps a movie behaviour row, read column by column in the order of the fields: name, note,
 * special type, terrain settings, forest and cover flags, the combat point type to stand on, UI
 * show ids, a head sprite id and whether a rigidbody is used.
 */
using com.bribevex.SDK;

namespace com.bribevex.Common
{
    public class TableTemplateMovieBehaviour : TableTemplateBase, ITableTemplateEnum
    {
        public enum MovieBehaviourSpecialType
        {
            Death = 0,    // 死亡    约定
            Entrance = 1, // 入场    约定
        }

        /// <summary>
        /// EnumString uses the behaviour name, and Comment uses its note.
        /// </summary>
        public string EnumString { get { return MovieBehaviourName; } }
        public string Comment { get { return Note; } }
        public string MovieBehaviourName;
        public string Note;
        public MovieBehaviourSpecialType SpecialType;
        public int ExtendedTerrainCount;
        public bool IsRandomTerrain;
        public bool IsLeaveForest;
        public bool IsLeaveBlindage;
        public SceneSubConfig.CombatPointType StandCombatPointType;
        public int TankUIShowId;
        public int NonTankUIShowId;
        public string TankHeadShowSpriteId;
        public bool IsUseRigidbody;

        public TableTemplateMovieBehaviour(int lineIndex) : base(lineIndex)
        {
        }

        public override void MapData(ITableSerializer s)
        {
            base.MapData(s);
            s.Parse(LineIndex, ref MovieBehaviourName);
            s.Parse(LineIndex, ref Note);
            // Each enum column passes the type's invalid value to Parse as an extra argument, as
            // the other enum fields in these rows do.
            s.Parse(LineIndex, ref SpecialType, TypeUtils.GetEnumInvalid<MovieBehaviourSpecialType>());
            s.Parse(LineIndex, ref ExtendedTerrainCount);
            s.Parse(LineIndex, ref IsRandomTerrain);
            s.Parse(LineIndex, ref IsLeaveForest);
            s.Parse(LineIndex, ref IsLeaveBlindage);
            s.Parse(LineIndex, ref StandCombatPointType, TypeUtils.GetEnumInvalid<SceneSubConfig.CombatPointType>());
            s.Parse(LineIndex, ref TankUIShowId);
            s.Parse(LineIndex, ref NonTankUIShowId);
            s.Parse(LineIndex, ref TankHeadShowSpriteId);
            s.Parse(LineIndex, ref IsUseRigidbody);
        }
    }
}
