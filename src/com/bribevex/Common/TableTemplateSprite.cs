/*
 * Maps sprite rows with a name and an atlas path, and after import gives each sprite a position
 * inside its atlas. CalcSpriteIndex visits all rows through DataManager. It fills the static
 * SpriteNameIds lookup that IsExist uses, and it numbers consecutive rows that share an atlas.
 */
using System.Collections.Generic;

namespace com.bribevex.Common
{
    public class TableTemplateSprite : TableTemplateBase, ITableTemplateEnum
    {
        /// <summary>
        /// Keeps the first TemplateId seen for each name; later rows with the same name are
        /// ignored, and the map is not cleared between calls.
        /// </summary>
        public static Dictionary<string, int> SpriteNameIds = new Dictionary<string, int>();

        public string SpriteName;
        public string AtlasResourcePath;
        public int SpriteIndex { get; private set; }

        public string EnumString { get { return SpriteName; } }
        public string Comment { get { return SpriteName; } }


        public TableTemplateSprite(int lineIndex) : base(lineIndex)
        {
        }

        public override void MapData(ITableSerializer s)
        {
            base.MapData(s);
            s.Parse(LineIndex, ref SpriteName);
            s.Parse(LineIndex, ref AtlasResourcePath);
        }

        /// <summary>
        /// 计算SpriteIndex，此函数必须在DataManager加载完表,
        /// 经过PostImportData调用后执行，且之后不能再访问表数据。
        /// 当表数据准备好之后执行此次方法.
        /// </summary>
        public static void CalcSpriteIndex()
        {
            string lastAtlasName = string.Empty;
            // Starting at -1 gives the first row index 0 in either branch.
            int lastSpriteIndex = -1;

            ManagerMediator.DataManager.TableTemplatesForeach<TableTemplateSprite>((template) =>
            {
                if (!SpriteNameIds.ContainsKey(template.SpriteName))
                {
                    SpriteNameIds.Add(template.SpriteName, template.TemplateId);
                }
                
                
                // Only the previous row is compared, so atlases A, A, B, A give indices 0, 1, 0,
                // 0.
                if (string.CompareOrdinal(template.AtlasResourcePath, lastAtlasName) == 0)
                {
                    ++lastSpriteIndex;
                }
                else
                {
                    lastAtlasName = template.AtlasResourcePath;
                    lastSpriteIndex = 0;
                }
                template.SpriteIndex = lastSpriteIndex;
            });
        }

        public static bool IsExist(string name)
        {
            return SpriteNameIds.ContainsKey(name);
        }
    }
}
