/*
 * Anti-addiction notice panel. When shown, it writes the tip text with the formatted end time. It
 * then registers a countdown under a fixed key that closes the panel once the remaining time runs
 * out. Hiding the panel removes that countdown as well, so a panel closed early gets no more
 * callbacks.
 */
using com.bribevex.Common;
using com.bribevex.Context.UI;
using com.bribevex.SDK;
using com.bribevex.SDK.UI;
using UnityEngine.UI;

namespace com.bribevex.Context.Game.Player
{
    /// <summary>
    /// 防沉迷UI
    /// </summary>
    public class AntiAddictionUIView : PlayerBaseUIView
    {
        /// <summary>
        /// 确定
        /// </summary>
        [AutoUIInject("Panel/Sure")]public EventTriggerListener Sure;
        
        /// <summary>
        /// 提示
        /// </summary>
        [AutoUIInject("Panel/Tip")]public Text Tip;

        /// <summary>
        /// This key names the countdown both where it is registered and where it is removed, so
        /// both places must use the same value.
        /// </summary>
        private string _timeKey = "AntiAddictionCountDown";

        protected override void InitAfterShow()
        {
            base.InitAfterShow();
            var endTime = AntiAddictionManager.Instance.EndTime;
            var endTimeFormat = SystemTimeManager.GetTimeYearMonthDayHourMinuteSecondFormat(endTime);
            LanguageManager.SetText(Tip, ManagerMediator.TextDict.GetString(TextDictType.AntiAddictionTip,endTimeFormat));
            //监听时间
            CountDownTimeManager.Instance.AddEveryDelegateToTimeCalc(_timeKey, AntiAddictionManager.Instance.RemainEndTime,
                t =>
                {
                    // The callback runs on each countdown step. Only when the remaining time
                    // reaches zero or below does it drop the timer and close this panel.
                    if (t <= 0)
                    {
                        CountDownTimeManager.Instance.RemoveFromTimeCalc(_timeKey);
                        Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(UIName);
                    }
                });
        }

        protected override void OnHide()
        {
            base.OnHide();
            // The timer is removed here too, so hiding the panel before the countdown ends leaves
            // no callback that would try to close it later.
            CountDownTimeManager.Instance.RemoveFromTimeCalc(_timeKey);
        }
    }
}
