/*
 * Shows the most recent robbery of this player. It copies the robbed entries, sorts them newest
 * first by Time, and writes the robber's name and the amount into the info text.
 */
namespace com.bribevex.Context.Game.RedPacketPlunder
{
    using com.bribevex.Common;
    using static com.bribevex.Common.RoleSetting;
    using com.bribevex.SDK.UI;
    using System;
    using System.Collections.Generic;
    using UnityEngine.UI;

    public class RedPacketPlunderNoticeUIView : RedPacketPlunderBaseUIView
    {
        [AutoUIInject("Quit")]
        public EventTriggerListener Quit;
        [AutoUIInject("Panel/GoTo")]
        public EventTriggerListener Btn_GoTo;
        [AutoUIInject("Panel/Info")]
        public Text Txt_Info;

        public List<RedPacketPlunderData> curRobbedData = new List<RedPacketPlunderData>();

        protected override void InitAfterShow()
        {
            base.InitAfterShow();
            this.curRobbedData.Clear();
            for (int i = 0; i < Singleton<RedPacketPlunderModel>.Instance.RedPacketPlunderRobbedDictionary.Count; i++)
            {
                this.curRobbedData.Add(Singleton<RedPacketPlunderModel>.Instance.RedPacketPlunderRobbedDictionary[i]);
            }
            this.curRobbedData.Sort((x, y) => - x.Time.CompareTo(y.Time));
            // With no robbed entries the info text keeps whatever the prefab holds.
            if (this.curRobbedData.Count == 0)
            {
                return;
            }
            RedPacketPlunderData data = this.curRobbedData[0];
            // ChangeMoneyNum is stored in hundredths, so 250 appears as 2.5 in the message.
            LanguageManager.SetText(this.Txt_Info, ManagerMediator.TextDict.GetString(TextDictType.HongBaoQiangDuoNoticInfo, ManagerMediator.TextDict.GetString(TextDictType.HongBaoQiangDuoName, data.PlayerID), data.ChangeMoneyNum / 100f));
        }
    }
}
