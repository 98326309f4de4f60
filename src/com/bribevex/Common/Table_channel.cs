/*
 * Row template describing a channel. After the id, MapData reads nine string columns in the order
 * of the fields below. The first of them, the channel's enum name, stays private and is returned
 * by both EnumString and Comment for ITableTemplateEnum.
 */
using UnityEngine;

namespace com.bribevex.Common
{
    public class TableTemplateChannel : TableTemplateBase , ITableTemplateEnum
    {
        // 渠道名称（枚举）
        private string _channelIdString;
        // 渠道中文名字
        public string ChannelChineseName;
        // 渠道英文名字
        public string ChannelEnglishName;
        // 易接渠道
        public string YiJieChannelID;
        // FValue
        public string FValue;
        // 补丁地址（完整
        public string PatchVersionDownloadURI;
        // 公告地址（完整
        public string AfficheDownloadURI;
        // 服务器列表地址（完整
        public string ServerListDownloadURI;
        // 日志上传地址
        public string LogUploadURI;

        public TableTemplateChannel(int lineIndex) : base(lineIndex)
        {
        }

        /// <summary>
        /// The parse order must match the column order, since each call takes the next field on the
        /// line.
        /// </summary>
        public override void MapData(ITableSerializer s)
        {
            base.MapData(s);

            s.Parse(LineIndex, ref _channelIdString);

            s.Parse(LineIndex, ref ChannelChineseName);

            s.Parse(LineIndex, ref ChannelEnglishName);

            s.Parse(LineIndex, ref YiJieChannelID);

            s.Parse(LineIndex, ref FValue);

            s.Parse(LineIndex, ref PatchVersionDownloadURI);

            s.Parse(LineIndex, ref AfficheDownloadURI);

            s.Parse(LineIndex, ref ServerListDownloadURI);

            s.Parse(LineIndex, ref LogUploadURI);
            
        }

        public string EnumString
        {
            get { return _channelIdString; }
        }

        /// <summary>
        /// Returns the same enum name as EnumString, not the Chinese or English name.
        /// </summary>
        public string Comment
        {
            get { return _channelIdString; }
        }
    }
}
