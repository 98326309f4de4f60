/*
 * Maps a model row: after one skipped column it reads the model resource path, the death material
 * and its delay, the linked audio and bullet ids, and the normal and low-quality texture paths.
 */
using UnityEngine;
using com.bribevex.Context.Game;
using com.bribevex.Context;

namespace com.bribevex.Common
{
    public class TableTemplateModel : TableTemplateBase
    {
        public string ModelResourcePath;
        public string DeadMatPath;
        public float DeadMatDelayTime; // 死亡移除材质的时间
        public int ModelAudioId;
        public int BulletId;
        public string BaseTexturePath;
        public string BaseLowTexturePath;

        public TableTemplateModel(int lineIndex) : base(lineIndex)
        {
        }

        public override void MapData(ITableSerializer s)
        {
            base.MapData(s);
            // The column order is fixed, so adding a column before ModelResourcePath would shift
            // every field below it.
            s.SkipField(LineIndex);
            s.Parse(LineIndex, ref ModelResourcePath);
            s.Parse(LineIndex, ref DeadMatPath);
            s.Parse(LineIndex, ref DeadMatDelayTime);
            s.Parse(LineIndex, ref ModelAudioId);
            s.Parse(LineIndex, ref BulletId);
            s.Parse(LineIndex, ref BaseTexturePath);
            s.Parse(LineIndex, ref BaseLowTexturePath);
        }
    }
}
