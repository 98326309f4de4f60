using com.bribevex.Common;
using com.bribevex.Context.UI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class UITests
    {
        [Fact]
        public void TheStartReachesTheLoginScreen()
        {
            if (Isolated.Enter(this)) return;
            Startup.ToLogin();
            Assert.NotNull(Singleton<UIModel>.Instance.GetActiveUI(UIDefine.Name.Login));
        }

        [Fact]
        public void AMessageBoxShowsItsTextsAndRunsItsConfirmAction()
        {
            if (Isolated.Enter(this)) return;
            Startup.ToLogin();
            bool confirmed = false;
            Singleton<UISignalManager>.Instance.OpenMessageBoxSignal.Dispatch(
                new OpenMessageBoxCommand.CommandParam(MessageBoxDictType.MessageBox3, () => confirmed = true, content: "请更新到1.0.1"));
            Assert.True(PlayerLoop.RunUntil(() => GameObject.Find("MessageBox3/Panel/Confirm") != null, 3f));
            PlayerLoop.Run(1f);
            Assert.Equal("新版本", GameObject.Find("MessageBox3/Panel/Title/Text").GetComponent<Text>().text);
            Assert.Equal("请更新到1.0.1", GameObject.Find("MessageBox3/Panel/Content").GetComponent<Text>().text);

            Startup.Tap("MessageBox3/Panel/Confirm");
            Assert.True(confirmed);
            PlayerLoop.Run(0.5f);
            Assert.Null(GameObject.Find("MessageBox3/Panel/Confirm"));
        }
    }
}
