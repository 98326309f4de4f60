/*
 * Drives a cash-out screen with two tabs: one for a red-coin balance and one for a second balance
 * named LingHua. tabType records which tab is active. Together with Model.curSelectIndex, it
 * decides which table feeds the cash tier list, the progress lines and the checks in CashBtnEvent.
 * InitAfterShow picks the starting tab, then queues a two-step guide. Buttons either update the
 * model through the message layer or re-read model and table data to redraw. OnHide resets the
 * model flags that InitAfterShow and CashBtnEvent set.
 */
using com.bribevex.SDK;
using com.bribevex.SDK.UI;
using com.bribevex.ChannelSDK;
using com.bribevex.Common;
using com.bribevex.Context.UI;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;


namespace com.bribevex.Context.Game.NewerRedCoin
{
    public class TiXianUIView : NewerRedCoinBaseUIView
    {
        [AutoUIInject("Bg/CloseBtn")]
        public EventTriggerListener CloseBtn;
       
        [AutoUIInject("Bg/CashBtn")]
        public EventTriggerListener CashBtn;
        [AutoUIInject("Bg/BottomCon/DesBtn")]
        public EventTriggerListener DesBtn;
        [AutoUIInject("Bg/TopCon/RedCoin/RecordBtn")]
        public EventTriggerListener RecordBtn;
        [AutoUIInject("Bg/TopCon/RedCoin/Num")]
        public LinkImageText RedCoinNum;
        
        /// <summary>
        /// Filled from the objects matched by the "Cash?" path over the range 1 to 7;
        /// RefreshCashList hands each element its 1-based position.
        /// </summary>
        [AutoUIInject("Bg/CenterCon/Cash?", 1, 7)]
        public CashElement[] CashList;

        [AutoUIInject("Bg/TopCon/Text")]
        public LinkImageText MoneyText;
        [AutoUIInject("Bg/TopCon/Tab1Btn")]
        public EventTriggerListener Tab1Btn;
        [AutoUIInject("Bg/TopCon/Tab2Btn")]
        public EventTriggerListener Tab2Btn;
        /// <summary>
        /// Bound to the same objects as the tab listeners, so each tab has both a click handler and
        /// an Image.
        /// </summary>
        [AutoUIInject("Bg/TopCon/Tab1Btn")]
        public Image Tab1BtnIcon;
        [AutoUIInject("Bg/TopCon/Tab2Btn")]
        public Image Tab2BtnIcon;
        [AutoUIInject("Bg/TopCon/LingHua/RefreshBtn")]
        public EventTriggerListener RefreshBtn;
        [AutoUIInject("Bg/TopCon/RedCoin")]
        public GameObject RedCoinObj;
        [AutoUIInject("Bg/TopCon/LingHua")]
        public GameObject LingHuaObj;
        [AutoUIInject("Bg/TopCon/LingHua/Num")]
        public LinkImageText LingHuaNum;
        [AutoUIInject("Bg/TopCon/LingHua/GetMoneyBtn")]
        public EventTriggerListener GetMoneyBtn;
        [AutoUIInject("Bg/BottomCon")]
        public GameObject BottomCon;

        [AutoUIInject("Bg/TopCon/Tab1Btn/Select")]
        public GameObject Select1;
        [AutoUIInject("Bg/TopCon/Tab2Btn/Select")]
        public GameObject Select2;
        
        [AutoUIInject("Bg/BottomCon/Con1")]
        public LinkImageText Con1Text;
        [AutoUIInject("Bg/BottomCon/Con2")]
        public LinkImageText Con2Text;
        [AutoUIInject("Bg/BottomCon/Con3")]
        public LinkImageText Con3Text;

        [AutoUIInject("Bg/TopCon/RedCoin/AboutMoney")]
        public LinkImageText AboutMoney;
        
        [AutoUIInject("Bg/TopCon")]
        public Transform TopCon;
        [AutoUIInject("Bg/CenterCon")]
        public Transform CenterCon;
        [AutoUIInject("Bg/BottomCon")]
        public Transform BottomTra;

        [AutoUIInject("Bg/TopCon/Tab1Btn/Text1")]
        public GameObject Tab1Text1;
        [AutoUIInject("Bg/TopCon/Tab1Btn/Text2")]
        public GameObject Tab1Text2;
        [AutoUIInject("Bg/TopCon/Tab2Btn/Text1")]
        public GameObject Tab2Text1;
        [AutoUIInject("Bg/TopCon/Tab2Btn/Text2")]
        public GameObject Tab2Text2;

