/*
 * Shows the player's balance and the withdrawal amounts, a quick option plus a row of fixed
 * amounts, and lets one of them be chosen. ClickIndex holds the choice, with 0 as the quick
 * option. Each click stores the choice and redraws the options, the explanation panel and the
 * layout. CashDrawEvent acts on the choice: the quick option only shows a sign-in prompt, and any
 * other amount opens the cash tip for that amount from ImportedActivityModel.Moneys.
 */
using com.bribevex.Activity;
using com.bribevex.ChannelSDK;
using com.bribevex.Common;
using com.bribevex.Context.UI;
using com.bribevex.SDK;
using com.bribevex.SDK.RedPacket;
using com.bribevex.SDK.UI;
using com.bribevex.nativecode;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace com.bribevex.Context.Game.Activity
{
    public class MoneyMainUIView : ActivityBaseUIView
    {
        [AutoUIInject("Panel/Back")]
        public EventTriggerListener Quit;
        [AutoUIInject("Panel/CurMoney/Money")]
        public Text YuE;
        [AutoUIInject("Panel/CurMoney/TiXian")]
        public EventTriggerListener TiXianJiLu;
        [AutoUIInject("Panel/TiXianPanel")]
        public RectTransform TiXianPanel;
        [AutoUIInject("Panel/TiXianPanel/TiXianBtn")]
        public EventTriggerListener TiXianBtn;
        /// <summary>
        /// Both arrays bind the same child objects, once as option views and once as click
        /// listeners.
        /// </summary>
        [AutoUIInject("Panel/TiXianPanel/Moneys/Money?", 0, 4)]
        public CashDrawElementView[] Moneys;
        [AutoUIInject("Panel/TiXianPanel/Moneys/Money?", 0, 4)]
        public EventTriggerListener[] SelectMoney;
        [AutoUIInject("Panel/KuaiSu")]
        public RectTransform KuaiSu;
        [AutoUIInject("Panel/KuaiSu/JinE")]
        public CashDrawElementView KuaiSuJinE;
        [AutoUIInject("Panel/ShuoMing")]
        public CashDrawShuoMingElementView ShuoMing;
        [AutoUIInject("OneDraw")]
        public OneDrawElementView OneDraw;
        // 0快速提现
        public int ClickIndex = 0;

        public class CashDrawElementView : AutoInjectUI
        {
            [AutoUIInject(true)]
            public EventTriggerListener Button;
            [AutoUIInject("Select")]
            public GameObject Select;
            [AutoUIInject("TiXianJinE")]
            public Text JinE;
            [AutoUIInject("XinRen")]
            public GameObject XinRen;
            private int _index = 0;
            
            /// <summary>
            /// Assigning OnClickDelegate replaces the earlier handler, so calling Init again on
            /// every Refresh does not stack handlers.
            /// </summary>
            public void Init(MoneyMainUIView view,bool isSelect,int index)
            {
                _index = index;
                Select.SetActiveSilent(isSelect);
                // Only the option at index 1 shows the new-player badge.
                XinRen.SetActiveSilent(index == 1);
                JinE.text = ManagerMediator.TextDict.GetString(TextDictType.Yuan,Singleton<ImportedActivityModel>.Instance.Moneys[index]);
                JinE.color = isSelect ? StringUtils.ColorWhite : StringUtils.ColorOrange;
                Button.OnClickDelegate = delegate(GameObject o,PointerEventData data)
                {
                    ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
                    // Clicking the option that is already chosen leaves the screen as it is.
                    if(view.ClickIndex == _index)
                        return;
                    view.ClickIndex = _index;
                    view.Refresh();
                };
            }
        }
        
        protected override void InitAfterShow()
        {
            base.InitAfterShow();
            // The one-draw panel starts hidden each time the screen opens.
            OneDraw.Transform.gameObject.SetActiveSilent(false);
            Refresh();
            float money = RedPacketManager.Instance.playerMoney;
            RefreshMoney(money);
        }
        
        public void RefreshShuoMing()
        {
            ShuoMing.Transform.gameObject.SetActiveSilent(ClickIndex == 0);
            // For the quick option the panel sits at a fixed y of -646, below the explanation;
            // otherwise it goes right under KuaiSu, so a y of -200 and a height of 300 give -500.
            TiXianPanel.anchoredPosition = new Vector2(0.0f,ClickIndex == 0 ? -646 : KuaiSu.anchoredPosition.y - KuaiSu.rect.height);
            if(ClickIndex != 0)
                return;
            ShuoMing.Refresh(this,ClickIndex);
        }

        public void Refresh()
        {
            // The quick option is index 0 and Moneys[i-1] gets index i, so with ClickIndex 2 only
            // Moneys[1] is selected; ImportedActivityModel.Moneys needs one more entry than this
            // array.
            KuaiSuJinE.Init(this,ClickIndex == 0,0);
            for (int i = 1; i <= Moneys.Length; i++)
            {
                Moneys[i-1].Init(this,i == ClickIndex,i);
            }
            RefreshShuoMing();
        }

        public void RefreshMoney(float money)
        {
            YuE.text = ManagerMediator.TextDict.GetString(TextDictType.CurMoney,money);
        }

        public void CashDrawEvent()
        {
            if (ClickIndex == 0)
            {
                int day = ManagerMediator.ConfigManager.GameConstantsConfig.QUICK_CASH_MONEY_SIGN_IN_DAYS_NUM;
                // Neither branch pays out here; the prompt depends on whether the sign-in count
                // has reached the configured number of days.
                if (Singleton<ImportedActivityModel>.Instance.localActivityData.redPacketSignData.signCount >= day)
                {
                    Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch(ManagerMediator.TextDict.GetString(TextDictType.MyRedPacketMeiTiXianOpportunity,Singleton<ImportedActivityModel>.Instance.Moneys[0]));
                }
                else
                {
                    Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch(ManagerMediator.TextDict.GetString(TextDictType.MyRedPacketQianDaoDemand,day));
                }
            }
            else
            {
                RedPacketManager.Instance.OpenCashTips(Singleton<ImportedActivityModel>.Instance.Moneys[ClickIndex]);
            }
        }
    }
  
}
