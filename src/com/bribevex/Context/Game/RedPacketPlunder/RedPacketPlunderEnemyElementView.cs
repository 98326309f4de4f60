/*
 * Fills one row of the enemy list from the model entry at the given index: name, money shown in
 * whole units, and either the attack button or a success or fail marker once that enemy has been
 * plundered. Clicking attack refuses with a prompt when no tries remain. Otherwise it opens the
 * battle view with parameters true and the entry, which the battle view reads as its voluntary
 * flag and its target.
 */
namespace com.bribevex.Context.Game.RedPacketPlunder
{
    using com.bribevex.Common;
    using static com.bribevex.Common.RoleSetting;
    using com.bribevex.Context.UI;
    using static com.bribevex.Context.UI.OpenUICommand;
    using com.bribevex.SDK.UI;
    using UnityEngine;
    using UnityEngine.EventSystems;
    using UnityEngine.UI;

    public class RedPacketPlunderEnemyElementView : AutoInjectUI
    {
        [AutoUIInject("Name")]
        public Text Name;
        [AutoUIInject("Money")]
        public Text Money;
        [AutoUIInject("Btn_QiangDuo")]
        public EventTriggerListener Btn_Start;
        [AutoUIInject("Success")]
        public GameObject Obj_Success;
        [AutoUIInject("Fild")]
        public GameObject Obj_Fild;

        public void Refresh(int index)
        {
            RedPacketPlunderData curEnemyData = Singleton<RedPacketPlunderModel>.Instance.RedPacketPlunderEnemyDictionary[index];
            LanguageManager.SetText(this.Name, ManagerMediator.TextDict.GetString(TextDictType.HongBaoQiangDuoName, curEnemyData.PlayerID));
            // MoneyNum is stored in hundredths, so 250 is shown as 2.5.
            LanguageManager.SetText(this.Money, ManagerMediator.TextDict.GetString(TextDictType.Yuan, (curEnemyData.MoneyNum / 100f).ToString()));
            this.Btn_Start.gameObject.SetActive(!curEnemyData.IsPlunder);
            // Both markers stay hidden until the enemy has been plundered; after that exactly one
            // shows, chosen by IsSuccess.
            this.Obj_Success.SetActive(curEnemyData.IsSuccess && curEnemyData.IsPlunder);
            this.Obj_Fild.SetActive(!curEnemyData.IsSuccess && curEnemyData.IsPlunder);
            // The handler is replaced on every refresh, so a reused row acts only for its latest
            // entry. The lambda captures that entry object itself.
            this.Btn_Start.OnClickDelegate = delegate (GameObject curGameObject, PointerEventData curEventData) {
                ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
                if (Singleton<RedPacketPlunderModel>.Instance.RemainTimesRedPacketPlunder < 1)
                {
                    Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch(ManagerMediator.TextDict.GetString(TextDictType.HongBaoQiangDuoNoTime));
                }
                else
                {
                    Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new CommandParam { 
                        UIName = UIDefine.Name.RedPacketPlunderBattle,
                        ShowParams = new object[] { true, curEnemyData }
                    });
                }
            };
        }
    }
}
