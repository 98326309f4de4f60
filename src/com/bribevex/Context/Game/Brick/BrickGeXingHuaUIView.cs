/*
 * Drives a two-page customisation panel, one page for ball skins and one for table icons, each
 * with a scroll view and a gold-priced unlock button. Left and Right cycle the page index, and
 * ChangeGeXingHua shows the matching page, initialises its scroll view and sets its price.
 * Unlocking spends gold through the model, saves the new item as owned and selected, then
 * refreshes the list and price. A rewarded video grants gold.
 */
using com.bribevex.ChannelSDK;
using com.bribevex.Common;
using com.bribevex.Context.UI;
using com.bribevex.SDK;
using com.bribevex.SDK.UI;
using UnityEngine;
using UnityEngine.UI;

namespace com.bribevex.Context.Game.Brick
{
	public class BrickGeXingHuaUIView : BrickBaseUIView
	{
		[AutoUIInject("Panel/Close")]
		public EventTriggerListener Quit;

		[AutoUIInject("Panel/Left")]
		public EventTriggerListener Left;

		[AutoUIInject("Panel/Right")]
		public EventTriggerListener Right;

		[AutoUIInject("Panel/BallPanel")]
		public GameObject BallPanel;

		[AutoUIInject("Panel/TablePanel")]
		public GameObject TablePanel;

		[AutoUIInject("Panel/BallPanel/ScrollView")]
		public BrickScrollView BallView;

		[AutoUIInject("Panel/BallPanel/CoinButton")]
		public EventTriggerListener BallCoinButton;

		[AutoUIInject("Panel/BallPanel/CoinButton")]
		public RectTransform BallCoinButtonRect;

		[AutoUIInject("Panel/BallPanel/CoinButton/Value")]
		public Text BallCoinValue;

		[AutoUIInject("Panel/TablePanel/ScrollView")]
		public TableIconScrollView TableIconView;

		[AutoUIInject("Panel/TablePanel/CoinButton")]
		public EventTriggerListener TableCoinButton;

		[AutoUIInject("Panel/TablePanel/CoinButton")]
		public RectTransform TableCoinButtonRect;

		[AutoUIInject("Panel/TablePanel/CoinButton/Value")]
		public Text TableIconCoinValue;

		[AutoUIInject("Panel/VideoButton")]
		public EventTriggerListener VideoButton;

		/// <summary>
		/// Number of pages; FastBrowes wraps the index within 0 to _nums - 1.
		/// </summary>
		private int _nums = 2;
		private int _selectIndex;

		protected override void InitAfterShow()
		{
			base.InitAfterShow();

			_selectIndex = 0;

			ChangeGeXingHua();
		}

		public void CostCoinToBall()
		{
			ManagerMediator.AudioManager.PlayAudio(AudioId.Button);

			// The price list is indexed by owned count minus one, so owning 1 ball charges entry 0
			// and owning 3 charges entry 2.
			var value = Model.UnlockBallCostGold[Model.HaveBall.Count - 1].ToInt();
			if (Model.Gold < value)
			{
				Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch(ManagerMediator.TextDict.GetString(TextDictType.GoldNoEnough));
				return;
			}

			Model.AddItem(1, -value, -1);
			// Read before SaveHaveBall, so owning 2 balls makes the new ball index 2; the cube
			// skin is switched to it before it is saved as owned and selected.
			var newIndex = Model.HaveBall.Count;
			MonoSingleton<BrickManager>.Instance.ResetCubeSkin(newIndex);
			Model.SaveHaveBall(newIndex);
			Model.SaveSelectBall(newIndex);
			RefreshBall();
			SetBallCoin();
		}

