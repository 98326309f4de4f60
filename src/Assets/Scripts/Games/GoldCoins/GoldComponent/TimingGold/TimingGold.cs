/*
 * Drives a timed gold button. Start caches the shared timing data and sets the tip; clicks either
 * refuse with a prompt or refresh the tip, which shows a can-receive text or a countdown.
 */
using com.bribevex.ChannelSDK;
using com.bribevex.Common;
using com.bribevex;
using com.bribevex.Activity;
using com.bribevex.Context.UI;
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.Scripting;
using UnityEngine.UI;

public class TimingGold : MonoBehaviour
{
    [SerializeField]
    private Button button;
    [SerializeField]
    private Text tipValue;

    private ImportedActivityModel localModel;
    /// <summary>
    /// Reference taken once in Start from localModel.localActivityData; every later read goes
    /// through it.
    /// </summary>
    TimingGoldData timingGoldData;
    // Start is called before the first frame update
    void Start()
    {
        button.onClick.AddListener(ClaimClick);
        localModel = Singleton<ImportedActivityModel>.Instance;
        timingGoldData = localModel.localActivityData.timingGoldData;
        RefreshUI();
    }




    // Update is called once per frame
    void Update()
    {
        
    }


    private void ClaimClick()
    {
        ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
        // The daily cap is checked before canReceive, so at the cap the cap prompt wins even when
        // receiving is otherwise allowed.
        if (timingGoldData.dailyCount >= ImportedActivityModel.EVERYDAY_GET_GOLD_COINS_NUM)
        {
            Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch(ManagerMediator.TextDict.GetString(TextDictType.ReachMaxReceiveCount));
            return;
        }

        if (timingGoldData.canReceive)
            RefreshUI();
        else
        {
            Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch(ManagerMediator.TextDict.GetString(TextDictType.NoReachReceiveTime));
        }

    }




    private void RefreshUI()
    {
        if (timingGoldData.canReceive)
        {
            tipValue.text = ManagerMediator.TextDict.GetString(TextDictType.CanReceiveTitle);
        }
        else
        {
            // coolDownTime is turned into hour, minute and second text. Since Update is empty,
            // this tip changes only in Start or on a click.
            tipValue.text = ManagerMediator.TextDict.GetString(TextDictType.CanReceiveTimeTitle, 
                                        SystemTimeManager.GetTimeHourMinuteSecondFormat(timingGoldData.coolDownTime));
        }
    }
}
