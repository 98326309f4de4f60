/*
 * Row template with three string columns. MapData reads the base columns first, then name, getTime
 * and getTip, in that order.
 */
using com.bribevex.Common;

/// <summary>
/// 分红活动的招募排行表：名字、招募时间、招募说明
/// </summary>
public class TableTemplateRankList : TableTemplateBase
{
    public string name;
    public string getTime;
    public string getTip;

    public TableTemplateRankList(int lineIndex) : base(lineIndex)
    {
    }

    public override void MapData(ITableSerializer s)
    {
        base.MapData(s);
        s.Parse(LineIndex, ref name);
        s.Parse(LineIndex, ref getTime);
        s.Parse(LineIndex, ref getTip);
    }
}
