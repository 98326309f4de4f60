/*
 * Shows a client-created marquee line. The injected text goes into the marquee's Text, and the
 * model turns that text's preferred width into both the tween duration and the scroll distance.
 * The tween then starts, and its stop handler hides the marquee again. Nothing happens while
 * UIModel.GuangBoColumn is null; a missing Tween or Text child is logged and aborts.
 */
using com.bribevex.Common;
using com.bribevex.SDK;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;

namespace com.bribevex.Context.Game.GuangBo
{
    /// <summary>
    /// 跑马灯 - 客户端创建
    /// </summary>
    public class GuangBoColumnCommand : GuangBoBaseCommand
    {
        /// <summary>
        /// 消息内容
        /// </summary>
        [Inject]
        public string Content { get; set; }

        #region Overrides of CommandBase

        public override void Execute()
        {
            if (null != UIModel.GuangBoColumn)
            {
                Tween tween = UIModel.GuangBoColumn.GetComponentInChildren<Tween>(true);
                if (tween == null)
                {
                    LogManager.LogError("tween == null");
                    return;
                }


                Text text = UIModel.GuangBoColumn.GetComponentInChildren<Text>(true);
                if (null == text)
                {
                    LogManager.LogError("null == text");
                    return;
                }

                text.text = Content;

                // The width is truncated to an int and drives both values below, so a longer text
                // gets its own duration and travel distance from the model.
                int length = (int)text.preferredWidth;

                tween.TweenData.Time = Model.GuangBoCDTime(length);
                // Only x moves: To is From shifted left by the model's move length, e.g. From x=0
                // with a move length of 500 gives To x=-500.
                tween.TweenData.To = tween.TweenData.From - new Vector4(Model.GetMoveLength(length), 0, 0, 0);
            
                tween.PerformActing();

                // Clearing first keeps repeated executions on the same tween from stacking several
                // stop handlers.
                tween.OnStop.RemoveAllListeners();
                tween.OnStop.AddListener(delegate
                {
                    GameObjectHelper.SetActiveSilent(UIModel.GuangBoColumn, false);
                    tween.KillActing();

                });
                GameObjectHelper.SetActiveSilent(UIModel.GuangBoColumn, true);
            }
        }

        #endregion

    }
}