        [AutoUIInject("Bg/MoneyNotEnough")]
        public GameObject MoneyNotEnough;
        [AutoUIInject("Bg/MoneyNotEnough/Bg")]
        public Transform MoneyNotEnoughBg;
        [AutoUIInject("Bg/MoneyNotEnough/Bg/Con")]
        public LinkImageText MoneyNotEnoughCon;
        [AutoUIInject("Bg/MoneyNotEnough/Bg/MoneyBtn")]
        public EventTriggerListener MoneyBtn;
        
        [AutoUIInject("Bg/BottomCon/VideoBtn")]
        public EventTriggerListener VideoBtn;

        [AutoUIInject("Bg/BottomCon/ClockBtn")]
        public EventTriggerListener ClockBtn;
        [AutoUIInject("Bg/BottomCon/VideoBtn/RemainCount")]
        public LinkImageText RemainCount;
        [AutoUIInject("Bg/VideoCountNotEnough")]
        public GameObject VideoCountNotEnough;
        [AutoUIInject("Bg/VideoCountNotEnough/Bg/ConfirmBtn")]
        public EventTriggerListener ConfirmBtn;
        
        [AutoUIInject("Bg/BottomCon/ClockBtn/Selected")]
        public GameObject ClockSelected;
        /// <summary>
        /// Clears isShowRedCoinView while the screen is open (OnHide sets it back). It delays
        /// AddGuide by 0.3 seconds so the guide starts after the layout is set up.
        /// </summary>
        protected override void InitAfterShow()
        {
            base.InitAfterShow();
            Model.isShowRedCoinView = false;
            Init();
            Invoke(nameof(AddGuide),0.3f);
        }

        private void Init()
        {
            // When the LingHua tab is enabled, that tab opens first only if its balance is above
            // 0.3; a balance of exactly 0.3 opens the red-coin tab.
            if (ConfigManager.AppInfoConfig.GetIsShowLingHua())
            {
                GameObjectHelper.SetActiveSilent(Tab1Btn.gameObject, true);
                GameObjectHelper.SetActiveSilent(Tab2Btn.gameObject, true);
                if (Model.LingHuaMoney > 0.3f)
                {
                    Tab2BtnEvent();
                }
                else
                {
                    Tab1BtnEvent();
                }
            }
            else
            {
                GameObjectHelper.SetActiveSilent(Tab1Btn.gameObject, false);
                GameObjectHelper.SetActiveSilent(Tab2Btn.gameObject, false);
                // With the tabs hidden, the top, centre and bottom containers each move up 68
                // units in local y. Each call to Init adds this offset to their current positions.
                TopCon.localPosition = new Vector3(TopCon.localPosition.x,TopCon.localPosition.y+68,TopCon.localPosition.z);
                CenterCon.localPosition = new Vector3(CenterCon.localPosition.x,CenterCon.localPosition.y+68,CenterCon.localPosition.z);
                BottomTra.localPosition = new Vector3(BottomTra.localPosition.x,BottomTra.localPosition.y+68,BottomTra.localPosition.z);
                Tab1BtnEvent();
            }
        }

        /// <summary>
        /// Bigger and Smaller call each other on tween completion. Once started, the button keeps
        /// scaling between 1 and 0.9, taking 0.5 seconds each way, for as long as the tween runs.
        /// </summary>
        private void Bigger()
        {
            GetMoneyBtn.transform.DOScale(new Vector3(1, 1, 1), 0.5f).OnComplete((TweenCallback) (() =>
            {
                Smaller();
            }));
        }
        
        private void Smaller()
        {
            GetMoneyBtn.transform.DOScale(new Vector3(0.9f,0.9f,1), 0.5f).OnComplete((TweenCallback) (() =>
            {
                Bigger();
            }));
        }
        public void DesBtnEvent()
        {
            ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
            Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam()
            {
                UIName = UIDefine.Name.TiXianDes
            });
        }
        public void RecordBtnEvent()
        {
            ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
            NewerRedCoinMessage.Instance.SendGetRedCoinRecord();
        }

