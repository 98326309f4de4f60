/*
 * Immutable skin record filled only by its constructor; Game3DModelLocator.resetBallSkin checks
 * for Type 2 to load per-number textures from SkinPath.
 */
namespace com.bribevex.Context.Game3D.vo
{
    /// <summary>
    /// 小球皮肤：编号、类型（1 纯色球，2 贴图球）、预制体路径、贴图路径前缀
    /// </summary>
    public class BallSkinVO
    {
        public int Id { get; private set; }

        public int Type { get; private set; }

        public string PrefabPath { get; private set; }

        public string SkinPath { get; private set; }

        public BallSkinVO(int id, int type, string prefabPath, string skinPath)
        {
            Id = id;
            Type = type;
            PrefabPath = prefabPath;
            SkinPath = skinPath;
        }
    }
}
