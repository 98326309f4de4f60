/*
 * One row of the plunder-record list. Refresh reads the model's record collection from the end, so
 * row 0 shows the last entry. It fills in the player name, the amount and a formatted timestamp.
 */
using com.bribevex.SDK.UI;
using UnityEngine.UI;
using com.bribevex.Common;


namespace com.bribevex.Context.Game.RedPacketPlunder
{
    public class RedPacketPlunderRecordElementView : AutoInjectUI
    {
        [AutoUIInject("Name")] public Text Name;
        [AutoUIInject("Money")] public Text Money;
        [AutoUIInject("Time")] public Text Time;

        public void Refresh(int index)
        {
            int num = Singleton<RedPacketPlunderModel>.Instance.RedPacketPlunderRecordDictionary.Count;
            // The index is reversed: with 5 records, row 0 reads entry 4 and row 4 reads entry 0.
            RoleSetting.RedPacketPlunderData data = RedPacketPlunderModel.Instance.RedPacketPlunderRecordDictionary[num - 1 - index];
            LanguageManager.SetText(this.Name, ManagerMediator.TextDict.GetString(TextDictType.HongBaoQiangDuoName, data.PlayerID));
            // The stored amount is divided by 100 as a float before formatting, so 150 is shown as
            // 1.5.
            LanguageManager.SetText(this.Money, ManagerMediator.TextDict.GetString(TextDictType.Yuan, (data.ChangeMoneyNum / 100f).ToString()));
            LanguageManager.SetText(this.Time, data.Time.ToString());
            System.DateTime timerTime = ManagerMediator.SystemTimeManager.ConvertIntDateTime(data.Time);
            // This formatted string overwrites the raw number set on Time just above. The year is
            // padded to four digits and the other parts to two, with a trailing space.
            this.Time.text = string.Format("{0:D4}-{1:D2}-{2:D2} {3:D2}:{4:D2}:{5:D2} ", timerTime.Year, timerTime.Month,
                               timerTime.Day, timerTime.Hour, timerTime.Minute, timerTime.Second);
        }
    }
}
