using System.Collections;
using System.Linq;
using com.bribevex;
using com.bribevex.Common;
using com.bribevex.Context.Game.Ball;
using com.bribevex.Context.Game3D.constants;
using com.bribevex.Context.Game3D.responder;
using com.bribevex.Context.UI;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class BallTests
    {
        static BallModel Model => Singleton<BallModel>.Instance;
        static Game3DModelLocator Locator => Singleton<Game3DModelLocator>.Instance;
        static bool IsOpen(UIDefine.Name name) => Singleton<UIModel>.Instance.IsUIActive(name);

        /// <summary>From MainGame into the billiards game, with the balls of a saved table (their numbers).</summary>
        static void Play(params int[] saved)
        {
            Startup.ToMainGame();
            Model.BallDatas.AddRange(saved.Select((n, i) => new BallData(n, -3f + i % 8 * 0.85f, 0.6f, -2f + i / 8 * 1.3f)));
            Startup.Tap("MainGame/Panel/BilliardEnter");
            Assert.True(PlayerLoop.RunUntil(() => GameObject.Find("BallMain/Panel/NoScale/Back") != null, 5f), "BallMain did not open");
            PlayerLoop.Run(0.5f);
        }

        static BallControl[] TableBalls() => GameObject.Find("Game3D/BallContainer").GetComponentsInChildren<BallControl>().Where(b => !b.isNewBall).ToArray();

        /// <summary>Two balls touch: the engine calls OnCollisionEnter on both.</summary>
        static void Collide(Component a, Component b)
        {
            a.SendMessage("OnCollisionEnter", new Collision(b.GetComponent<Collider>(), new Vector3(0, 0, 3)), SendMessageOptions.DontRequireReceiver);
            b.SendMessage("OnCollisionEnter", new Collision(a.GetComponent<Collider>(), new Vector3(0, 0, -3)), SendMessageOptions.DontRequireReceiver);
            PlayerLoop.Frame();
        }

        static string Text(string path) => GameObject.Find(path).GetComponent<Text>().text;

        [Fact]
        public void ADragAimsTheArrowAndTheReleaseThrowsTheWaitingBall()
        {
            if (Isolated.Enter(this)) return;
            Play();
            var ball = Locator.waitBall;
            var arrow = Object.FindObjectOfType<ArrowControl>();
            var at = Camera.main.WorldToScreenPoint(arrow.transform.position);
            Input.SetMouse(new Vector3(at.x, at.y - 200, 0), true);
            PlayerLoop.Frame();
            Input.SetMouse(new Vector3(at.x + 100, at.y + 100, 0), true);
            PlayerLoop.Frame();
            Assert.Equal(45f, arrow.transform.eulerAngles.y, 1);
            Input.SetMouse(new Vector3(at.x + 500, at.y + 1, 0), true);
            PlayerLoop.Frame();
            Assert.Equal(80f, arrow.transform.eulerAngles.y, 1);
            Input.SetMouse(new Vector3(at.x + 500, at.y + 1, 0), false);
            PlayerLoop.Frame();

            var cast = ball.GetComponent<BallControl>();
            Assert.False(cast.isNewBall);
            Assert.False(ball.GetComponent<Rigidbody>().isKinematic);
            Assert.Null(Locator.waitBall);
            Assert.Equal(1, Model.BallNums);
            PlayerLoop.Run(0.5f);
            Assert.NotNull(Locator.waitBall);
            Assert.NotSame(ball, Locator.waitBall);
        }

        [Fact]
        public void TwoEqualBallsMergeIntoTheNextNumberAndScore()
        {
            if (Isolated.Enter(this)) return;
            Play(3, 3, 1);
            var balls = TableBalls();
            Collide(balls[0], balls[1]);
            PlayerLoop.Run(0.5f);

            Assert.Equal(new[] { 4, 1 }, TableBalls().Select(b => b.value));
            Assert.Equal(2, Model.CurrentScore);
            Assert.Equal(1, Model.Progress);
            Assert.Contains(ManagerMediator.GameRecord.Role.BallDatas, d => d.Num == 4);
            Assert.Equal("2", Text("BallMain/Panel/NoScale/CurrentScore/Value"));

            Collide(balls[0], TableBalls()[1]);
            Assert.Equal(2, TableBalls().Length);
        }

        [Fact]
        public void ReachingTheTargetNumberPassesToTheNextLevel()
        {
            if (Isolated.Enter(this)) return;
            Play(5, 5);
            Assert.Equal(6, Locator.level);
            var balls = TableBalls();
            Collide(balls[0], balls[1]);
            Assert.True(Locator.isSuccess);
            PlayerLoop.Run(7f);
            Assert.False(Locator.isSuccess);
            Assert.Equal(7, Locator.level);
            Assert.Equal(7, ManagerMediator.GameRecord.Role.CurrentNum);
            Assert.Empty(TableBalls().Where(b => b.value == 6));
            Assert.NotNull(Locator.waitBall);
        }

        [Fact]
        public void EnoughMergesRaiseThePlayerLevelAndOpenBallLevelUp()
        {
            if (Isolated.Enter(this)) return;
            bool refreshed = false;
            Play(2, 2);
            Singleton<NResponder>.Instance.addEventListener("BilliardLevelRedPackRefresh", _ => refreshed = true);
            Model.Progress = ManagerMediator.ConfigManager.IdiomConstantsConfig.BallLevelEXPBase - 1;
            var balls = TableBalls();
            Collide(balls[0], balls[1]);

            Assert.True(PlayerLoop.RunUntil(() => IsOpen(UIDefine.Name.BallLevelUp), 3f));
            PlayerLoop.Run(0.5f);

            Assert.Equal(2, Model.Level);
            Assert.Equal(0, Model.Progress);
            Assert.True(refreshed);
            Assert.Equal("2", Text("BallLevelUp/Panel/LevelInfo/Text/Level/Value"));
            Assert.Equal(2, ManagerMediator.GameRecord.Role.Level);
        }

        [Fact]
        public void ThirtyBallsOnTheTableEndTheGame()
        {
            if (Isolated.Enter(this)) return;
            Play(Enumerable.Repeat(1, 29).ToArray());
            Assert.Equal("x1", GameObject.Find("BallMain/Panel/NoScale/BallNum").GetComponent<TMPro.TextMeshProUGUI>().text);
            Singleton<NResponder>.Instance.dispatchEvent("castball", new ArrayList { Vector3.forward });
            Assert.True(PlayerLoop.RunUntil(() => IsOpen(UIDefine.Name.BallEnd), 2f));
            Assert.True(Model.IsEnd);
        }
    }
}
