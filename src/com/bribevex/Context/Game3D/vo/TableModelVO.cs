/*
 * Immutable table record; resetTableModel sends its Id with the Update_Table event.
 */
namespace com.bribevex.Context.Game3D.vo
{
    /// <summary>
    /// 球台模型：编号、预制体路径
    /// </summary>
    public class TableModelVO
    {
        public int Id { get; private set; }

        public string PrefabPath { get; private set; }

        public TableModelVO(int id, string prefabPath)
        {
            Id = id;
            PrefabPath = prefabPath;
        }
    }
}