        /// <summary>
        /// 0 until a tab is chosen, then 1 for the red-coin tab and 2 for the LingHua tab. Because
        /// it starts at 0, the first tab call from Init is never skipped.
        /// </summary>
        private int tabType;
        public void Tab1BtnEvent()
        {
            // Re-selecting the active tab does nothing, so its content is not rebuilt.
            if (tabType == 1)return;
            tabType = 1;
            // The tier is recomputed from payment history each time this tab opens, because
            // Tab2BtnEvent overwrites it with 1.
            Model.curSelectIndex = GetSelectIndex();
            GameObjectHelper.SetActiveSilent(Select1, true);
            GameObjectHelper.SetActiveSilent(Select2, false);
            GameObjectHelper.SetActiveSilent(Tab1Text1, false);
            GameObjectHelper.SetActiveSilent(Tab1Text2, true);
            GameObjectHelper.SetActiveSilent(Tab2Text1, true);
            GameObjectHelper.SetActiveSilent(Tab2Text2, false);
            RedCoinNum.text = Model.playerInfo.longData.redPackCoin.ToString();
            // The displayed amount is the coin count divided by 10000 with two decimals, for
            // example 12345 coins shows "≈1.23元".
            AboutMoney.text = string.Format("≈{0}元",(Model.playerInfo.longData.redPackCoin/10000f).ToString("f2"));
            GameObjectHelper.SetActiveSilent(RedCoinObj,true);
            GameObjectHelper.SetActiveSilent(LingHuaObj,false);
            GameObjectHelper.SetActiveSilent(BottomCon,true);
            RefreshCashList();
            // Skipped at tier 1, where RefreshClockIn would look up table row 0 for the previous
            // tier.
            if (Model.curSelectIndex > 1)
            {
                RefreshClockIn();
            }
        }

        public void Tab2BtnEvent()
        {
            if(tabType == 2)return;
            tabType = 2;
            // The LingHua tab always works from row 1 of the pocket-money table, so CashBtnEvent
            // checks that row's amount.
            Model.curSelectIndex = 1;
            RefreshLingHuaMoney();
            GameObjectHelper.SetActiveSilent(Select1, false);
            GameObjectHelper.SetActiveSilent(Select2, true);
            GameObjectHelper.SetActiveSilent(Tab1Text1, true);
            GameObjectHelper.SetActiveSilent(Tab1Text2, false);
            GameObjectHelper.SetActiveSilent(Tab2Text1, false);
            GameObjectHelper.SetActiveSilent(Tab2Text2, true);
            GameObjectHelper.SetActiveSilent(RedCoinObj,false);
            GameObjectHelper.SetActiveSilent(LingHuaObj,true);
            GameObjectHelper.SetActiveSilent(BottomCon,false);
            RefreshCashList();
            // Starts the pulsing tween on the get-money button; each entry into this tab starts it
            // again.
            Smaller();
        }

        /// <summary>
        /// Counts the paymentList entries whose value equals the chargeID of any red-coin table
        /// row, then adds 1. For example, two matched payments give tier 3. An empty list gives 1.
        /// A payment matching two rows counts twice.
        /// </summary>
        private int GetSelectIndex()
        {
            int i = 0;
            for (int k = 0; k < Model.playerInfo.intListData.paymentList.Count; k++)
            {
                ManagerMediator.DataManager.TableTemplatesForeach<TableTemplateListRedCoin>(tableRow =>
                {
                    if (Model.playerInfo.intListData.paymentList[k] == tableRow.chargeID)
                    {
                        i++;
                    }
                }, null);
            }    
               
            return i + 1;
        }

        /// <summary>
        /// Unlike Tab1BtnEvent, this always calls RefreshClockIn, so it also looks up the previous
        /// tier's row when the tier is 1.
        /// </summary>
        public void RefreshTab1Con()
        {
            Model.curSelectIndex = GetSelectIndex();
            RedCoinNum.text = Model.playerInfo.longData.redPackCoin.ToString();
            AboutMoney.text = string.Format("≈{0}元",(Model.playerInfo.longData.redPackCoin/10000f).ToString("f2"));
            RefreshClockIn();
            RefreshCashList();
        }

