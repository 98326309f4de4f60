/*
 * Holds the per-run state of the 3D merge game in one Singleton. setLevel derives the range of
 * numbers new balls can carry from the target level, getNewValue draws from that range, and
 * getNameByValue turns a tier number into its label. Skin and table changes, and the star earned
 * by a third merge, are broadcast through NResponder. initData starts a run from the saved
 * BallModel level, and ResetData restores the defaults.
 */
using System.Collections;
using UnityEngine;
using com.bribevex.Common;
using com.bribevex.Context.Game.Ball;
using com.bribevex.Context.Game3D.constants;
using com.bribevex.Context.Game3D.vo;

namespace com.bribevex.Context.Game3D.responder
{
    /// <summary>
    /// 3D台球游戏的数据：当前关卡（目标数字）、出球范围、等待发射的球、连击数、皮肤与球台
    /// </summary>
    public class Game3DModelLocator : Singleton<Game3DModelLocator>
    {
        //数字起点固定在1时每次出球的档数；起点随关卡上移后的档数（同方块、对战玩法）
        private const int DropCountLow = 4;
        private const int DropCountHigh = 5;
        //一次发射里合成几次奖励星星
        private const int ComboStarCount = 3;
        //等待发射的球所在的出球口（球桌表面y=0，z<-3.3为出球区）
        private static readonly Vector3 s_WaitBallPos = new Vector3(0f, 0f, -4.5f);

        /// <summary>当前关卡，合成出这个数字即过关</summary>
        public int level;
        /// <summary>本关最小的数字</summary>
        public int numberFrom;
        /// <summary>本关出球的最大数字</summary>
        public int numberTo;
        /// <summary>本关已成功，正在播放过关动画</summary>
        public bool isSuccess;
        /// <summary>等待发射的球</summary>
        public GameObject waitBall;
        /// <summary>等待发射的球的颜色，箭头用它着色</summary>
        public Color newBallColor = Color.white;
        /// <summary>本次发射后的合成次数</summary>
        public int ClickCount;
        public BallSkinVO currentBallSkin;
        public TableModelVO currentTableModel;

        public Game3DModelLocator()
        {
            // The constructor already sets a level, so numberFrom and numberTo are valid before
            // initData runs.
            setLevel(Game3DConfig.LevelFrom);
        }

        /// <summary>
        /// 开局：按存档的关卡初始化
        /// </summary>
        public void initData()
        {
            // A saved number below Game3DConfig.LevelFrom is raised to it; skin and table choices
            // are kept, unlike in ResetData.
            setLevel(Mathf.Max(Game3DConfig.LevelFrom, BallModel.Instance.CurrentNum));
            isSuccess = false;
            waitBall = null;
            ClickCount = 0;
        }

        /// <summary>
        /// 退出游戏：清空本局数据
        /// </summary>
        public void ResetData()
        {
            setLevel(Game3DConfig.LevelFrom);
            isSuccess = false;
            waitBall = null;
            newBallColor = Color.white;
            ClickCount = 0;
            currentBallSkin = null;
            currentTableModel = null;
        }

        /// <summary>
        /// 换小球皮肤，isInit为开局时设置（不通知刷新场上的球）
        /// </summary>
        public void resetBallSkin(int index, bool isInit)
        {
            // Out-of-range indices are clamped to the first or last skin rather than throwing.
            index = Mathf.Clamp(index, 0, Game3DConfig.ballSkins.Length - 1);
            currentBallSkin = Game3DConfig.ballSkins[index];
            if (currentBallSkin.Type == 2)
            {
                //贴图球按数字取贴图
                Game3DConfig.LoadBallTextures(currentBallSkin.SkinPath);
            }
            if (!isInit)
            {
                // At init no Update_Skin event goes out, and the event itself carries no
                // arguments.
                Singleton<NResponder>.Instance.dispatchEvent(Message3DType.Update_Skin, null);
            }
        }

