/*
 * Shows the dividend activity summary. On show the root and every recruit row are hidden, and the
 * view stays hidden until DividSetItemSignal, wired by DividendUIMediator, calls SetItem with a
 * GCDailyBonus. SetItem turns the root on, writes the amounts, counts and progress bar, and fills
 * one recruit row per rank entry from the rank table. The four event methods are the targets the
 * mediator maps to the close, help and recruit buttons; each plays a sound and dispatches a UI
 * signal.
 */
using com.bribevex.Common;
using com.bribevex;
using UnityEngine.UI;
using com.bribevex.UI.Helper;
using com.bribevex.SDK.UI;
using com.bribevex.Context.Game.Activity;
using com.bribevex.Context.UI;
using com.bribevex.ChannelSDK;
using com.bribevex.SDK;
using LitJson;
using UnityEngine;

//EncodeStart
public class DividendUIView : ActivityBaseUIView
{
	[AutoUIInject("Close")]
	public EventTriggerListener Quit;
	[AutoUIInject("AdIncome/QuestionAd")]
	public EventTriggerListener QuestionAd;
	[AutoUIInject("XinDividend/QuestionDiv")]
	public EventTriggerListener QuestionDiv;
	[AutoUIInject("Process/Bg")]
	public EventTriggerListener btnGetXingScrp;
	
	[AutoUIInject("AdIncome/AdTitle/txAdTitle")]
	public Text txAdTitle;
	[AutoUIInject("AdIncome/YDayIc/tips/txAdTip")]
	public Text txAdTip;
	[AutoUIInject("AdIncome/HstyIc/tips/txhsTip")]
	public Text txhsTip;
	
	[AutoUIInject("XinDividend/DividTitle/txDividendTitle")]
	public Text txDividendTitle;
	[AutoUIInject("AdIncome/YDayIc/txYDayIc")]
	public Text txYDayIc;
	[AutoUIInject("AdIncome/HstyIc/txHstyIc")]
	public Text txHstyIc;
	[AutoUIInject("XinDividend/DividendIc/txDividendIc")]
	public Text txDividendIc;
	[AutoUIInject("XinDividend/txTotalNum")]
	public Text txTotalNum;
	[AutoUIInject("XinDividend/txTodayIcNum")]
	public Text txTOutNum;
	[AutoUIInject("XinDividend/txTodayDIcNum")]
	public Text txTdOutNum;
	
	[AutoUIInject("Process/txProcess")]
	public Text txProcess;
	[AutoUIInject("Process/Mask")]
	public RectTransform imgProcessMask;

	[AutoUIInject("GetXingElementView (?)", 1, 3)]
	public CarGetXingElementView[] getXingViews;
	
	/// <summary>
	/// Width of the progress mask, read just before each SetProgress call and used as the width for
	/// 100 percent.
	/// </summary>
	private float processFullWidth;
	
	protected override void InitAfterShow()
	{
		base.InitAfterShow();
		// Kept hidden until SetItem supplies data, so the panel is not shown without data.
		this.transform.gameObject.SetActiveSilent(false);
		Init();
	}
	
	public void Init()
	{
		System.Array.ForEach(getXingViews, g =>
		{
			g.RectTransform.gameObject.SetActiveSilent(false);
		});
	}
	
	public void SetItem(GCDailyBonus data)
	{
		this.transform.gameObject.SetActiveSilent(true);
		// The yesterday and history amounts are formatted to two decimals and then passed through
		// the Yuan text template; the bonus line below gets only the two decimals.
		txYDayIc.text = ToYuan(data.yesterdayBonus.ToString("f2"));
		txHstyIc.text = ToYuan(data.historyBonus.ToString("f2"));
		txDividendIc.text = data.bonus.ToString("f2");
		txTotalNum.text = data.bonusPerson.ToString();
		txTOutNum.text = data.newPerson.ToString();
		txTdOutNum.text = data.waitPerson.ToString();

		processFullWidth = imgProcessMask.rect.width;
		// bonusProgress is on a 0 to 100 scale against the full width; for example, 37.5 fills
		// part of the bar and gives the text 37.50% below.
		imgProcessMask.SetProgress(data.bonusProgress, 100, processFullWidth);

		txProcess.text = data.bonusProgress.ToString("f2")+"%";

		// newRankList must not be longer than getXingViews. Row i shows entry i, and rows past the
		// list's length are not touched.
		for (int i = 0; i < data.newRankList.Length; i++)
		{
			var element = getXingViews[i];
			element.Transform.gameObject.SetActiveSilent(true);
			var tab = ManagerMediator.DataManager.GetTableData<TableTemplateRankList>(data.newRankList[i].id);
			element.Reflush(tab);
		}
	}
	
	private string ToYuan(object obj)
	{
		return ManagerMediator.TextDict.GetString(TextDictType.Yuan, obj);
	}
	
	public void QuitEvent()
	{
		ManagerMediator.AudioManager.PlayAudio(AudioId.Close);
		Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(UIName);
	}
	
	public void QuesDivEvent()
	{
		ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
		Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam { UIName = UIDefine.Name.DividendScrp });
	}
	
	public void QuesAdEvent()
	{
		ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
		Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam { UIName = UIDefine.Name.AdScrp });
	}
	
	public void GetXingScrpEvent()
	{
		ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
		Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam { UIName = UIDefine.Name.GetXingScrp });
	}
}
//EncodeEnd
