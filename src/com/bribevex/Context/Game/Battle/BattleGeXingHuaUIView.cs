/*
 * Drives a two-panel screen where the player spends gold on new balls or table icons, or watches a
 * video for gold. _selectIndex picks the visible panel; ChangeGeXingHua activates that panel,
 * initialises its scroll view with this view and refreshes its price label. A purchase charges
 * gold through the model, saves the new item as owned and selected, refreshes the scroll view and
 * then the price label, which turns the button off once the price list is used up.
 */
using System;
using com.bribevex.SDK;
using com.bribevex.ChannelSDK;
using com.bribevex.Common;
using com.bribevex.Context.UI;
using DiffMatchPatch;
using DG.Tweening;
using DragonBones;
using com.bribevex.SDK.UI;
using UnityEngine.UI;
using UnityEngine;

namespace com.bribevex.Context.Game.Battle
{
    public class BattleGeXingHuaUIView : BattleBaseUIView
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
        public BattleScrollView BallView;
        
        [AutoUIInject("Panel/BallPanel/CoinButton")]
        public EventTriggerListener BallCoinButton;
        
        [AutoUIInject("Panel/BallPanel/CoinButton")]
        public RectTransform BallCoinButtonRect;
        
        [AutoUIInject("Panel/BallPanel/CoinButton/Value")]
        public Text BallCoinValue;

        [AutoUIInject("Panel/TablePanel/ScrollView")]
        public BattleTableIconScrollView TableIconView;
        
        [AutoUIInject("Panel/TablePanel/CoinButton")]
        public EventTriggerListener TableCoinButton;
        
        [AutoUIInject("Panel/TablePanel/CoinButton")]
        public RectTransform TableCoinButtonRect;
        
        [AutoUIInject("Panel/TablePanel/CoinButton/Value")]
        public Text TableIconCoinValue;
        
        [AutoUIInject("Panel/VideoButton")]
        public EventTriggerListener VideoButton;
        
        /// <summary>
        /// Index of the visible panel: 0 for the ball panel, 1 for the table panel.
        /// </summary>
        private int _selectIndex;
        /// <summary>
        /// Number of panels FastBrowes cycles through; ChangeGeXingHua handles only indices 0 and
        /// 1.
        /// </summary>
        private int _nums = 2;
        protected override void InitAfterShow()
        {
            base.InitAfterShow();
            // Each showing starts on the ball panel.
            _selectIndex = 0;
            ChangeGeXingHua();
            
        }

        public void CostCoinToBall()
        {
            ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
            // The price entry is a string parsed to int and indexed by owned count minus one, so
            // HaveBall must hold at least one ball; for example, owning 2 balls reads entry 1.
            var cost = StringUtils.ToInt(Model.UnlockBallCostGold[Model.HaveBall.Count-1]);
            if (Model.Gold < cost)
            {
               Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch(ManagerMediator.TextDict.GetString(TextDictType.GoldNoEnough)); 
            }
            else
            {
                Model.AddItem(1,-cost);
                // The new ball's id is the owned count before saving, so owning 2 balls yields id
                // 2; the battle scene's skin is reset to it before the model saves it as owned and
                // selected.
                var num = Model.HaveBall.Count; 
                MonoSingleton<BattleManager>.Instance.ResetCubeSkin(num);
                Model.SaveHaveBall(num);
                Model.SaveSelectBall(num);
                RefreshBall();
                SetBallCoin();
            }
        }
        public void CostCoinToTableIcon()
        {
            ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
            // Table icon prices come from the same UnlockBallCostGold list, indexed by the number
            // of owned table icons minus one.
            var cost = StringUtils.ToInt(Model.UnlockBallCostGold[Model.HaveTableIcon.Count-1]);
            if (Model.Gold < cost)
            {
                Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch(ManagerMediator.TextDict.GetString(TextDictType.GoldNoEnough)); 
            }
            else
            {
                Model.AddItem(1,-cost);
                // Unity's integer Range excludes the upper bound, so ids are drawn from 1 to 5 and
                // redrawn while the drawn id is already owned.
                var num = UnityEngine.Random.Range(1, 6); 
                while (Model.HaveTableIcon.Contains(num) && Model.HaveTableIcon.Count < 6)
                {
                    num = UnityEngine.Random.Range(1, 6); 
                }
                Model.SaveHaveTableIcon(num);
                Model.SaveSelectTableIcon(num);
                RefreshTableIcon(); 
                
                SetTableIconCoin();
            }
        }
        public void ShowVideoEvent()
        {
            ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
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
            // Credits 150 of item 1, the same id that purchases deduct gold from, then reports the
            // reward.
            Model.AddItem(1,150f);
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

        public void FastBrowes(bool isNext)
        {
            ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
            // Paging wraps: with two panels, next from index 1 goes to 0, and previous from 0 goes
            // to 1.
            if (isNext)
            {
                if (_selectIndex + 1 < _nums)
                {
                    _selectIndex += 1;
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
                    _selectIndex -= 1;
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
            switch (_selectIndex)
            {
                case 0:
                    GameObjectHelper.SetActiveSilent(BallPanel,true);
                    GameObjectHelper.SetActiveSilent(TablePanel,false);
                    BallView.Init(this);
                    SetBallCoin();
                    break;
                case 1:
                    GameObjectHelper.SetActiveSilent(BallPanel,false);
                    GameObjectHelper.SetActiveSilent(TablePanel,true);
                    TableIconView.Init(this);
                    SetTableIconCoin();
                    break;
            }
        }

        private void SetBallCoin()
        {
            // Once more balls are owned than there are prices (for example, 4 balls with 3
            // prices), the label shows the last price and the button is greyed and disabled, which
            // keeps taps from reaching CostCoinToBall's Count-1 index past the list.
            if (Model.HaveBall.Count > Model.UnlockBallCostGold.Count)
            {
                BallCoinValue.text = ContainerUtils.Last(Model.UnlockBallCostGold);
                UIUtils.SetEventEnabled(BallCoinButton,false,null,"#D1D1D1");
                RectTransformHelper.MakeAlpha(BallCoinButtonRect,true);
            }
            else
            {
                // Otherwise the label shows the next price; for example, owning 3 balls against 3
                // prices reads the last entry at index 2.
                BallCoinValue.text = Model.UnlockBallCostGold[Model.HaveBall.Count-1];
            }
        }
        
        private void SetTableIconCoin()
        {
            // Same rule as SetBallCoin, counted by owned table icons against the shared price
            // list.
            if (Model.HaveTableIcon.Count > Model.UnlockBallCostGold.Count)
            {
                TableIconCoinValue.text = ContainerUtils.Last(Model.UnlockBallCostGold);
                UIUtils.SetEventEnabled(TableCoinButton,false,null,"#D1D1D1");
                RectTransformHelper.MakeAlpha(TableCoinButtonRect,true);

            }
            else
            {
                TableIconCoinValue.text = Model.UnlockBallCostGold[Model.HaveTableIcon.Count-1];
            }
        }
    }
}
