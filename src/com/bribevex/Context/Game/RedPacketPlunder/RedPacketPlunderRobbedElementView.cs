/*
 * One row of the list of plunders against the player. Refresh shows the name, the amount with a
 * minus sign and the time. It sets which of the plunder-back button, success mark or failure mark
 * is visible. It also wires the button to open the battle panel for this entry.
 */
using com.bribevex.Context.UI;
using com.bribevex.SDK.UI;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine;
using com.bribevex.Common;


namespace com.bribevex.Context.Game.RedPacketPlunder
{
    public class RedPacketPlunderRobbedElementView : AutoInjectUI
    {
        [AutoUIInject("Name")] public Text Name;
        [AutoUIInject("Money")] public Text Money;
        [AutoUIInject("Time")] public Text Time;
        [AutoUIInject("Btn_QiangDuo")] public EventTriggerListener Btn_QiangHui;
        [AutoUIInject("Success")] public GameObject Obj_Success;
        [AutoUIInject("Fild")] public GameObject Obj_Fild;

        public void Refresh(int index)
        {
            // The row index is used as is, so row 0 shows the first entry, unlike the reversed
            // record list.
            RoleSetting.RedPacketPlunderData robbedData = RedPacketPlunderModel.Instance.CurRedPacketPlunderRobbedData[index];
            LanguageManager.SetText(this.Name, ManagerMediator.TextDict.GetString(TextDictType.HongBaoQiangDuoName, robbedData.PlayerID));
            LanguageManager.SetText(this.Money, "-" + ManagerMediator.TextDict.GetString(TextDictType.Yuan, (robbedData.ChangeMoneyNum / 100f).ToString()));
            LanguageManager.SetText(this.Time, robbedData.Time.ToString());
            // Exactly one of the three is visible. The button appears when IsPlunder is false;
            // otherwise IsSuccess chooses between the success and failure marks.
            this.Btn_QiangHui.gameObject.SetActive(!robbedData.IsPlunder);
            Obj_Success.SetActive(robbedData.IsSuccess && robbedData.IsPlunder);
            Obj_Fild.SetActive(!robbedData.IsSuccess && robbedData.IsPlunder);
            System.DateTime timerTime = ManagerMediator.SystemTimeManager.ConvertIntDateTime(robbedData.Time);
            this.Time.text = string.Format("{0:D4}-{1:D2}-{2:D2} {3:D2}:{4:D2}:{5:D2} ", timerTime.Year, timerTime.Month,
                               timerTime.Day, timerTime.Hour, timerTime.Minute, timerTime.Second);
            // The delegate is assigned, not added, so a reused row replaces the old handler and
            // captures this row's robbedData rather than an earlier one.
            Btn_QiangHui.OnClickDelegate = (go, data) =>
            {
                //播放声音
                ManagerMediator.AudioManager.PlayAudio(AudioId.Button);

                //剩余次数小于或等于0
                if (Singleton<RedPacketPlunderModel>.Instance.RemainTimesRedPacketPlunder < 1)
                {
                    // With fewer than 1 remaining plunder the prompt is shown and nothing opens,
                    // so a count of 0 blocks the battle.
                    Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch(ManagerMediator.TextDict.GetString(TextDictType.HongBaoQiangDuoNoTime));
                    return;
                }

                // The battle panel gets false and this row's data as its show parameters.
                Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam()
                {
                    UIName = UIDefine.Name.RedPacketPlunderBattle,
                    ShowParams = new object[] { false, robbedData }
                });
            };
        }
    }
}