        /// <summary>
        /// 换球台
        /// </summary>
        public void resetTableModel(int index)
        {
            index = Mathf.Clamp(index, 0, Game3DConfig.tableModels.Length - 1);
            currentTableModel = Game3DConfig.tableModels[index];
            ArrayList arr = new ArrayList();
            arr.Add(currentTableModel.Id);
            // Unlike skins, every table change is announced, with the table's Id as the only list
            // element.
            Singleton<NResponder>.Instance.dispatchEvent(Message3DType.Update_Table, arr);
        }

        /// <summary>
        /// 设置关卡：目标数字为关卡，场上数字最多跨 ballScales 的档数，出球从最小数字起取4档（起点上移后5档）
        /// </summary>
        public void setLevel(int value)
        {
            level = value;
            // maxTiers is one less than the length of ballScales, and numberFrom stays at 1 while
            // level is at most maxTiers+1. With 11 scales, maxTiers is 10: level 11 gives 1..4,
            // while level 15 gives numberFrom 5 and numberTo 9.
            int maxTiers = Game3DConfig.ballScales.Length - 1;
            if (level - maxTiers <= 1)
            {
                numberFrom = 1;
                numberTo = numberFrom + DropCountLow - 1;
            }
            else
            {
                numberFrom = level - maxTiers;
                numberTo = numberFrom + DropCountHigh - 1;
            }
        }

        /// <summary>
        /// 下一个球的数字，在 numberFrom..numberTo 中随机
        /// </summary>
        public int getNewValue()
        {
            // UnityEngine.Random.Range with ints excludes the upper bound, hence the +1 so that
            // numberTo itself can appear.
            return Random.Range(numberFrom, numberTo + 1);
        }

        /// <summary>
        /// 等待发射的球的位置：出球口，球放在台面上
        /// </summary>
        public Vector3 getWaitBallPos(GameObject ball)
        {
            // Half the y scale is treated as the radius, so a ball scaled 1.4 is placed at y 0.7;
            // a null ball uses 0.5.
            float radius = ball != null ? ball.transform.localScale.y * 0.5f : 0.5f;
            return new Vector3(s_WaitBallPos.x, s_WaitBallPos.y + radius, s_WaitBallPos.z);
        }

        /// <summary>
        /// 场上的球达到上限的三分之二时，红包改由炸弹球带出，帮助清台
        /// </summary>
        public bool isBomb(int ballCount)
        {
            if (isSuccess)
            {
                return false;
            }
            // Multiplying both sides avoids integer division: with a limit of 30, bombs start at
            // 20 balls, since 20*3 = 60 ≥ 30*2 = 60. During the success animation the result is
            // always false.
            return ballCount * 3 >= BallModel.Instance.BallNumsLimit * 2;
        }

        /// <summary>
        /// 记一次合成，一次发射合成3次奖励一颗星星球
        /// </summary>
        public void addOneClick()
        {
            ClickCount++;
            // The star is sent only when the count reaches exactly 3; later merges add none until
            // ClickCount is set back below 3.
            if (ClickCount == ComboStarCount)
            {
                ArrayList arr = new ArrayList();
                arr.Add(BallBuffType.star);
                arr.Add(1);
                Singleton<NResponder>.Instance.dispatchEvent(Message3DType.Add_Buff, arr);
            }
        }

        /// <summary>
        /// 数字的显示名：1、2、4…512，之后按K、M、G…进位（1K=1024）
        /// </summary>
        public string getNameByValue(int value)
        {
            // value is clamped so that 0 and negatives label like 1. If numberList held 10 entries
            // and unitListBase held 4, value 11 gives index 10, that is numberList[0] with
            // unitListBase[1]. Value 41 gives unitIndex 4, the first loopListBase unit, and later
            // units cycle through loopListBase.
            int index = Mathf.Max(0, value - 1);
            string number = Game3DConfig.numberList[index % Game3DConfig.numberList.Length];
            int unitIndex = index / Game3DConfig.numberList.Length;
            string unit;
            if (unitIndex < Game3DConfig.unitListBase.Length)
            {
                unit = Game3DConfig.unitListBase[unitIndex];
            }
            else
            {
                unit = Game3DConfig.loopListBase[(unitIndex - Game3DConfig.unitListBase.Length) % Game3DConfig.loopListBase.Length];
            }
            return number + unit;
        }
    }
}
