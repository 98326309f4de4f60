/*
 * Holds client broadcast rows and builds a static lookup from broadcast type to row. Text is
 * stored as a language id, and LanguageManager resolves it each time Content is read. InitData
 * must run after the table has loaded. It keys sClientGuangBoDic by TemplateId cast to
 * ClientGuangBoType and registers default-channel rows with GuangBoModel; ClearData empties the
 * lookup again.
 */
using System.Collections.Generic;
using com.bribevex.Context.Game.GuangBo;
using static com.bribevex.Context.Game.GuangBo.GuangBoDefine;

namespace com.bribevex.Common
{
	public class TableTemplateClientGuangbo : TableTemplateBase
	{
        public int ContentId;
        public string Content
        {
            get
            {
                return LanguageManager.ToContent(ContentId);
            }
        }
		public GuangBoChannelType GuangBoChannelType;
		public int Priority;
		public bool IsClientGuangBo;
        public string[] GuangBoTimes;
        public bool IsCanControl;    // 玩家能否控制消息的隐藏，true为能控制
        /// <summary>
        /// 加载表格初始化数据
        /// </summary>
        public readonly static Dictionary<ClientGuangBoType, TableTemplateClientGuangbo> sClientGuangBoDic = new Dictionary<ClientGuangBoType, TableTemplateClientGuangbo>();
        /// <summary>
        /// False both before InitData and when the table has no rows.
        /// </summary>
        public static bool IsInitedData
        {
            get { return sClientGuangBoDic.Count > 0; }
        }
        public TableTemplateClientGuangbo(int lineIndex) : base(lineIndex)
		{
		}

 		public override void MapData(ITableSerializer s)
		{
			base.MapData(s);
            // The first column after the base ones is skipped, and ContentId is read from the next
            // one.
            s.SkipField(LineIndex);
            s.Parse(LineIndex, ref ContentId);
            s.Parse(LineIndex, ref GuangBoChannelType, TypeUtils.GetEnumInvalid<GuangBoChannelType>());	
			s.Parse(LineIndex, ref Priority);	
			s.Parse(LineIndex, ref IsClientGuangBo);
            s.Parse(LineIndex, ref GuangBoTimes);
            s.Parse(LineIndex, ref IsCanControl);
		}

        public override void PostImportData()
        {
             
        }

        /// <summary>
        /// 加载数据
        /// </summary>
        public static void InitData()
        {
            // Only this dictionary is cleared; DefaultChannelGuangBoInfos is appended to below, so
            // repeated calls add its entries again.
            sClientGuangBoDic.Clear();
            ManagerMediator.DataManager.TableTemplatesForeach<TableTemplateClientGuangbo>((TableTemplateClientGuangbo tableRow) =>
            {
                sClientGuangBoDic.Add((ClientGuangBoType)tableRow.TemplateId, tableRow);
                // A channel equal to the enum's default value marks the row as a default-channel
                // broadcast.
                if(tableRow.GuangBoChannelType == default(GuangBoChannelType))
                {
                    GuangBoModel.Instance.DefaultChannelGuangBoInfos.Add(new GuangBoInfo(true, (ClientGuangBoType)tableRow.TemplateId, tableRow.IsCanControl));
                }
             });
        }
        /// <summary>
        /// 清理数据
        /// </summary>
        public static void ClearData()
        {
            sClientGuangBoDic.Clear();
        }
    }
}