        public void RefreshLingHuaMoney()
        {
            LingHuaNum.text = string.Format("{0}元",Model.LingHuaMoney);
        }
        /// <summary>
        /// The redraw depends on tabType, so it must run after the tab is set.
        /// </summary>
        public void RefreshCashList()
        {
            // On the red-coin tab the last element is hidden and the others get positions 1
            // onward; on the LingHua tab every element is shown.
            if (tabType == 1)
            {
                for (int i = 0; i < CashList.Length; i++)
                {
                    if (i == CashList.Length - 1)
                    {
                        GameObjectHelper.SetActiveSilent(CashList[i].gameObject, false);
                        continue;
                    }
                    CashList[i].Refresh(i + 1,tabType);
                }
                GameObjectHelper.SetActiveSilent(Con1Text.gameObject,false);
                GameObjectHelper.SetActiveSilent(Con2Text.gameObject,false);
                GameObjectHelper.SetActiveSilent(VideoBtn.gameObject,false);
                GameObjectHelper.SetActiveSilent(ClockBtn.gameObject,false);
                // Both progress lines and both buttons start hidden, and only the requirements
                // that the current tier sets (non-zero values) turn them back on.
                var tableData = ManagerMediator.DataManager.GetTableData<TableTemplateListRedCoin>(Model.curSelectIndex);
      
                if (tableData.clockInDay != 0)
                {
                    GameObjectHelper.SetActiveSilent(Con1Text.gameObject,true);
                    Con1Text.text = string.Format("累计打卡<color=#DB4721>{0}/{1}</color>天",Model.playerInfo.intData.clockInCount,tableData.clockInDay);
                    GameObjectHelper.SetActiveSilent(ClockBtn.gameObject,true);
                }
                
                if (tableData.videoCount != 0)
                {
                    // Video progress is counted from the previous tier's total. For example, with
                    // previous total 5, current total 12 and 8 videos watched, it shows "3/7".
                    var tableData2 = ManagerMediator.DataManager.GetTableData<TableTemplateListRedCoin>(Model.curSelectIndex -1 );
                    GameObjectHelper.SetActiveSilent(Con2Text.gameObject,true);
                    Con2Text.text = string.Format("观看视频<color=#DB4721>{0}/{1}</color>次",Model.playerInfo.intData.videoCount-tableData2.videoCount,tableData.videoCount-tableData2.videoCount);
                    GameObjectHelper.SetActiveSilent(VideoBtn.gameObject,true);
                }

                // The remaining count uses the same cap of 10 that VideoBtnEvent enforces.
                RemainCount.text = string.Format("剩余次数:{0}/10", 10 - Model.playerInfo.intData.videoButtonCount);
            }
            else
            {
                for (int i = 0; i < CashList.Length; i++)
                {
                    GameObjectHelper.SetActiveSilent(CashList[i].gameObject,true);
                    CashList[i].Refresh(i + 1,tabType);
                }
            }
            
        }

        public void RefreshClockIn()
        {
            // The selected mark shows whenever clockInStatus is non-zero, the same test
            // ClockBtnEvent uses to refuse a second clock-in.
            if (Model.playerInfo.intData.clockInStatus == 0)
            {
                GameObjectHelper.SetActiveSilent(ClockSelected,false);
            }
            else
            {
                GameObjectHelper.SetActiveSilent(ClockSelected,true);
            }
            var tableData = ManagerMediator.DataManager.GetTableData<TableTemplateListRedCoin>(Model.curSelectIndex);
            var tableData2 = ManagerMediator.DataManager.GetTableData<TableTemplateListRedCoin>(Model.curSelectIndex -1 );
            Con1Text.text = string.Format("累计打卡<color=#DB4721>{0}/{1}</color>天",Model.playerInfo.intData.clockInCount,tableData.clockInDay);
            Con2Text.text = string.Format("观看视频<color=#DB4721>{0}/{1}</color>次",Model.playerInfo.intData.videoCount-tableData2.videoCount,tableData.videoCount-tableData2.videoCount);
        }
        public void RefreshBtnEvent()
        {
            NewerRedCoinMessage.Instance.SendLegalMoney();
        }

        /// <summary>
        /// _type 1 reports the source as this screen. Any other value reports the shortfall panel
        /// and closes it. Both paths then open the task wall with the player id.
        /// </summary>
        public void GetMoneyBtnEvent(int _type)
        {
            ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
            if (_type == 1)
            {
                AllSDKManager.OpenTaskWallReport("tixianview");
            }
            else
            {
                AllSDKManager.OpenTaskWallReport("tipview");
                GameObjectHelper.SetActiveSilent(MoneyNotEnough,false);
            }
            AllSDKManager.OpenIBX(Model.GetPlayerID());
        }
        public void CashBtnEvent()
        {
            // A charge id of 0 means no tier is chosen, and the request is blocked before any
            // balance check.
            if (Model.curChargeID == 0)
            {
                Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch("请选择提现档位");
                return;
            }

            // Red-coin checks run in order: balance, clock-in days, total videos, then tier above
            // 10. The first failure shows its prompt and stops. The video check uses the absolute
            // total, not the per-tier difference shown on screen.
            if (tabType == 1)
            {
                var tableData = ManagerMediator.DataManager.GetTableData<TableTemplateListRedCoin>(Model.curSelectIndex);
                if (tableData.money > Model.playerInfo.longData.redPackCoin/10000f)
                {
                    Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch("余额不足");
                    return;
                }
                if (tableData.clockInDay > Model.playerInfo.intData.clockInCount)
                {
                    Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch("打卡天数不足");
                    return;
                }

                if (tableData.videoCount > Model.playerInfo.intData.videoCount)
                {
                    Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch("观看的视频次数不足");
                    return;
                }

                if (Model.curSelectIndex > 10)
                {
                    Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch("提现人数较多，排队申请中");
                    return;
                }
            }
            else
            {
                // A LingHua shortfall opens a panel instead of a prompt and shows the gap. For
                // example, a tier of 0.5 against a balance of 0.3 shows "0.20".
                var tableData = ManagerMediator.DataManager.GetTableData<TableTemplateListPocketMoney>(Model.curSelectIndex);
                if (tableData.money > (float)Model.LingHuaMoney)
                {
                    GameObjectHelper.SetActiveSilent(MoneyNotEnough,true);
                    MoneyNotEnoughCon.text = string.Format("本次零花钱提现还差<color=#E6501A>{0}元</color>，快去赚零花钱吧！",(tableData.money - (float)Model.LingHuaMoney).ToString("f2"));
                    return;
                }
            }

            // Records the tab in the model before sending the cash request; OnHide resets it to 0.
            Model.curTiXianTabType = tabType;
            NewerRedCoinMessage.Instance.SendWeChatCash(Model.curChargeID);
        }   
        
