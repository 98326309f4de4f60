/*
 * Shows two pages, ball skins and table icons, and flips between them with wrap-around paging.
 * Each page has a scroll list and a coin button. A purchase checks gold, deducts the price and
 * draws a random unowned id from 1 to 5. It saves that id as owned and selected, then refreshes
 * the list and the price label. Both pages take their price from the same UnlockBallCostGold list,
 * indexed by how many of that kind are already owned. A rewarded video grants 150 of item 1.
 */
using com.bribevex.Common;
using com.bribevex.SDK;
using com.bribevex.SDK.UI;
using DanielLochner.Assets.SimpleScrollSnap;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace com.bribevex.Context.Game.Ball
{
    using com.bribevex.Activity;
    using com.bribevex.ChannelSDK;
    using com.bribevex.Context.Game3D;
    using com.bribevex.Context.Game3D.responder;
    using com.bribevex.Context.UI;
    using com.bribevex.SDK;
    using com.bribevex.SDK.UI;
    using DanielLochner.Assets.SimpleScrollSnap;
    using DG.Tweening;
    using UnityEngine;
    using UnityEngine.Events;
    using UnityEngine.UI;

    public class BallGeXingHuaUIView : BallBaseUIView
    {
        /// <summary>
        /// The number of pages FastBrowes cycles through. It has to match the cases handled in
        /// ChangeGeXingHua: 0 for balls, 1 for tables.
        /// </summary>
        private int _nums = 2;

        /// <summary>
        /// The current page. It is reset to 0 on each show, so the panel always opens on the ball
        /// page.
        /// </summary>
        private int _selectIndex;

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
        public BallScrollView BallView;

        [AutoUIInject("Panel/BallPanel/CoinButton")]
        public EventTriggerListener BallCoinButton;

        /// <summary>
        /// Uses the same path as BallCoinButton: the listener handles clicks, and this
        /// RectTransform is used to fade the button once it is disabled.
        /// </summary>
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

        protected override void InitAfterShow()
        {
            base.InitAfterShow();
            _selectIndex = 0;
            ChangeGeXingHua();
        }

        public void CostCoinToBall()
        {
            ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
            //提交解锁记录
            var cost = StringUtils.ToInt(Model.UnlockBallCostGold[Model.HaveBall.Count - 1]);
            // The price is UnlockBallCostGold[owned count - 1]. For example, owning 2 balls reads
            // index 1, the second price. This needs at least one ball already owned. If gold is
            // short, only a prompt is shown and nothing changes.
            if (Model.Gold < cost)
            {
                Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch(ManagerMediator.TextDict.GetString(TextDictType.GoldNoEnough));
                return;
            }
            // Deducts the price from item 1, the same item the coin video reward adds to.
            Model.AddItem(1, -cost, -1);
            //分发获取皮肤
            int getBallIndex = UnityEngine.Random.Range(1, 6);
            while (Model.HaveBall.Contains(getBallIndex))
            {
                getBallIndex = UnityEngine.Random.Range(1, 6);
            }

            // Applies the new skin to the 3D scene before saving it as owned and selected.
            Game3DModelLocator.Instance.resetBallSkin(getBallIndex, false);

            Model.SaveHaveBall(getBallIndex);
            Model.SaveSelectBall(getBallIndex);

            // The list is refreshed first, then the price is recomputed from the new owned count.
            // This can disable the button.
            RefreshBall();
            SetBallCoin();
        }

        public void CostCoinToTableIcon()
        {
            ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
            //提交解锁记录
            var cost = StringUtils.ToInt(Model.UnlockBallCostGold[Model.HaveTableIcon.Count - 1]);
            if (Model.Gold < cost)
            {
                Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch(ManagerMediator.TextDict.GetString(TextDictType.GoldNoEnough));
                return;
            }
            Model.AddItem(1, -cost, -1);
            //分发获取球台
            int getTableIndex = UnityEngine.Random.Range(1, 6);
            while (Model.HaveTableIcon.Contains(getTableIndex))
            {
                getTableIndex = UnityEngine.Random.Range(1, 6);
            }


            // Unlike the ball purchase, no 3D call is made here. The icon is only saved as owned
            // and selected.
            Model.SaveHaveTableIcon(getTableIndex);
            Model.SaveSelectTableIcon(getTableIndex);

            RefreshTableIcon();
            SetTableIconCoin();
        }

        public void ShowVideoEvent()
        {
            ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
            // Same video flow as the other ball views: with IsAndroidNextVersion the reward is
            // granted directly, and if no video is ready only a reload is requested.
            if (ConfigManager.AppInfoConfig.IsAndroidNextVersion())
            {
                ShowVideoSuccess();
                return;
            }
            if (IdiomSDKManager.isVideoReady(true))
            {
                IdiomSDKManager.ShowVideo(ShowVideoSuccess, ShowVideoFail, "", "");
            }
            else
            {
                IdiomSDKManager.reloadVideo();
            }
        }

        public void ShowVideoSuccess()
        {
            ImportedActivityModel.Instance.gameDetailData.TotalAdsWatched++;
            // Grants 150 of item 1 and reports it. The panel stays open, and the price labels are
            // not refreshed here.
            Model.AddItem(1, 150f, -1);
            AllSDKManager.RewardReport("rewardSuccess", "coin150");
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

        /// <summary>
        /// Wraps around in both directions. With _nums = 2, Next from page 1 goes to 0, and
        /// Previous from page 0 goes to 1.
        /// </summary>
        public void FastBrowes(bool isNext)
        {
            ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
            if (isNext)
            {
                if (_selectIndex + 1 < _nums)
                {
                    _selectIndex++;
                }
                else
                {
                    _selectIndex = 0;
                }
            }
            else
            {
                if (_selectIndex - 1 >= 0)
                {
                    _selectIndex--;
                }
                else
                {
                    _selectIndex = _nums - 1;
                }
            }
            ChangeGeXingHua();
        }

        private void ChangeGeXingHua()
        {
            // Only one panel is active at a time. The scroll view is initialized with this view on
            // every switch, then its price label is set. An index outside 0 and 1 changes nothing.
            switch (_selectIndex)
            {
                #region 皮肤

                case 0:
                    GameObjectHelper.SetActiveSilent(BallPanel, true);
                    GameObjectHelper.SetActiveSilent(TablePanel, false);
                    //填充数据
                    BallView.Init(this);
                    SetBallCoin();
                    break;
                #endregion
                #region 球台
                case 1:
                    GameObjectHelper.SetActiveSilent(BallPanel, false);
                    GameObjectHelper.SetActiveSilent(TablePanel, true);
                    //填充数据
                    TableIconView.Init(this);
                    SetTableIconCoin();
                    break;
                    #endregion
            }
        }

        private void SetBallCoin()
        {
            // Once more balls are owned than there are prices, the last price is shown and the
            // button is greyed and faded to 0.7 alpha. For example, with 4 prices, owning 5 balls
            // disables it, while owning 4 shows price index 3.
            if (Model.HaveBall.Count > Model.UnlockBallCostGold.Count)
            {
                BallCoinValue.text = Model.UnlockBallCostGold.Last();
                UIUtils.SetEventEnabled(BallCoinButton, false, null, "#D1D1D1");
                RectTransformHelper.MakeAlpha(BallCoinButtonRect, true, 0.7f);
            }
            else
            {
                BallCoinValue.text = Model.UnlockBallCostGold[Model.HaveBall.Count - 1];
            }

        }

        private void SetTableIconCoin()
        {
            // Same rule as SetBallCoin, counted by table icons but compared against the ball price
            // list.
            if (Model.HaveTableIcon.Count > Model.UnlockBallCostGold.Count)
            {
                TableIconCoinValue.text = Model.UnlockBallCostGold.Last();
                UIUtils.SetEventEnabled(TableCoinButton, false, null, "#D1D1D1");
                RectTransformHelper.MakeAlpha(TableCoinButtonRect, true, 0.7f);
            }
            else
            {
                TableIconCoinValue.text = Model.UnlockBallCostGold[Model.HaveTableIcon.Count - 1];
            }

        }
    }
}
