/*
 * Styles one day slot of the seven-day panel from the model's redPackCoinSignDays and
 * redPackCoinSignStatus; SevenDaySignUIView calls Refresh with 1-based day numbers.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using com.bribevex.SDK.UI;
using com.bribevex.Common;
using com.bribevex.SDK;

namespace com.bribevex.Context.Game.NewerRedCoin
{
	public class DaySignElement : AutoInjectUI
    {
        #region Ui控件
        [AutoUIInject(true)]
        public Image Icon;
        [AutoUIInject("Fade")]
        public GameObject Fade;
        [AutoUIInject("Gou")]
        public GameObject Gou;

        #endregion

        #region 刷新数据
        /// <summary>
        /// Splits the days into three bands around the signed count. With redPackCoinSignDays at 3,
        /// days 1–3 get XinXiKuang2 with Fade and Gou shown, day 4 is the next slot, and days 5–7
        /// get XinXiKuang2 with both hidden.
        /// </summary>
        public void Refresh(int _index)
        {
            if (_index <= Singleton<NewerRedCoinModel>.Instance.playerInfo.intData.redPackCoinSignDays)
            {
                //已领取
                Icon.SetSprite(SpriteId.Image_QianDao_XinXiKuang2);
                Fade.SetActiveSilent(true);
                Gou.SetActiveSilent(true);
            }
            else
            {
                // Only this next slot can show XinXiKuang1, and only while redPackCoinSignStatus
                // is not 1.
                if (_index == Singleton<NewerRedCoinModel>.Instance.playerInfo.intData.redPackCoinSignDays + 1)
                {
                    //当前第一个还未签到的
                    if (Singleton<NewerRedCoinModel>.Instance.playerInfo.intData.redPackCoinSignStatus == 1)
                    {
                        //今天已经签到
                        Icon.SetSprite(SpriteId.Image_QianDao_XinXiKuang2);
                    }
                    else
                    {
                        //今天能够签到
                        Icon.SetSprite(SpriteId.Image_QianDao_XinXiKuang1);
                    }
                    Fade.SetActiveSilent(false);
                    Gou.SetActiveSilent(false);
                }
                else
                {
                    //后面的未签到
                    Icon.SetSprite(SpriteId.Image_QianDao_XinXiKuang2);
                    Fade.SetActiveSilent(false);
                    Gou.SetActiveSilent(false);
                }
            }
        }
        #endregion
	}
}
