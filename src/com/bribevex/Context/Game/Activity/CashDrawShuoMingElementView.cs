/*
 * Fills in one entry of the cash-out panel from the shared ImportedActivityModel and handles that
 * entry's button. Refresh reads the red-packet sign-in record and the configured sign-in day
 * count, and stores the view and index. It then works out two flags that choose both the tip text
 * and the button label. ShuoMingEvent branches on those cached flags, so Refresh must run before
 * the first button press. A successful sign-in writes back to the model, saves it and calls
 * Refresh again so the labels follow the new count.
 */
using com.bribevex.SDK;
using UnityEngine.UI;
using com.bribevex.Common;
using UnityEngine;
using com.bribevex.Context.UI;
using com.bribevex.Activity;
using com.bribevex.SDK.RedPacket;
using com.bribevex.SDK.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace com.bribevex.Context.Game.Activity
{
    public class CashDrawShuoMingElementView : UIElementView
    {
        [AutoUIInject("Money")]
        public Text ShuoMingMoney;
        [AutoUIInject("Tip")]
        public Text ShuoMingTip;
        [AutoUIInject("Button")]
        public EventTriggerListener ShuoMingButton;
        [AutoUIInject("Button/Text")]
        public Text ShuoMingButtonText;
        [AutoUIInject("Time")]
        public Text Time;
        [AutoUIInject("Times")]
        public Text Times;
        [AutoUIInject("Button/Hand")]
        public GameObject Hand;


        /// <summary>
        /// Index into ImportedActivityModel.Moneys of the amount shown; only index 0 reacts to the
        /// button in ShuoMingEvent.
        /// </summary>
        private int _index;
        /// <summary>
        /// True when the last sign-in time falls on today according to SystemTimeManager.IsToday.
        /// </summary>
        private bool _isSign;
        /// <summary>
        /// True once signCount reaches the configured day count; it takes priority over _isSign for
        /// both the label and the button action.
        /// </summary>
        private bool _isSignAll;
        private MoneyMainUIView _view;
        public CashDrawShuoMingElementView(Transform elementViewTransform, EventTriggerListener.PointerDelegate onClickDelegate) : base(elementViewTransform, onClickDelegate)
        {
        }


        public void Refresh(MoneyMainUIView view, int clickIndex)
        {
            _view = view;
            _index = clickIndex;

            var otherInfo = Singleton<ImportedActivityModel>.Instance.localActivityData.redPacketSignData;
            var repTIme = ManagerMediator.ConfigManager.GameConstantsConfig.QUICK_CASH_MONEY_SIGN_IN_DAYS_NUM;
            GameObjectHelper.SetActiveSilent(Times.gameObject, false);
            GameObjectHelper.SetActiveSilent(Time.gameObject, false);

            ShuoMingMoney.text = ManagerMediator.TextDict.GetString(TextDictType.MyRedPacketOneYuanTiXian, Singleton<ImportedActivityModel>.Instance.Moneys[clickIndex]);
            _isSign = ManagerMediator.SystemTimeManager.IsToday(otherInfo.lastSignTime);
            // With a configured count of 7, signCount 6 keeps the sign-in tip; after the seventh
            // sign-in, 7 >= 7 switches to the draw tip and the draw label.
            _isSignAll = otherInfo.signCount >= repTIme;
            LanguageManager.SetText(ShuoMingTip, _isSignAll ? ManagerMediator.TextDict.GetString(TextDictType.MyRedPacketTenYuanLuckDes, 0, 1) : ManagerMediator.TextDict.GetString(TextDictType.MyRedPacketTenYuanSignInDes, repTIme, otherInfo.signCount, repTIme));
            // Label priority: draw once all days are signed, else already-signed-today, else
            // sign-in-now.
            ShuoMingButtonText.text = ManagerMediator.TextDict.GetString(_isSignAll ? TextDictType.MyRedPacketLuckDraw : _isSign ? TextDictType.MyRedPacketIsSignToday : TextDictType.MyRedPacketSignInNow);
        }

        public void ShuoMingEvent()
        {

            if (_index == 0)
            {
                if (_isSignAll)
                {
                    _view.OneDraw.Init(Singleton<ImportedActivityModel>.Instance.Moneys[_index]);
                }
                else if (_isSign)
                {
                    Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch(ManagerMediator.TextDict.GetString(TextDictType.MyRedPacketSIgnToday));
                }
                else
                {
                    // Signing in raises the count and stamps the server time, which makes IsToday
                    // true on the next Refresh and blocks a second sign-in the same day.
                    Singleton<ImportedActivityModel>.Instance.localActivityData.redPacketSignData.signCount++;
                    Singleton<ImportedActivityModel>.Instance.localActivityData.redPacketSignData.lastSignTime = ManagerMediator.SystemTimeManager.ServerTime;
                    Singleton<ImportedActivityModel>.Instance.SaveData();
                    // Refresh is given the view's ClickIndex rather than _index, so the element
                    // re-reads whichever entry the main view currently has selected.
                    Refresh(_view, _view.ClickIndex);
                }
            }

        }
    }
}
