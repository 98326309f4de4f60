/*
 * Fills one record row with the reason, time and signed coin amount of an entry in
 * NewerRedCoinModel's redCoinRecrodArray.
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
	public class RecordElement : AutoInjectUI
    {
        #region Ui控件
        [AutoUIInject("Con")]
        public LinkImageText Con;
        [AutoUIInject("Time")]
        public LinkImageText Time;
        [AutoUIInject("Num")]
        public LinkImageText Num;

        #endregion

        #region 刷新数据
        /// <summary>
        /// _index is 1-based, matching RecordScrollView, which passes dataIndex + 1; index 1 reads
        /// array entry 0.
        /// </summary>
        public void Refresh(int _index)
        {
            Con.text = Singleton<NewerRedCoinModel>.Instance.redCoinRecrodArray[_index - 1].reason;
            Time.text = Singleton<NewerRedCoinModel>.Instance.redCoinRecrodArray[_index - 1].time;
            var coin = Singleton<NewerRedCoinModel>.Instance.redCoinRecrodArray[_index - 1].coin;
            // Only positive amounts get an added plus sign: 50 shows as +50, 0 as 0, and -20 keeps
            // its own minus.
            if (coin > 0)
            {
                Num.text = $"+{coin}";
            }
            else
            {
                //负数包含-符号
                Num.text = $"{coin}";
            }

        }
        #endregion
    }
}
