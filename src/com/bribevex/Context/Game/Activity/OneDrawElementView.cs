/*
 * Runs the three-card draw panel for the cash-out chance. Refresh reads today's draw count and
 * shows the free button, the video button or the daily limit notice. A tap or a watched video
 * starts the shuffle animation. ClickEvent records and saves the draw, and PlayXuanZhong fetches
 * the result row, puts the won face on the tapped card and the other faces on the rest, then plays
 * its open animation. OpenPai grants gold when gold was won and refreshes the buttons.
 */
using com.bribevex.Activity;
using com.bribevex.Common;
using com.bribevex.Context.UI;
using com.bribevex.SDK;
using com.bribevex.SDK.RedPacket;
using com.bribevex.SDK.UI;
using com.bribevex.nativecode;
using ChannelAllSDKManager = com.bribevex.ChannelSDK.IdiomSDKManager; 
using ChannelSDKManager = com.bribevex.ChannelSDK.AllSDKManager; 
using UnityEngine;
using UnityEngine.UI;

namespace com.bribevex.Context.Game.Activity
{
    public class OneDrawElementView : UIElementView
    {
        [AutoUIInject("Panel/Close")]
        public EventTriggerListener Close;
        [AutoUIInject("Panel/ChouQu")]
        public Animation ChouQu;
        [AutoUIInject("Panel/ChouQu/Text")]
        public Text ChouQuValue;
        [AutoUIInject("Panel/ChouQu/Elements/ChouQuBtn")]
        public EventTriggerListener ChouQuBtn;
        [AutoUIInject("Panel/ChouQu/Elements/Video")]
        public EventTriggerListener Video ;
        [AutoUIInject("Panel/ChouQu/Elements/Element?",1,3)]
        public EventTriggerListener[] ClickElements;
        [AutoUIInject("Panel/ChouQu/Elements/Element?",1,3)]
        public Image[] Elements;
        [AutoUIInject("Panel/ChouQu/Elements/Element?/Show",1,3)]
        public GameObject[] Shows;
        [AutoUIInject("Panel/ChouQu/Elements/Element?/Show/Icon",1,3)]
        public Image[] Icons;
        [AutoUIInject("Panel/ChouQu/Elements/Element?/Show/Name/Text",1,3)]
        public Text[] Names;
        [AutoUIInject("Panel/ChouQu/Elements/Element?",1,3)]
        public Animator[] Animators;
        [AutoUIInject("Panel/ChouQu/WenHaos")]
        public GameObject WenHaos;
        [AutoUIInject("Panel/ChouQu/ShangXian")]
        public GameObject ShangXian;
        [AutoUIInject("Panel/ChouQu/ShangXian/Content/TiaoJian")]
        public Text TiaoJian;
        [AutoUIInject("Panel/ChouQu/ShangXian/ZhuLi")]
        public EventTriggerListener ZhuLi;
        
        /// <summary>
        /// PlayXuanZhong sets this result row, and OpenPai reads and clears it; null means there is
        /// no result to pay out.
        /// </summary>
        public TableTemplateMyRedPacketLuck _redPacketLuck = null;

        private RedPacketSignData _data;
        private GameConstantsConfig _config;
        private bool _isFree;
        /// <summary>
        /// The card tapped in ClickEvent; it decides which card shows the result, not what the
        /// result is.
        /// </summary>
        private int _index;
        private float _money;
        
        public OneDrawElementView(Transform elementViewTransform, EventTriggerListener.PointerDelegate onClickDelegate) : base(elementViewTransform, onClickDelegate)
        {
             
        }

        public void Init(float money)
        {
            // The money is stored first because SetMoney writes it into a card label; the default
            // layout puts empty on card 0, money on card 1 and gold on card 2.
            _money = money;
            Refresh();
            ChouQuValue.text = ManagerMediator.TextDict.GetString(TextDictType.MyRedPacketHuoDeOpportunity,money);
            SetEmpty(0);
            SetJinBi(2);
            SetMoney(1);
            SetPaiImage();
            Transform.gameObject.SetActiveSilent(true);
        }
        
        public void Refresh()
        {
            _data = Singleton<ImportedActivityModel>.Instance.localActivityData.redPacketSignData;
            _config = ManagerMediator.DataManager.ConfigManager.GameConstantsConfig;
            // With 1 free draw and 3 in total, for example, a count of 0 shows the draw button,
            // counts of 1 and 2 show the video button, and 3 hides both and shows the limit
            // notice.
            _isFree = _data.signLuckCount < _config.SHI_YUAN_TI_XIAN_EVERYDAY_FREE_NUM;
            bool isCashOutCanClick = _data.signLuckCount < _config.SHI_YUAN_TI_XIAN_EVERYDAY_NUM_MAX;
            ShangXian.SetActiveSilent(!isCashOutCanClick);
            ChouQuBtn.gameObject.SetActiveSilent(isCashOutCanClick && _isFree);
            Video.gameObject.SetActiveSilent(isCashOutCanClick && !_isFree);
            Close.gameObject.SetActiveSilent(true);
        }

        

        public void PlayChouQu()
        {
            SetPaiImage();
            ChouQu.Play("OneDrawChouQu");
            // Close stays hidden during the animation until the Refresh in OpenPai shows it again.
            Close.gameObject.SetActiveSilent(false);
        }

