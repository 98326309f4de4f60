/*
 * Panel with two daily sign sections read from Model.playerInfo.intData. The ten-day row is driven
 * by cashSignDays and cashSignStatus; the seven-day row of DaySignElement slots by
 * redPackCoinSignDays and redPackCoinSignStatus. Showing it clears Model.isShowRedCoinView, and
 * hiding it sets the flag back. A sign click repeats the state checks, then calls
 * Model.ShowVideNormal, whose first callback records signState (10 or 7) and sends the matching
 * NewerRedCoinMessage request. The mediator's refresh signals redraw each section when dispatched.
 */
using UnityEngine;
using UnityEngine.UI;
using HedgehogTeam.EasyTouch;
using strange.extensions.mediation.impl;
using com.bribevex.Common;
using com.bribevex.Context.UI;
using com.bribevex.SDK.UI;
using com.bribevex.SDK;

namespace com.bribevex.Context.Game.NewerRedCoin
{
	public class SevenDaySignUIView : NewerRedCoinBaseUIView
    {
        #region Ui控件
        [AutoUIInject("Bg/Content/CloseBtn")]
        public EventTriggerListener CloseBtn;
        [AutoUIInject("Bg/Content/TenSign/SignBtn")]
        public EventTriggerListener TenSignBtn;
		[AutoUIInject("Bg/Content/SevenSign/SignBtn")]
		public EventTriggerListener SevenSignBtn;
		[AutoUIInject("Bg/Content/TenSign/DesBg/Text3")]
		public LinkImageText TenSignText;
		[AutoUIInject("Bg/Content/SevenSign/Day?",1,7)]
		public DaySignElement[] DayList;
		#endregion

	

		#region 视图初始化
		protected override void InitAfterShow()
        {
			base.InitAfterShow();
			Model.isShowRedCoinView = false;
			Init();
        }
		private void Init()
		{
			RefreshTenSign();
			RefreshSevenSign();
		}

		public void RefreshTenSign()
		{
			TenSignText.text = $"已连续签到{Model.playerInfo.intData.cashSignDays}/10天";
			// A status of 1 only disables the Button component and relabels it 已签到; the day count
			// doesn't disable it, so TenSignBtnEvent checks the count itself.
			if(Model.playerInfo.intData.cashSignStatus == 1)
			{
				TenSignBtn.GetComponent<Button>().enabled = false;
				TenSignBtn.transform.Find("Text").GetComponent<Text>().text = "已签到";
			}
			else
			{
				TenSignBtn.GetComponent<Button>().enabled = true;
				TenSignBtn.transform.Find("Text").GetComponent<Text>().text = "签到";
			}
		}
		public void RefreshSevenSign()
		{
			// Disabled when today's sign is done or all 7 days are signed.
			if(Model.playerInfo.intData.redPackCoinSignStatus == 1 || Model.playerInfo.intData.redPackCoinSignDays >= 7)
			{
				SevenSignBtn.GetComponent<Button>().enabled = false;
				SevenSignBtn.transform.Find("Text").GetComponent<Text>().text = "已签到";
			}
			else
			{
				SevenSignBtn.GetComponent<Button>().enabled = true;
				SevenSignBtn.transform.Find("Text").GetComponent<Text>().text = "签到";
			}

			// DayList element i gets day i + 1, so the first slot is day 1.
			for(int i = 0;i < DayList.Length;i++)
			{
				DayList[i].Refresh(i+1);
			}
		}

		public void TenSignBtnEvent()
		{
			// The day-count check comes before today's status, so reaching ten days always gives
			// this prompt.
			if(Model.playerInfo.intData.cashSignDays >= 10)
			{
				Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch("提现人数较多，排队申请中");
				return;
			}
			if(Model.playerInfo.intData.cashSignStatus == 1)
			{
				Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch("今日已签到");
				return;
			}
			Model.ShowVideNormal(()=>{
				Model.signState = 10;
				NewerRedCoinMessage.Instance.SendTenDaySign();
			},()=>{},"tensignvideo",NewerRedCoinModel.VideoType.NORMAL);
		}
		public void SevenSignBtnEvent()
		{
			// The same order applies here: 7 or more signed days outranks today's status.
			if(Model.playerInfo.intData.redPackCoinSignDays >= 7)
			{
				Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch("奖励已领取完毕");
				return;
			}
			else if(Model.playerInfo.intData.redPackCoinSignStatus == 1)
			{
				Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch("已签到");
				return;
			}
			// signState is set just before sending, inside the first callback; the second callback
			// does nothing.
			Model.ShowVideNormal(()=>{
				Model.signState = 7;
				NewerRedCoinMessage.Instance.SendSevenDaySign();
			},()=>{},"sevensignvideo",NewerRedCoinModel.VideoType.NORMAL);
		}

		public void CloseEvent()
		{
			ManagerMediator.AudioManager.PlayAudio(AudioId.Close);
			Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(UIName);
		}

		protected override void OnHide()
		{
			base.OnHide();
			Model.isShowRedCoinView = true;
		}
		#endregion
	}
}
