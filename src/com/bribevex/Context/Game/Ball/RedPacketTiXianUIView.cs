/*
 * Cash panel view that shows the current balance and a row of selectable amounts, keeping
 * SelectMoneyNum in step with the highlighted entry. Each show resets the choice to the first
 * amount and redraws the balance from RedPacketManager.playerMoney.
 */
using UnityEngine;
using UnityEngine.UI;
using com.bribevex.Common;
using com.bribevex.SDK.UI;
using com.bribevex.SDK;
using com.bribevex.SDK.RedPacket;
using com.bribevex.Context.UI;


namespace com.bribevex.Context.Game.Ball
{
	public class RedPacketTiXianUIView : BallBaseUIView
	{
        [AutoUIInject("Panel/Back")]
        public EventTriggerListener Quit;

        [AutoUIInject("Panel/TiXianPanel/TiXianBtn")]
        public EventTriggerListener TiXianBtn;

        [AutoUIInject("Panel/CurMoney/TiXian")]
        public EventTriggerListener TiXianJiLu;

        [AutoUIInject("Panel/CurMoney/Money")]
        public Text Money;

        [AutoUIInject("Panel/TiXianPanel/Moneys/Money?",0,4)]
        public RedPacketTiXianMoney[] Moneys;

        [AutoUIInject("Panel/TiXianPanel/Moneys/Money?", 0, 4)]
        public EventTriggerListener[] SelectMoney;
        public int SelectMoneyNum=100;
        /// <summary>
        /// Amounts by entry index; for example, index 2 selects 300. SelectMoneyEvent needs an
        /// index from 0 to 3.
        /// </summary>
        private int[] _moneys = { 100, 200, 300, 500};
        protected override void InitAfterShow()
        {
            base.InitAfterShow();
            SelectMoneyEvent(0);
            RefreshMoney(RedPacketManager.Instance.playerMoney);
        }

        public void RefreshMoney(float money)
        {
            Money.text = ManagerMediator.TextDict.GetString(TextDictType.CurMoney, money);
        }

        public void SelectMoneyEvent(int index)
        {
            SelectMoneyNum = _moneys[index];
            // Highlights only the chosen entry and clears the others.
            for (int i = 0; i < Moneys.Length; i++)
            {
                Moneys[i].Refresh(i == index);
            }
        }
    }

    /// <summary>
    /// One amount entry; Refresh toggles its Select marker and its text colour.
    /// </summary>
    public class RedPacketTiXianMoney : UIElementView
    {
        [AutoUIInject("Select")]
        public GameObject Select;

        [AutoUIInject("TiXianJinE")]
        public Text TiXianJinE;

        public RedPacketTiXianMoney(UnityEngine.Transform elementViewTransform, EventTriggerListener.PointerDelegate onClickDelegate) : base(elementViewTransform, onClickDelegate)
        {

        }

        public void Refresh(bool isSelect)
        {
            GameObjectHelper.SetActiveSilent(Select, isSelect);
            // The selected amount's text is white and the others are orange.
            TiXianJinE.color = isSelect ? StringUtils.ColorWhite : StringUtils.ColorOrange;
        }
    }
}
