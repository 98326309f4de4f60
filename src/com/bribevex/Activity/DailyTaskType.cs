namespace com.bribevex.Activity
{
    /// <summary>
    /// 开服礼活动的每日任务类型
    /// </summary>
    public enum DailyTaskType
    {
        GARAGE_LEVEL,   //关卡等级
        INVITE_FRIEND,  //邀请好友
        VIDEO_VIEW,     //观看视频
        YU_LE_CHENG,    //娱乐城
    }
}