        public void ConfirmBtnEvent()
        {
            GameObjectHelper.SetActiveSilent(VideoCountNotEnough,false);
        }
        public void VideoBtnEvent()
        {
            // At 10 or more presses the limit panel opens and no video starts; ConfirmBtnEvent
            // closes it.
            if (Model.playerInfo.intData.videoButtonCount >= 10)
            {
                GameObjectHelper.SetActiveSilent(VideoCountNotEnough,true);
                return;
            }

            // Only a completed video sends the VIDEO_BUTTON message. The labels are redrawn in
            // that message's callback so they use the updated counts; the failure callback does
            // nothing.
            IdiomSDKManager.ShowVideo(() =>
            {
                NewerRedCoinMessage.Instance.SendVideo(NewerRedCoinModel.VideoType.VIDEO_BUTTON,0,() =>
                {
                    var tableData = ManagerMediator.DataManager.GetTableData<TableTemplateListRedCoin>(Model.curSelectIndex);
                    var tableData2 =ManagerMediator.DataManager.GetTableData<TableTemplateListRedCoin>(Model.curSelectIndex -1 );
                    Con2Text.text = string.Format("观看视频<color=#DB4721>{0}/{1}</color>次",Model.playerInfo.intData.videoCount-tableData2.videoCount,tableData.videoCount-tableData2.videoCount);
                    RemainCount.text = string.Format("剩余次数:{0}/10",10 - Model.playerInfo.intData.videoButtonCount);
                });
            }, () =>
            {
                
            },"rewardSuccess","tixianlookvideo");
        }
        
        public void ClockBtnEvent()
        {
            // Clocking in needs a watched video first, and SendClockIn runs only from its success
            // callback.
            if (Model.playerInfo.intData.clockInStatus == 0)
            {
                Model.ShowVideNormal(() =>
                {
                    NewerRedCoinMessage.Instance.SendClockIn();
                },() =>
                {
                
                },"ClockInVideo",NewerRedCoinModel.VideoType.NORMAL);
            }
            else
            {
                Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch("已打卡");
            }
            
        }
        public void CloseEvent()
        {
            ManagerMediator.AudioManager.PlayAudio(AudioId.Close);
            Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(UIName);
        }

        /// <summary>
        /// Undoes the model flags set while the screen was open, so other views do not see a stale
        /// tab type or hidden red-coin state.
        /// </summary>
        protected override void OnHide()
        {
            base.OnHide();
            Model.curTiXianTabType = 0;
            Model.isShowRedCoinView = true;
        }

        /// <summary>
        /// Adds two steps to guide group 1, the first on the cash button and the second on the
        /// close button. Each step's callback runs the same handler as the real button. DoGuide
        /// then starts the guide.
        /// </summary>
        public void AddGuide()
        {
            Singleton<GuideManager>.Instance.AddGuideData(1, new GuideStep(1, 5, 1, true,CashBtn.transform , true,Vector3.zero,
                new Vector3(0.1f, -0.1f, 0), "没有套路，直接提现，将红包直接发给玩家", () =>
                {
                    CashBtnEvent();
                },-0.7f));
            Singleton<GuideManager>.Instance.AddGuideData(1, new GuideStep(1, 6, 1, true,CloseBtn.transform , true,Vector3.zero,
                new Vector3(0.1f, -0.1f, 0), "现金红包正在路上，稍后请微信查询到账信息，点击关闭按钮，返回游戏合集列表", () =>
                {
                    CloseEvent();
                },0.5f));
            Singleton<GuideManager>.Instance.DoGuide();
        }
        
    }
}
