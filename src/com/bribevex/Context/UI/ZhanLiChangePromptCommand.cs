/*
 * Merges ZhanLi change prompts: each command adds its change to a static running sum and restarts
 * one shared delayed task, so changes arriving within the delay show as one prompt. When the delay
 * runs out, the task clears itself, opens the ZhanLiChangePrompt effect and fills it with the
 * summed change and the latest total.
 */
using com.bribevex.Common;
using com.bribevex.SDK;
using com.bribevex.SDK.Audio;
using com.bribevex.SDK.UI;
using strange.extensions.command.impl;
using UnityEngine;
using UnityEngine.UI;

namespace com.bribevex.Context.UI
{
    /// <summary>
    /// 战力变化提示
    /// </summary>
    public class ZhanLiChangePromptCommand : UIBaseCommand
    {
        public class CommandParam
        {
            /// <summary>
            /// 总价值
            /// </summary>
            public int TotalValue;
            /// <summary>
            /// 改变的价值
            /// </summary>
            public int ChangeValue;
            /// <summary>
            /// 延遟时间
            /// </summary>
            public float DelayTime;
        }

        private const string StringName = "ZhanLiChangePromptCommand";
        /// <summary>
        /// Static fields are shared by every command instance; a non-null queue means a prompt is
        /// still waiting.
        /// </summary>
        private static TaskQueue _taskQueue;
        /// <summary>
        /// 当前这组播放临时值
        /// </summary>
        private static int _totalZhanLiChangeValue;

        [Inject]
        public CommandParam Param { get; set; }

        public override void Execute()
        {
            if (null != _taskQueue)
            {
                // For example, +50 then -20 inside the delay: the first command sets the sum to
                // 50, and the second destroys the waiting queue and makes the sum 30, so one
                // prompt shows +30.
                ManagerMediator.TaskQueueManager.DestroyObjectImmediately(_taskQueue);
                _totalZhanLiChangeValue += Param.ChangeValue;
            }
            else
            {
                _totalZhanLiChangeValue = Param.ChangeValue;
            }
            // The delay and, through Refresh, TotalValue are read from this latest command's
            // Param, not from earlier ones.
            _taskQueue = ManagerMediator.TaskQueueManager.Create(StringName).AddTaskQueue(null, () =>
            {
                // Clearing the queue first makes the next command start a fresh sum. The sum is
                // copied into a local because Play's callback may run after a new command has
                // reset it.
                _taskQueue = null;
                int zhanLiChangeValue = _totalZhanLiChangeValue;
                ManagerMediator.UIDynamicEffectManager.Open(UIDynamicEffectName.ZhanLiChangePrompt).Play(viewGameObject => Refresh(viewGameObject, zhanLiChangeValue));
            }, () => Param.DelayTime, null);
            _taskQueue.Start();
        }

        private void Refresh(GameObject viewGameObject, int zhanLiChangeValue)
        {
            if (null == viewGameObject)
            {
                return;
            }
            RectTransform rectTransform = viewGameObject.transform.Find("PanelOffset/Background") as RectTransform;
            if (null == rectTransform)
            {
                return;
            }
            AutoPlayAudio autoPlayAudio = rectTransform.gameObject.GetComponent<AutoPlayAudio>();
            if (null == autoPlayAudio)
            {
                LogManager.LogError("autoPlayAudio == null");
                return;
            }
            // The attached audio plays only for a gain; a zero or negative change disables it.
            autoPlayAudio.enabled = zhanLiChangeValue > 0;
            Transform zhanLiElementTransform = rectTransform.Find("TotalZhanLi");
            if (null == zhanLiElementTransform)
            {
                return;
            }
            Transform zhancLiChangedAddElementTransform = rectTransform.Find("AddZhanLi");
            if (null == zhancLiChangedAddElementTransform)
            {
                return;
            }
            Transform zhancLiChangedDecreaseElementTransform = rectTransform.Find("DecreaseZhanLi");
            if (null == zhancLiChangedDecreaseElementTransform)
            {
                return;
            }
            Text zhanLiElement = zhanLiElementTransform.GetComponent<Text>();
            if (null == zhanLiElement)
            {
                return;
            }
            Text zhanLiChangedAddElement = zhancLiChangedAddElementTransform.GetComponent<Text>();
            if (null == zhanLiChangedAddElement)
            {
                return;
            }
            Text zhancLiChangedDecreaseElement = zhancLiChangedDecreaseElementTransform.GetComponent<Text>();
            if (null == zhancLiChangedDecreaseElement)
            {
                return;
            }

            zhanLiElement.text = Param.TotalValue.ToString();
            if (zhanLiChangeValue > 0)
            {
                GameObjectHelper.SetActiveSilent(zhanLiChangedAddElement.gameObject, true);
                GameObjectHelper.SetActiveSilent(zhancLiChangedDecreaseElement.gameObject, false);
                zhanLiChangedAddElement.text = zhanLiChangeValue.ToString();
            }
            else
            {
                // A change of 0 also lands here and shows 0 on the decrease label.
                GameObjectHelper.SetActiveSilent(zhanLiChangedAddElement.gameObject, false);
                GameObjectHelper.SetActiveSilent(zhancLiChangedDecreaseElement.gameObject, true);
                zhancLiChangedDecreaseElement.text = (-zhanLiChangeValue).ToString();
            }
        }
    }
}
