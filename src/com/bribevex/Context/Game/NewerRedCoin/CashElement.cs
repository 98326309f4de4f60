/*
 * Draws one selectable amount cell in a list and handles its click, reading and writing the shared
 * NewerRedCoinModel singleton. Refresh takes the cell's 1-based position and a tab type. It resets
 * the Count, Newer and Already markers, then picks the icon, label and remaining-count text from
 * the model's two counters and its curSelectIndex. When the cell matches the selection, it also
 * copies the selected row's chargeID into curChargeID. Clicks go to ClickEvent, which either shows
 * a prompt and stops, or updates the model and dispatches RefreshCashListSignal.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using com.bribevex.SDK.UI;
using com.bribevex.Common;
using com.bribevex.SDK;
using com.bribevex.Context.UI;

namespace com.bribevex.Context.Game.NewerRedCoin
{
	public class CashElement : AutoInjectUI
    {
        #region Ui控件
        [AutoUIInject(true)]
        public Image Icon;
        [AutoUIInject(true)]
        public EventTriggerListener Btn;
        [AutoUIInject("Newer")]
        public GameObject Newer;
        [AutoUIInject("Already")]
        public GameObject Already;
        [AutoUIInject("Num")]
        public LinkImageText Num;
        [AutoUIInject("Count")]
        public GameObject CountObj;
        [AutoUIInject("Count/Text")]
        public LinkImageText RemainCount;

        /// <summary>
        /// Copies of Refresh's arguments, kept so that ClickEvent, which runs later with no
        /// arguments, knows which cell and tab it belongs to.
        /// </summary>
        private int tabType;
        private int index;
        #endregion

        #region 刷新数据
        /// <summary>
        /// _index is 1-based. For tab type 1, cell 1 lines up with row 1 plus the first counter,
        /// cell 2 with 6 plus the second counter, and cells 3 and up with _index + 8. Any other tab
        /// type uses _index as the row directly.
        /// </summary>
        public void Refresh(int _index,int _type)
        {
            index = _index;
            tabType = _type; //1-提现页 2-灵化石页

            // All three markers start hidden so a reused cell never keeps state from its previous
            // Refresh; the branches below turn on only what applies.
            CountObj.SetActiveSilent(false);
            Newer.SetActiveSilent(false);
            Already.SetActiveSilent(false);

            // The table row fetched at the top of each branch is the selected one, not this
            // cell's. Its chargeID is copied only where this cell proves to be the selected one.
            if (_type == 1)
            {
                //提现
                TableTemplateListRedCoin tableTemplateListRedCoin = ManagerMediator.DataManager.GetTableData<TableTemplateListRedCoin>(Singleton<NewerRedCoinModel>.Instance.curSelectIndex);
                if (_index == 1)
                {
                    //0.3
                    if(Singleton<NewerRedCoinModel>.Instance.GetTiXianFirstCount() < 5)
                    {
                        CountObj.SetActiveSilent(true);
                        // Shows the uses left out of 5; for example, a first counter of 2 gives
                        // 剩余3次.
                        RemainCount.text = $"剩余{5 - Singleton<NewerRedCoinModel>.Instance.GetTiXianFirstCount()}次";
                        // Cell 1 counts as selected when curSelectIndex equals 1 plus the first
                        // counter: row 1 with the counter at 0, row 5 with it at 4.
                        if (_index + Singleton<NewerRedCoinModel>.Instance.GetTiXianFirstCount() == Singleton<NewerRedCoinModel>.Instance.curSelectIndex) 
                        {
                            Singleton<NewerRedCoinModel>.Instance.curChargeID = tableTemplateListRedCoin.chargeID;
                            Icon.SetSprite(SpriteId.Image_QianBao_AnNiu01);
                        }
                    }
                    else
                    {
                        // Once the counter reaches 5, the cell switches to the AnNiu03 sprite with
                        // the Already marker and no remaining count.
                        CountObj.SetActiveSilent(false);
                        Icon.SetSprite(SpriteId.Image_QianBao_AnNiu03);
                        Already.SetActiveSilent(true);
                    }
                    Num.text = $"{0.30f}元";
                }
                else if (_index == 2)
                {
                    //0.5
                    if (Singleton<NewerRedCoinModel>.Instance.GetTiXianSecondCount() < 5)
                    {
                        CountObj.SetActiveSilent(true);
                        RemainCount.text = $"剩余{5 - Singleton<NewerRedCoinModel>.Instance.GetTiXianSecondCount()}次";
                        // Cell 2 uses offset 6: with the second counter at 2, it is selected when
                        // curSelectIndex is 8.
                        if (6 + Singleton<NewerRedCoinModel>.Instance.GetTiXianSecondCount() == Singleton<NewerRedCoinModel>.Instance.curSelectIndex)
                        {
                            Singleton<NewerRedCoinModel>.Instance.curChargeID = tableTemplateListRedCoin.chargeID;
                            Icon.SetSprite(SpriteId.Image_QianBao_AnNiu01);
                        }
                        else
                        {
                            Icon.SetSprite(SpriteId.Image_QianBao_AnNiu02);
                        }
                    }
                    else
                    {
                        CountObj.SetActiveSilent(false);
                        Icon.SetSprite(SpriteId.Image_QianBao_AnNiu03);
                        Already.SetActiveSilent(true);
                    }
                    Num.text = $"{0.50f}元";
                }
                else
                {
                    // Among cells 3 and up, only cell 3 is highlighted, and only after the second
                    // counter reaches 5; before that, every such cell uses AnNiu02.
                    if(Singleton<NewerRedCoinModel>.Instance.GetTiXianSecondCount() >= 5)
                    {
                        //可提现五档
                        if(_index == 3)
                        {
                            Icon.SetSprite(SpriteId.Image_QianBao_AnNiu01);
                        }
                        else
                        {
                            Icon.SetSprite(SpriteId.Image_QianBao_AnNiu02);
                        }
                    }
                    else
                    {
                        Icon.SetSprite(SpriteId.Image_QianBao_AnNiu02);
                    }
                    //0.6 0.8 1.0
                    if (_index != 6)
                    {
                        // Every cell from 3 up shows the Newer marker, except cell 6.
                        Newer.SetActiveSilent(true);
                    }
                    // The label reads this cell's own row, _index + 8; for example, cell 3 reads
                    // row 11.
                    Num.text = $"{ManagerMediator.DataManager.GetTableData<TableTemplateListRedCoin>(_index+8).money.ToString()}元";

                    // The same offset decides selection: cell 4 is selected when curSelectIndex is
                    // 12.
                    if (_index + 8 == Singleton<NewerRedCoinModel>.Instance.curSelectIndex)
                    {
                        Singleton<NewerRedCoinModel>.Instance.curChargeID = tableTemplateListRedCoin.chargeID;
                    }
                }
            }
            else
            {
                //灵华石
                TableTemplateListPocketMoney tableTemplateListPocketMoney = ManagerMediator.DataManager.GetTableData<TableTemplateListPocketMoney>(Singleton<NewerRedCoinModel>.Instance.curSelectIndex);
                // Other tab types compare _index with curSelectIndex directly, and the selected
                // cell stores the PocketMoney row's chargeID.
                if (_index == Singleton<NewerRedCoinModel>.Instance.curSelectIndex)
                {
                    Icon.SetSprite(SpriteId.Image_QianBao_AnNiu01);
                    Singleton<NewerRedCoinModel>.Instance.curChargeID = tableTemplateListPocketMoney.chargeID;
                }
                else
                {
                    Icon.SetSprite(SpriteId.Image_QianBao_AnNiu02);
                }
                Num.text = $"{ManagerMediator.DataManager.GetTableData<TableTemplateListPocketMoney>(_index).money.ToString()}元";
            }

            // Assigning rather than adding replaces any handler from an earlier Refresh, so a
            // reused cell calls ClickEvent once per click.
            Btn.OnClickDelegate = (GameObject go, PointerEventData clickdata) =>
            {
                ClickEvent();
            };
        }
        #endregion

        #region Event
        /// <summary>
        /// The button sound plays first, so even refused clicks are heard. For tab type 1 the
        /// checks form a ladder: cell 1 while the first counter is under 5; cell 2 once the first
        /// is 5 and its own is under 5; higher cells need both counters at 5, and only cell 3
        /// passes. Tab-1 clicks that pass don't change curSelectIndex here.
        /// </summary>
        private void ClickEvent() 
        {
            ManagerMediator.AudioManager.PlayAudio(AudioId.Button);

            if (tabType == 1)
            {
                //提现
                if (index == 1)
                {
                    // A used-up cell 1 returns silently, with no prompt and no redraw.
                    if (Singleton<NewerRedCoinModel>.Instance.GetTiXianFirstCount() >= 5)
                        return;
                }
                else if (index == 2)
                {
                    if (Singleton<NewerRedCoinModel>.Instance.GetTiXianFirstCount() < 5) 
                    {
                        Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch("请先提现上一档位");
                        return;
                    }
                    if (Singleton<NewerRedCoinModel>.Instance.GetTiXianSecondCount() >= 5) 
                        return;
                }
                else
                {
                    if (Singleton<NewerRedCoinModel>.Instance.GetTiXianFirstCount() < 5)
                    {
                        Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch("请先提现上一档位");
                        return;
                    }
                    if (Singleton<NewerRedCoinModel>.Instance.GetTiXianSecondCount() < 5) 
                    {
                        Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch("请先提现上一档位");
                        return;
                    }
                    // Even with both counters full, cells 4 and above are refused with the same
                    // prompt.
                    if (index > 3) 
                    {
                        Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch("请先提现上一档位");
                        return;
                    }
                }

            }
            else
            {
                // Other tab types move the selection to this cell and set curChargeID from its row
                // before the signal goes out.
                Singleton<NewerRedCoinModel>.Instance.curSelectIndex = index;
                TableTemplateListPocketMoney tableTemplateListPocketMoney =
                    ManagerMediator.DataManager.GetTableData<TableTemplateListPocketMoney>(Singleton<NewerRedCoinModel>.Instance.curSelectIndex);
                Singleton<NewerRedCoinModel>.Instance.curChargeID = tableTemplateListPocketMoney.chargeID;
            }

            // TiXianUIMediator routes this signal to TiXianUIView.RefreshCashList while that view
            // is registered.
            Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager.RefreshCashListSignal.Dispatch();
        }
        #endregion
    }
}