        /// <summary>
        /// 播放问号动画
        /// </summary>
        public void PlayWenHao()
        {
            Singleton<ImportedActivityModel>.Instance.IsCashOutCanClick = true;
            ChouQu.Play("OneDrawChouQuWenHaoAnimation");
            // Only the first two cards are moved; the third keeps its position.
            Elements[0].rectTransform.anchoredPosition = new Vector2(-215.7f, 0);
            Elements[1].rectTransform.anchoredPosition = new Vector2(3.5f, 0);
         

        }
        /// <summary>
        /// 设置牌
        /// </summary>
        public void SetPai()
        {
            SetPaiImage(false);
        }
        
        public void SetPaiImage(bool isInit = true)
        {
               
        }
        
        /// <summary>
        /// 点击事件处理
        /// </summary>
        public void ClickEvent(int index)
        {
            _index = index;
            // The flag drops and the draw is counted, time-stamped and saved before any result is
            // shown, so the count stands even if the reveal never finishes.
            Singleton<ImportedActivityModel>.Instance.IsCashOutCanClick = false;
            ChouQu.Stop();
            WenHaos.SetActiveSilent(false);
            Singleton<ImportedActivityModel>.Instance.localActivityData.redPacketSignData.signLuckCount++;
            Singleton<ImportedActivityModel>.Instance.localActivityData.redPacketSignData.signLuckTime = ManagerMediator.SystemTimeManager.ServerTime;
            Singleton<ImportedActivityModel>.Instance.SaveData();
            foreach (var item in Elements)
            {
                item.transform.localScale = Vector2.one;
            }
            // The result comes from the model and does not depend on which card was tapped.
            PlayXuanZhong(Singleton<ImportedActivityModel>.Instance.GetCashOutIndex());
        }

        /// <summary>
        /// 播放选中动画
        /// </summary>
        public void PlayXuanZhong(int index)
        {
            // Table rows start at 1, so result index 0 reads row 1; with no row nothing is
            // revealed and _redPacketLuck stays null.
            _redPacketLuck = ManagerMediator.DataManager.GetTableData<TableTemplateMyRedPacketLuck>(index+1);
            if (_redPacketLuck == null) return;
            // The won face goes on the tapped card and the other two follow mod 3; a GOLD result
            // on card 2 gives gold on 2, empty on 0 and money on 1. Any type other than EMPTY or
            // GOLD counts as money.
            if (_redPacketLuck.ItemType == "EMPTY")
            {
                SetEmpty(_index);
                SetJinBi((_index+1)%3);
                SetMoney((_index+2)%3);
            }else if (_redPacketLuck.ItemType == "GOLD")
            {
                SetJinBi(_index);
                SetEmpty((_index+1)%3);
                SetMoney((_index+2)%3);
            }
            else
            {
                SetMoney(_index);
                SetEmpty((_index+1)%3);
                SetJinBi((_index+2)%3);
            }
            // The animator is enabled and started from normalized time 0, so the open animation
            // plays from its beginning.
            Animators[_index].enabled = true ;
            Animators[_index].Play("OneDrawOpen",0,0f);
        }

        /// <summary>
        /// 金币
        /// </summary>
        private void SetJinBi(int index)
        {
            Names[index].text = ManagerMediator.TextDict.GetString(TextDictType.MyRedPacketDaLiangJinBi);
            // Icon scale marks the face: 0.5 for gold, 1 for empty and 1.6 for money.
            Icons[index].transform.localScale = new Vector2(0.5f,0.5f);
        }

        /// <summary>
        /// 谢谢参与
        /// </summary>
        private void SetEmpty(int index)
        {
            Names[index].text = ManagerMediator.TextDict.GetString(TextDictType.MyRedPacketThankEnjoy);
            Icons[index].transform.localScale = Vector2.one;
        }

        /// <summary>
        /// 设置提现金额
        /// </summary>
        private void SetMoney(int index)
        {
            Names[index].text = ManagerMediator.TextDict.GetString(TextDictType.MyRedPacketOneYuanTiXian,_money);
            Icons[index].transform.localScale = new Vector2(1.6f,1.6f);
        }

        public void OpenPai()
        {
            // Only a gold result opens a reward screen, which receives the gold amount from the
            // row; other results show nothing here.
            if (_redPacketLuck != null &&_redPacketLuck.ItemType == "GOLD")
            {
                Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam()
                {
                    UIName = UIDefine.Name.BallGetSomethingSuccess,
                    ShowParams = new object[] {ItemType.GOLD,_redPacketLuck.Count}
                });
            }
            // Clearing the result keeps a second call from paying out again, and the refresh
            // updates the buttons to the new count.
            _redPacketLuck = null;
            Refresh();
        }
        
        public void CloseOneDraw()
        {
            Transform.gameObject.SetActiveSilent(false);
        }

        public void ShowVideo()
        {
            // When IsDebug returns true, the ad is skipped and the draw starts at once.
            if (NativeCodeGlobalInterface.IsDebug())
            {
                PlayChouQu();
                return;
            }

            if (ChannelAllSDKManager.isVideoReady(true))
            {
                ChannelAllSDKManager.ShowVideo(ShowVideoSuccess, ShowVideoFail, "", "");
            }
            else
            {
                // When no video is ready it is reloaded and nothing else happens, so the player
                // has to tap again.
                ChannelAllSDKManager.reloadVideo();
            }
        }
        
        private void ShowVideoSuccess()
        {
            ChannelSDKManager.RewardReport("rewardSuccess", "cashoutOpportunity");
            PlayChouQu();
        }
        
        
        public void ShowVideoFail()
        {
          
        }
    }
}
