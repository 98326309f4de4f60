/*
 * Queues top-of-screen notices and shows them one at a time. Each execution appends the injected
 * text to the model's shared queue. If the notice panel is already active the entry just waits;
 * otherwise the head entry is shown. Showing slides the panel in and starts a named countdown.
 * When the countdown ends the panel slides out, and then either the panel is hidden on an empty
 * queue or the next entry is shown 0.2 later.
 */
using System.Linq;
using com.bribevex.Common;
using com.bribevex.SDK;
using UnityEngine;
using UnityEngine.UI;

namespace com.bribevex.Context.Game.GuangBo
{
    /// <summary>
    /// 顶部公告
    /// </summary>
    public class TopNoticeCommand : GuangBoBaseCommand
    {
        #region Overrides of CommandBase

        [Inject]
        public string Content { get; set; }
        public int time=0;
        private Tween tween;
        public override void Execute()
        {
            TopNoticeObject topNoticeObject = new TopNoticeObject();
            topNoticeObject._content = Content;
            Model._topNoticeObject.Enqueue(topNoticeObject);
            // An active panel means an earlier countdown is still running, and it will take this
            // entry from the shared queue.
            if (null != UIModel.TopNotice && UIModel.TopNotice.gameObject.activeSelf) return; //正在显示，排队等候
            refTopNoticeInfo(Model._topNoticeObject.Count);
        }

        public void refTopNoticeInfo(int count)
        {
            if (null!= UIModel.TopNotice)
            {
                // Removing the named timer first keeps only one "TopNoticeCommand" countdown
                // alive.
                Singleton<CountDownTimeManager>.Instance.RemoveFromTimeCalc(
                   "TopNoticeCommand");
                tween = UIModel.TopNotice.GetComponentInChildren<Tween>(true);
                if (tween == null)
                {
                    LogManager.LogError("tween == null");
                    return;
                }
                TopNoticeObject _topNoticeObject =Model._topNoticeObject.FirstOrDefault();
                if (_topNoticeObject == null) return;
                UIModel.TopNotice.InitUiInfo(_topNoticeObject._content);

          
                GameObjectHelper.SetActiveSilent(UIModel.TopNotice.gameObject, true);
                tween.KillActing();
                tween.TweenData.Time = 0.2f;
                // Slides the panel's y from 150 down to 10 in 0.2.
                tween.TweenData.From = new Vector4(0, 150, 0, 0);
                tween.TweenData.To = new Vector4(0, 10, 0, 0);
                tween.PerformActing();
                // count is the queue size before this dequeue. With three queued notices the first
                // two get 2 each and the last gets 5.
                time = count == 1?5:2;
                count--;
                // The head is removed only after its content has been put on the panel.
                Model._topNoticeObject.Dequeue();
                Singleton<CountDownTimeManager>.Instance.AddEveryDelegateToTimeCalc(
                   "TopNoticeCommand", time, delegate(int pTime)
                   {
                       if (pTime <= 0)
                       {
                           tween.KillActing();
                           tween.TweenData.Time = 0.2f;
                           tween.TweenData.From = new Vector4(0, 10, 0, 0);
                           tween.TweenData.To = new Vector4(0, 150, 0, 0);
                           tween.PerformActing();
                      
                           // The slide-out starts first; the queue is then checked to decide
                           // whether to hide the panel or continue.
                           if (Model._topNoticeObject.Count <= 0)
                           {
                               Singleton<CountDownTimeManager>.Instance.RemoveFromTimeCalc(
                                  "TopNoticeCommand");
                               GameObjectHelper.SetActiveSilent(UIModel.TopNotice.gameObject, false);
                               return;
                           }
                           // This delay equals the 0.2 slide-out time, so the next notice slides
                           // in after the current one has left.
                           ManagerMediator.TaskQueueManager.DelayAction(delegate
                           {
                               refTopNoticeInfo(Model._topNoticeObject.Count);
                           }, 0.2f);

                          
                       }
                   });
            }
           
        }

        #endregion
    }
}
