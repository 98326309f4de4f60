/*
 * One row of the wallet withdrawal list. Refresh reads the model row at the one-based index minus
 * one. It sets the level and amount labels and picks an enabled or disabled button sprite from the
 * player's current level. It also wires the button to CashBtnEvent. Only row 1 can start a
 * withdrawal request, and only if its index is not already in the player's payment list. Other
 * rows that meet the level only show a prompt.
 */
using UnityEngine.UI;
using com.bribevex.Common;
using com.bribevex.SDK;
using com.bribevex.SDK.UI;
using com.bribevex.Context.UI;

namespace com.bribevex.Context.Game.NewerRedCoin
{
    public class WalletElement : AutoInjectUI
    {
        [AutoUIInject(new[] { "Icon/Level" })] public LinkImageText Level;
        [AutoUIInject(new[] { "CashBtn" })] public Image Icon;
        [AutoUIInject(new[] { "CashBtn" })] public EventTriggerListener CashBtn;
        [AutoUIInject(new[] { "CashBtn/Text" })] public LinkImageText CashText;

        private WalletUIView walletView;
        private int index;

        /// <summary>
        /// Caches the view and index so CashBtnEvent can use them later. _index is one-based, so
        /// row 1 reads walletCashData[0].
        /// </summary>
        public void Refresh(WalletUIView _walletView, int _index)
        {
            walletView = _walletView;
            index = _index;
            Level.text = $"{Singleton<NewerRedCoinModel>.Instance.walletCashData[_index - 1].level}级";
            CashText.text = $"提现{Singleton<NewerRedCoinModel>.Instance.walletCashData[_index - 1].money}元";

            // The button looks enabled once the player's level reaches the row's level. For
            // example, player level 3 against row level 2 gives Buttun_01, and against row level 5
            // gives Buttun_02.
            if (Singleton<NewerRedCoinModel>.Instance.playerInfo.intData.paperMoneyLevel >= Singleton<NewerRedCoinModel>.Instance.walletCashData[_index - 1].level)
            {
                RSpriteLoader.SetSprite(Icon, SpriteId.Buttun_01);
            }
            else
            {
                RSpriteLoader.SetSprite(Icon, SpriteId.Buttun_02);
            }
            // Only row 1 checks paymentList. If that index is in the list, the sprite and label
            // change to the already-withdrawn state.
            if (_index == 1)
            {
                for (int i = 0; i < Singleton<NewerRedCoinModel>.Instance.playerInfo.intListData.paymentList.Count; i++)
                {
                    if (_index == Singleton<NewerRedCoinModel>.Instance.playerInfo.intListData.paymentList[i])
                    {
                        CashText.text = "已提现";
                        RSpriteLoader.SetSprite(Icon, SpriteId.Buttun_02);
                        break;
                    }
                }
            }
            // Setting the delegate replaces any earlier one, so a reused row does not pile up
            // handlers.
            CashBtn.OnClickDelegate = (go, data) =>
            {
                CashBtnEvent();
            };
        }

        void CashBtnEvent()
        {
            ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
            // Checks are made in this order: level reached, then row 1, then not already paid.
            // Each failure ends in a prompt instead of a request.
            if (Singleton<NewerRedCoinModel>.Instance.playerInfo.intData.paperMoneyLevel >= Singleton<NewerRedCoinModel>.Instance.walletCashData[index - 1].level)
            {
                if (index == 1)
                {
                    for (int i = 0; i < Singleton<NewerRedCoinModel>.Instance.playerInfo.intListData.paymentList.Count; i++)
                    {
                        if (index == Singleton<NewerRedCoinModel>.Instance.playerInfo.intListData.paymentList[i])
                        {
                            Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch("已提现");
                            return;
                        }
                    }
                    // The withdrawal type is stored on the model before the request is sent.
                    Singleton<NewerRedCoinModel>.Instance.curWalletTiXianType = 1;
                    NewerRedCoinMessage.Instance.SendWeChatCash(1);
                }
                else
                {
                    Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch("提现人数较多，排队申请中");
                }
            }
            else
            {
                Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch("未达到提现条件");
            }
        }
    }
}
