/*
 * Handles the red packet callbacks. Opening records the click time and shows a rewarded video, and
 * the packet is opened only after the video succeeds. IsClickOpen is reset whenever the video is
 * not ready or fails, so the player can tap again.
 */
using com.bribevex.ChannelSDK;
using com.bribevex.Common;
using com.bribevex.Context.Game.Ball;
using UnityEngine;

namespace com.bribevex.SDK.RedPacket
{
    /// <summary>
    /// 游戏对红包回调的实现：点"开"后记下点击时间，播放激励视频，看完视频打开红包；视频没准备好时重新加载，可再次点击
    /// </summary>
    public class RedPacketListenerCustom : RedPacketListener
    {
        public void onInitSuccess()
        {
            Debug.Log("红包初始化成功，用户ID:" + RedPacketManager.Instance.playerId);
        }

        public void onOpen()
        {
            // 记录点击开红包的时间，超过一段时间没有结果时允许再次点击
            Singleton<BallModel>.Instance.LastClickRedOpenTime = ManagerMediator.SystemTimeManager.ServerTime;
            // The click time has already been recorded before this check, so it is set even when
            // the video is not ready.
            if (!IdiomSDKManager.isVideoReady())
            {
                IdiomSDKManager.reloadVideo();
                RedPacketManager.Instance.IsClickOpen = false;
                return;
            }

            IdiomSDKManager.ShowVideo(ShowVideoSuccess, ShowVideoFail);
        }

        private void ShowVideoSuccess()
        {
            // The reward is reported before the packet is opened.
            AllSDKManager.RewardReport("rewardSuccess", "openRedPacket");
            RedPacketManager.Instance.OpenRedPacket();
        }

        private void ShowVideoFail()
        {
            RedPacketManager.Instance.IsClickOpen = false;
        }
    }
}
