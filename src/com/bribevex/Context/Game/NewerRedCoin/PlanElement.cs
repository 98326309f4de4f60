/*
 * Renders one row of a task list from a table row and the player's task progress, and turns a
 * click on its button into navigation, a prompt or a reward screen. Refresh must run first: it
 * stores the 1-based row index and the table row. TaskBtnEvent later reads both. It matches the
 * row to the player's task entry at position index - 1. The status of that entry (0, 1 or 2) picks
 * both what the row shows and what a click does.
 */
using com.bribevex.Common;
using com.bribevex.Context.Game.NewerRedCoin;
using com.bribevex.Context.UI;
using com.bribevex.SDK;
using com.bribevex.SDK.UI;
using UnityEngine;
using UnityEngine.UI;

namespace com.bribevex.Context.Game.NewerRedCoin
{
    public class PlanElement : AutoInjectUI
    {
        [AutoUIInject("Icon/Task")]
        public Image Icon;
        [AutoUIInject("Con")]
        public LinkImageText ConText;
        [AutoUIInject("Num")]
        public LinkImageText Num;
        [AutoUIInject("WorkBtn/Text")]
        public LinkImageText TaskNum;
        [AutoUIInject("WorkBtn/RedDot")]
        public GameObject RedDot;    
        [AutoUIInject("WorkBtn")]
        public EventTriggerListener TaskBtn;

        /// <summary>
        /// Table row loaded by Refresh; TaskBtnEvent reads its rewardNum when it opens the reward
        /// screen, so Refresh must run before any click.
        /// </summary>
        private TableTemplatePiggyBankTask data;
        private int index;
        /// <summary>
        /// _index is used both as the table row id and, minus one, as the position in taskList, so
        /// row 1 pairs with taskList[0].
        /// </summary>
        public void Refresh(int _index)
        {
            index = _index;
            data = ManagerMediator.DataManager.GetTableData<TableTemplatePiggyBankTask>(_index);
            SetIcon();
            ConText.text = data.name;
            Num.text = data.rewardNum.ToString();
            // With no task data yet, the counter shows zero progress against the table target, for
            // example "0/5" when taskNum is 5, and the red dot stays hidden.
            if (Singleton<NewerRedCoinModel>.Instance.playerInfo.taskList.Count == 0)
            {
                TaskNum.text = string.Format("{0}/{1}", 0,data.taskNum);
                GameObjectHelper.SetActiveSilent(RedDot, false);
            }
            else if(Singleton<NewerRedCoinModel>.Instance.playerInfo.taskList[_index -1].status == 2)
            {
                // Status 2 replaces the counter with a fixed label and hides the dot, whatever the
                // count is.
                TaskNum.text = "已领取";
                GameObjectHelper.SetActiveSilent(RedDot, false);
            }
            else
            {
                // Any other status shows count/taskNum; the red dot is lit only when the status is
                // exactly 1.
                TaskNum.text = string.Format("{0}/{1}", Singleton<NewerRedCoinModel>.Instance.playerInfo.taskList[_index - 1].count,data.taskNum);
                GameObjectHelper.SetActiveSilent(RedDot, Singleton<NewerRedCoinModel>.Instance.playerInfo.taskList[_index -1].status == 1);
            }
            
            // Assigning the delegate, not adding to it, replaces any handler from an earlier
            // Refresh, so refreshing a row many times still runs one action per click.
            TaskBtn.OnClickDelegate = (go, data) =>
            {
                TaskBtnEvent();
            };
        }

        /// <summary>
        /// Task types not listed in the switch leave the icon's current sprite unchanged.
        /// </summary>
        private void SetIcon()
        {
            switch (data.taskType)
            {
                case NewerRedCoinModel.TaskType.RECEIVE_VIDEO_MONEY:
                    RSpriteLoader.SetSprite(Icon,SpriteId.Image_RenWu_ShiPing);
                    return;
                case NewerRedCoinModel.TaskType.DO_WORK:
                    RSpriteLoader.SetSprite(Icon,SpriteId.Image_RenWu_DaGong);
                    return;
                case NewerRedCoinModel.TaskType.PASS_LEVEL:
                    RSpriteLoader.SetSprite(Icon,SpriteId.Image_RenWu_TongGuan);
                    return;
                case NewerRedCoinModel.TaskType.USE_PROP:
                    RSpriteLoader.SetSprite(Icon,SpriteId.Image_RenWu_FuLi);
                    return;
            }
        }
        
        private void TaskBtnEvent()
        {
            ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
            // An empty task list is treated like status 0. In both cases the click routes by row
            // index: 1 only closes the plan screen, 2 also opens the work screen, and 3 or higher
            // also closes the wallet screen.
            if (Singleton<NewerRedCoinModel>.Instance.playerInfo.taskList.Count == 0 || Singleton<NewerRedCoinModel>.Instance.playerInfo.taskList[index -1].status == 0)
            {
                if (index == 1)
                {
                    Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(UIDefine.Name.Plan);
                }
                else if (index == 2)
                {
                    Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(UIDefine.Name.Plan);
                    Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam()
                    {
                        UIName = UIDefine.Name.Work
                    });
                }
                else if (index == 3)
                {
                    Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(UIDefine.Name.Plan);
                    Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(UIDefine.Name.Wallet);
                }
                else
                {
                    Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(UIDefine.Name.Plan);
                    Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(UIDefine.Name.Wallet);
                }
            }
            else if (Singleton<NewerRedCoinModel>.Instance.playerInfo.taskList[index - 1].status == 2)
            {
                // Status 2 only shows a prompt and opens nothing.
                Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch("奖励已领取");
            }
            else
            {
                // Any other status (for example 1) opens the reward screen. It passes the table
                // reward, the TASK video type and this row's index, in that order.
                Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam()
                {
                    UIName = UIDefine.Name.GetPaperCoin,
                    ShowParams = new object[]
                    {
                        data.rewardNum, NewerRedCoinModel.VideoType.TASK,index
                    }
                });
            }
        }
    }
}
