/*
 * One row of the work list. Refresh loads the work table row for its index and picks one of three
 * states. State 0 has no task time recorded and shows the work button. State 1 has online time
 * still below the task time, runs a countdown and hides the button. State 2 is finished and shows
 * the claim button with a red dot. The click handler starts work in state 0, after checking that
 * no other work is running or waiting to be claimed, and opens the reward window in state 2.
 * OnHide must be called to stop this row's timer.
 */
using UnityEngine;
using com.bribevex.Common;
using com.bribevex.SDK;
using com.bribevex.SDK.UI;
using com.bribevex.Context.UI;

namespace com.bribevex.Context.Game.NewerRedCoin
{
    public class WorkElement : AutoInjectUI
    {
        [AutoUIInject(new[] { "Con" })] public LinkImageText ConText;
        [AutoUIInject(new[] { "Num" })] public LinkImageText Num;
        [AutoUIInject(new[] { "State" })] public GameObject State;
        [AutoUIInject(new[] { "WorkBtn" })] public EventTriggerListener WorkBtn;
        [AutoUIInject(new[] { "WorkBtn/Text" })] public LinkImageText WorkBtnText;
        [AutoUIInject(new[] { "WorkBtn/RedDot" })] public GameObject RedDot;

        private TableTemplatePiggyBankWork data;
        int index;
        /// <summary>
        /// GetWorkState is called again in each branch test, so the state is computed from current
        /// model values each time.
        /// </summary>
        public void Refresh(int _index)
        {
            index = _index;
            this.data = ManagerMediator.DataManager.GetTableData<TableTemplatePiggyBankWork>(_index);

            if (GetWorkState() == 0)
            {
                ConText.text = this.data.name;
                WorkBtnText.text = "打工";
                WorkBtn.gameObject.SetActiveSilent(true);
                State.SetActiveSilent(false);
                RedDot.SetActiveSilent(false);
            }
            else if (GetWorkState() == 1)
            {
                // Time left is the task time minus online time. For example, a task time of 600
                // with 150 online gives a countdown of 450.
                long countDownNum = this.data.taskTime - Singleton<NewerRedCoinModel>.Instance.GetOnlineTime();
                // Each row has its own timer key, so rows do not replace each other's countdowns.
                // The old timer is removed before the new one is added, so a refresh restarts it.
                Singleton<CountDownTimeManager>.Instance.RemoveFromTimeCalc("workcountdown" + index.ToString());
                Singleton<CountDownTimeManager>.Instance.AddEveryDelegateToTimeCalc("workcountdown" + index.ToString(), countDownNum, (ptime) =>
                {
                    // When the countdown ends, the row switches itself to the claim layout without
                    // another Refresh call.
                    if (ptime <= 0)
                    {
                        ConText.text = this.data.name;
                        WorkBtnText.text = "领取";
                        WorkBtn.gameObject.SetActiveSilent(true);
                        State.SetActiveSilent(false);
                        RedDot.SetActiveSilent(true);
                    }
                    else
                    {
                        ConText.text = this.data.name + $" ({SystemTimeManager.GetTimeHourMinuteSecondFormat(ptime)})";
                    }
                });
                // While the countdown runs, the button is hidden and the State object is shown
                // instead.
                WorkBtn.gameObject.SetActiveSilent(false);
                State.SetActiveSilent(true);
                RedDot.SetActiveSilent(false);
            }
            else
            {
                ConText.text = this.data.name;
                WorkBtnText.text = "领取";
                WorkBtn.gameObject.SetActiveSilent(true);
                State.SetActiveSilent(false);
                RedDot.SetActiveSilent(true);
            }

            Num.text = this.data.rewardNum.ToString();

            // Setting the delegate replaces any earlier one, so a reused row keeps a single
            // handler.
            WorkBtn.OnClickDelegate = (go, data) =>
            {
                WorkBtnEvent();
            };
        }

        int GetWorkState()
        {
            // State 0 is returned when there are no tasks or this row's task time string is empty.
            // taskList is read at index + 3.
            if (Singleton<NewerRedCoinModel>.Instance.playerInfo.taskList.Count == 0 || Singleton<NewerRedCoinModel>.Instance.playerInfo.taskList[index + 3].time == "")
            {
                return 0;
            }
            // The state depends only on online time against the table's taskTime. A row whose time
            // is set is in state 1 until the online time reaches taskTime, then in state 2.
            if (Singleton<NewerRedCoinModel>.Instance.GetOnlineTime() < data.taskTime)
            {
                return 1;
            }
            return 2;
        }

        void WorkBtnEvent()
        {
            ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
            if (GetWorkState() == 0)
            {
                // Work cannot start while another work task is running or while a finished one is
                // still unclaimed.
                if (Singleton<NewerRedCoinModel>.Instance.IsWorking())
                {
                    Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch("正在打工中");
                }
                else
                {
                    if (Singleton<NewerRedCoinModel>.Instance.IsWorkCanRec())
                    {
                        Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch("请先领取奖励");
                        return;
                    }
                    // The request id sent to the server is index + 4.
                    NewerRedCoinMessage.Instance.SendWork(index + 4);
                }
            }
            else if (GetWorkState() == 2)
            {
                // The reward window receives the reward amount, the TASK video type and the same
                // index + 4 id that is used to start work.
                Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam() { UIName = UIDefine.Name.GetPaperCoin, ShowParams = new object[] { data.rewardNum, NewerRedCoinModel.VideoType.TASK, index + 4 } });
            }
        }

        /// <summary>
        /// The countdown manager holds this row's timer. Without this call, the timer keeps
        /// updating the row after it is hidden.
        /// </summary>
        public void OnHide()
        {
            Singleton<CountDownTimeManager>.Instance.RemoveFromTimeCalc("workcountdown" + index);
        }
    }
}
