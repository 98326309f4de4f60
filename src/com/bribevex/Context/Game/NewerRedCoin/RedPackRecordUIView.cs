/*
 * Records popup. Each time it is shown, it scales its Bg content from zero to full size over 0.3
 * seconds with DOTween, refreshes the record list and writes the app version text. CloseEvent
 * plays the close sound and asks UISignalManager to close this UI by name.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using HedgehogTeam.EasyTouch;
using DG.Tweening;

using strange.extensions.mediation.impl;
using com.bribevex.Common;
using com.bribevex.Context.UI;
using com.bribevex.SDK.UI;

namespace com.bribevex.Context.Game.NewerRedCoin
{
	public class RedPackRecordUIView : NewerRedCoinBaseUIView
    {
        #region Ui控件
        [AutoUIInject("Bg/CloseBtn")]
        public EventTriggerListener CloseBtn;
        [AutoUIInject("Bg")]
        public Transform Content;
        [AutoUIInject("Bg/ScrollRect")]
        public RecordScrollView RecordScrollRect;
        [AutoUIInject("Bg/Version")]
        public LinkImageText VersionText;
        #endregion

        #region 视图初始化
        protected override void InitAfterShow()
        {
            base.InitAfterShow();
            // The scale is set to zero before the tween so every show replays the pop-in instead
            // of starting from the last size.
            Content.localScale = Vector3.zero;
            Content.DOScale(1, 0.3f);
            Init();
        }
        private void Init()
        {
            RecordScrollRect.Refresh();
            VersionText.text = $"当前版本：{com.bribevex.Common.Version.GetAndroidAppVersion()}";
        }

        public void CloseEvent()
        {
            ManagerMediator.AudioManager.PlayAudio(AudioId.Close);
            Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(UIName);
        }
        #endregion
    }
}
