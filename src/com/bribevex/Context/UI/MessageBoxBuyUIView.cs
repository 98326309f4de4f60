/*
 * Fills a purchase confirmation box from the OpenMessageBoxCommand parameters. RightButton runs
 * ConfirmAction and LeftButton runs CancelAction; the title comes from TitleString and SureCost1
 * from ContentString1. CurrencyIcon, CostValue, SureCost2 and WarningTipText are injected but not
 * written here.
 */
using com.bribevex.Common;
using com.bribevex.SDK;
using com.bribevex.SDK.UI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace com.bribevex.Context.UI
{
    public class MessageBoxBuyUIView : UIBaseUIView
    {
        [AutoUIInject("Quit")]
        public EventTriggerListener Quit;
        [AutoUIInject("Panel/LeftButton")]
        public EventTriggerListener LeftButton;
        [AutoUIInject("Panel/RightButton")]
        public EventTriggerListener RightButton;
        [AutoUIInject("Panel/Title/Text")]
        public LinkImageText    Title;
        [AutoUIInject("Panel/CostValue/CurrencyIcon/SureCost1")]
        public LinkImageText    SureCost1;
        [AutoUIInject("Panel/CostValue/CurrencyIcon")]
        public Image            CurrencyIcon;
        [AutoUIInject("Panel/CostValue")]
        public LinkImageText    CostValue;
        [AutoUIInject("Panel/CostValue/SureCost2")]
        public LinkImageText    SureCost2;
        [AutoUIInject("Panel/WarningTipText")]
        public LinkImageText    WarningTipText;
        
        protected override void InitAfterShow()
        {
            base.InitAfterShow();
            var openParam = ShowParams.GetParam<OpenMessageBoxCommand.CommandParam>();
            if(null == openParam)
                return;
            RightButton.OnClickDelegate = (_, _) => { openParam.ConfirmAction(); };
            LeftButton.OnClickDelegate = (_, _) => { openParam.CancelAction(); };
            Title.text       = openParam.TitleString;
            SureCost1.text     = openParam.ContentString1;
            // This comes after the null check, so the blurred backdrop on Quit's image is set only
            // when parameters were supplied; it is sized by the canvas RectTransform.
            ImageHelper.SetBlurScreenShot(Quit.GetComponent<Image>(), Canvas.GetComponent<RectTransform>());
        }
    }
}