		public void CostCoinToTableIcon()
		{
			ManagerMediator.AudioManager.PlayAudio(AudioId.Button);

			// Table icons are priced from the same list as balls, by owned icon count.
			var value = Model.UnlockBallCostGold[Model.HaveTableIcon.Count - 1].ToInt();
			if (Model.Gold < value)
			{
				Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch(ManagerMediator.TextDict.GetString(TextDictType.GoldNoEnough));
				return;
			}

			// Checked after the gold test, so no gold is taken once every icon in the scroll view
			// is owned.
			if (Model.HaveTableIcon.Count >= TableIconView.ElementCount()) return;
			Model.AddItem(1, -value, -1);
			// Integer Random.Range excludes its upper bound, so picks are 1 to 5; the loop rerolls
			// until it finds an id not yet owned.
			var newIndex = Random.Range(1, 6);
			while (Model.HaveTableIcon.Contains(newIndex)) newIndex = Random.Range(1, 6);
			Model.SaveHaveTableIcon(newIndex);
			Model.SaveSelectTableIcon(newIndex);
			RefreshTableIcon();
			SetTableIconCoin();
		}

		public void ShowVideoEvent()
		{
			ManagerMediator.AudioManager.PlayAudio(AudioId.Button);

			if (IdiomSDKManager.isVideoReady(true))
			{
				IdiomSDKManager.ShowVideo(ShowVideoSuccess, ShowVideoFail);
			}
			else
			{
				IdiomSDKManager.reloadVideo();
			}
		}

		public void ShowVideoSuccess()
		{
			// Gives 150 through AddItem with item id 1, the same id the unlock costs are charged
			// to.
			Model.AddItem(1, 150);
			ChannelSDK.AllSDKManager.RewardReport("rewardSuccess", "coin150");
		}

		public void ShowVideoFail()
		{
		}

		public void RefreshBall()
		{
			BallView.RefreshAll();
		}

		public void RefreshTableIcon()
		{
			TableIconView.RefreshAll();
		}

		public void FastBrowes(bool isNext)
		{
			ManagerMediator.AudioManager.PlayAudio(AudioId.Button);

			// With _nums of 2, Right from page 1 wraps to 0 and Left from page 0 wraps to 1.
			if (isNext)
			{
				if (_selectIndex + 1 < _nums) _selectIndex++;
				else _selectIndex = 0;
			}
			else
			{
				if (_selectIndex - 1 >= 0) _selectIndex--;
				else _selectIndex = _nums - 1;
			}
			ChangeGeXingHua();
		}

		private void ChangeGeXingHua()
		{
			switch (_selectIndex)
			{
				case 0:

					GameObjectHelper.SetActiveSilent(BallPanel, true);
					GameObjectHelper.SetActiveSilent(TablePanel, false);
					BallView.Init(this);
					SetBallCoin();
					break;
				case 1:
					GameObjectHelper.SetActiveSilent(BallPanel, false);
					GameObjectHelper.SetActiveSilent(TablePanel, true);
					TableIconView.Init(this);
					SetTableIconCoin();
					break;
			}
		}

		private void SetBallCoin()
		{
			// When more items are owned than prices exist, the last price is shown, the button's
			// events are disabled and MakeAlpha(true, 0.7f) is applied. With 3 prices, owning 4
			// reaches this branch, while owning 3 shows entry 2.
			if (Model.HaveBall.Count > Model.UnlockBallCostGold.Count)
			{
				BallCoinValue.text = Model.UnlockBallCostGold.Last();
				BallCoinButton.SetEventEnabled(false);
				BallCoinButtonRect.MakeAlpha(true, 0.7f);
			}
			else
			{
				BallCoinValue.text = Model.UnlockBallCostGold[Model.HaveBall.Count - 1];
			}
		}

		private void SetTableIconCoin()
		{
			if (Model.HaveTableIcon.Count > Model.UnlockBallCostGold.Count)
			{
				TableIconCoinValue.text = Model.UnlockBallCostGold.Last();
				TableCoinButton.SetEventEnabled(false);
				TableCoinButtonRect.MakeAlpha(true, 0.7f);
			}
			else
			{
				TableIconCoinValue.text = Model.UnlockBallCostGold[Model.HaveTableIcon.Count - 1];
			}
		}
	}
}
