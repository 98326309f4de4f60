/*
 * Row view for one recruit entry, filled from a TableTemplateRankList row by Reflush, which
 * DividendUIView.SetItem calls for each rank entry.
 */
using UnityEngine;
using UnityEngine.UI;
using com.bribevex.SDK.UI;

namespace com.bribevex.Context.UI
{
    public class CarGetXingElementView : UIElementView
    {
        [AutoUIInject("Image/Mask/imgIcon")]
        public Image imgIcon;
        
        [AutoUIInject("txName")]
        public Text txName;
        
        [AutoUIInject("txTime")]
        public Text txTime;
        
        [AutoUIInject("txTip")]
        public Text txTip;
        

        public CarGetXingElementView(Transform elementViewTransform, SDK.UI.EventTriggerListener.PointerDelegate onClickDelegate) : base(elementViewTransform, onClickDelegate)
        {

        }
        
        public void Reflush(TableTemplateRankList table)
        {
            txName.text = table.name;
            txTime.text = table.getTime;
            // The tip text is the table's getTip after a fixed Chinese prefix; the name and time
            // are copied as they are.
            txTip.text = "成功招募" +table.getTip;
        }
        
    }
}
