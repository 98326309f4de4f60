/*
 * Tests for the on-screen notices: the scrolling marquee column, its absence when the server
 * offers no notice file, and the top notice that shows queued texts one at a time. Each test boots
 * the game through Startup, drives simulated time with PlayerLoop, and then reads the live UI
 * objects held by UIModel.
 */
using com.bribevex.Common;
using com.bribevex.Context.Game.GuangBo;
using com.bribevex.Context.UI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class GuangBoTests
    {
        [Fact]
        public void TheMarqueeScrollsTheDefaultNoticesOneAfterAnother()
        {
            // Outside the fresh load of the game's assemblies this runs the same test inside one
            // and returns true, so the body below runs only in the isolated copy with new static
            // state.
            if (Isolated.Enter(this)) return;
            Startup.ToLogin();
            var column = Singleton<UIModel>.Instance.GuangBoColumn;
            var text = column.GetComponentInChildren<Text>(true);
            // The marquee text starts with the first default notice and has moved left by more
            // than 100 units two seconds later. It then ends and reopens with the second notice,
            // so notices play one after another rather than at once.
            Assert.True(PlayerLoop.RunUntil(() => column.activeSelf, 6f), "no marquee");
            Assert.StartsWith("健康游戏忠告", text.text);
            PlayerLoop.Run(2f);
            Assert.True(text.transform.localPosition.x < -100);
            Assert.True(PlayerLoop.RunUntil(() => !column.activeSelf, 12f), "the marquee did not end");
            Assert.True(PlayerLoop.RunUntil(() => column.activeSelf, 6f), "no next marquee");
            Assert.StartsWith("适度游戏益脑", text.text);
        }

        [Fact]
        public void NoMarqueeWhenTheServerHasNoGuangBoFile()
        {
            if (Isolated.Enter(this)) return;
            Startup.Run();
            // The flag is turned off once the game has booted, and no marquee must come up during
            // the next 15 simulated seconds while the login screen stays up.
            Start.Boot.Server.IsGuangBoShow = false;
            PlayerLoop.Run(15f);
            Assert.NotNull(Singleton<UIModel>.Instance.GetActiveUI(UIDefine.Name.Login));
            Assert.False(Singleton<UIModel>.Instance.GuangBoColumn.activeSelf);
        }

        [Fact]
        public void TopNoticesSlideDownOneAtATimeAndLeave()
        {
            if (Isolated.Enter(this)) return;
            Startup.ToLogin();
            var notice = Singleton<UIModel>.Instance.TopNotice;
            // All three notices are dispatched in the same frame, so the second and third must
            // wait in a queue behind the first.
            foreach (var content in new[] { "A", "B", "C" })
                GuangBoSignalManager.Instance.CommandSignalManager.TopNoticeSignal.Dispatch(content);
            PlayerLoop.Run(0.5f);
            Assert.True(notice.gameObject.activeSelf);
            Assert.Equal("A", notice.txt_content.text);
            Assert.Equal(10, notice.transform.localPosition.y);
            Assert.True(PlayerLoop.RunUntil(() => notice.txt_content.text == "B", 6f), "B did not follow A");
            float shown = Time.time;
            Assert.True(PlayerLoop.RunUntil(() => notice.txt_content.text == "C", 3f), "C did not follow B");
            // C replaces B between 2 and 2.6 seconds after B appeared, which bounds how long each
            // queued notice stays on screen.
            Assert.InRange(Time.time - shown, 2f, 2.6f);
            Assert.True(PlayerLoop.RunUntil(() => !notice.gameObject.activeSelf, 6f), "the notice did not leave");
            PlayerLoop.Run(0.3f);
            // 10 is the shown position and 150 the resting position after the notice has slid
            // away.
            Assert.Equal(150, notice.transform.localPosition.y);
        }
    }
}
