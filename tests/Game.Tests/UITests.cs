/*
 * Drives the UI layer the way the game does: each test dispatches signals on UISignalManager (or a
 * few other managers), runs frames through PlayerLoop, then checks UIModel's lists or finds
 * objects by their hierarchy path. Startup brings the program to the Login or MainGame screen
 * first, so every test starts from a running UI. The singletons keep their state across calls,
 * which is why the assembly runs these tests one at a time. Each test returns at once when
 * Isolated.Enter(this) is true, and otherwise goes on in the same call.
 */
using System;
using System.Linq;
using com.bribevex;
using com.bribevex.Common;
using com.bribevex.Context.UI;
using com.bribevex.Context.Game.Ball;
using com.bribevex.Context.Game.Scene;
using com.bribevex.SDK;
using com.bribevex.SDK.UI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class UITests
    {
        /// <summary>
        /// UIModel holds the active views, the stack of full screens, the pop-ups of each full
        /// screen and the closed views kept in the cache.
        /// </summary>
        static UIModel Model => Singleton<UIModel>.Instance;
        static UISignalManager Signals => Singleton<UISignalManager>.Instance;
        /// <summary>
        /// Half a second of frames after the dispatch lets the open command finish, so the asserts
        /// that follow see the view in place.
        /// </summary>
        static void Open(UIDefine.Name name) { Signals.OpenUISignal.Dispatch(new OpenUICommand.CommandParam { UIName = name }); PlayerLoop.Run(0.5f); }
        static void Close(UIDefine.Name name) { Signals.CloseUISignal.Dispatch(name); PlayerLoop.Run(0.5f); }
        /// <summary>
        /// A view counts as shown only when the model still has it active and its object is active
        /// in the hierarchy; a full screen kept under a newer one (Login under BrickMain) is in the
        /// model but not shown.
        /// </summary>
        static bool Shown(UIDefine.Name name) => Model.GetActiveUI(name) is UIView view && view.gameObject.activeInHierarchy;
        /// <summary>
        /// Unlike Startup.TextAt this throws when nothing is found at the path, so it is used only
        /// where the text must be there.
        /// </summary>
        static string TextAt(string path) => GameObject.Find(path).GetComponent<Text>().text;

        [Fact]
        public void TheStartReachesTheLoginScreen()
        {
            if (Isolated.Enter(this)) return;
            Startup.ToLogin();
            Assert.NotNull(Singleton<UIModel>.Instance.GetActiveUI(UIDefine.Name.Login));
        }

        [Fact]
        public void FullScreensAndPopUpsOpenCloseAndTheFormerFullScreenComesBackWithItsPopUps()
        {
            if (Isolated.Enter(this)) return;
            Startup.ToLogin();
            // BrickMain needs a server time, and without a login none has been set.
            com.bribevex.ManagerMediator.SystemTimeManager.ServerTime = com.bribevex.ManagerMediator.SystemTimeManager.GetTimeStamp(); // BrickMain shows after a login, which sets the server time
            Assert.True(Shown(UIDefine.Name.RealNameAuthentication));

            Open(UIDefine.Name.BrickMain);
            Assert.True(Shown(UIDefine.Name.BrickMain));
            Assert.False(Shown(UIDefine.Name.Login) || Shown(UIDefine.Name.RealNameAuthentication));
            // The full screens are listed oldest first; opening BrickMain hides Login together
            // with its pop-up RealNameAuthentication.
            Assert.Equal(new[] { UIDefine.Name.Login, UIDefine.Name.BrickMain }, Model.FullScreenUINames);

            Open(UIDefine.Name.Setting);
            Assert.True(Shown(UIDefine.Name.Setting) && Shown(UIDefine.Name.BrickMain));
            // While a pop-up is over it, the full screen stops blocking raycasts, and it blocks
            // them again once the pop-up closes.
            Assert.False(Model.GetActiveUI(UIDefine.Name.BrickMain).IsBlocksRaycasts);
            Assert.Equal(new[] { UIDefine.Name.Setting }, Model.PopupUINames[UIDefine.Name.BrickMain]);

            Close(UIDefine.Name.Setting);
            Assert.False(Shown(UIDefine.Name.Setting));
            Assert.True(Model.GetActiveUI(UIDefine.Name.BrickMain).IsBlocksRaycasts);
            // Closing the last pop-up leaves an empty list under BrickMain's key;
            // CloseUIAndPromptSignal removes the key itself.
            Assert.Empty(Model.PopupUINames[UIDefine.Name.BrickMain]);

            Close(UIDefine.Name.BrickMain);
            Assert.False(Shown(UIDefine.Name.BrickMain));
            // Closing the top full screen brings back the one below with the pop-ups it had.
            Assert.True(Shown(UIDefine.Name.Login) && Shown(UIDefine.Name.RealNameAuthentication));
            Assert.Equal(new[] { UIDefine.Name.Login }, Model.FullScreenUINames);
        }

        [Fact]
        public void CloseUIAndPromptClosesAFullScreenWithItsPopUps()
        {
            if (Isolated.Enter(this)) return;
            Startup.ToLogin();
            com.bribevex.ManagerMediator.SystemTimeManager.ServerTime = com.bribevex.ManagerMediator.SystemTimeManager.GetTimeStamp(); // BrickMain shows after a login, which sets the server time
            Open(UIDefine.Name.BrickMain);
            Open(UIDefine.Name.Setting);

            // Closes BrickMain and the Setting pop-up over it in one step.
            Signals.CloseUIAndPromptSignal.Dispatch(UIDefine.Name.BrickMain);
            PlayerLoop.Run(0.5f);
            Assert.False(Shown(UIDefine.Name.BrickMain) || Shown(UIDefine.Name.Setting));
            Assert.False(Model.PopupUINames.ContainsKey(UIDefine.Name.BrickMain));
            Assert.True(Shown(UIDefine.Name.Login));
        }

        [Fact]
        public void AllScreensHideAndShowAndCloseBeforeASceneChange()
        {
            if (Isolated.Enter(this)) return;
            Startup.ToLogin();
            Signals.ShowPromptSignal.Dispatch("提示");
            // With every canvas inactive, GameObject.Find can't reach the prompt's text, since it
            // only finds active objects; showing the canvases again brings back the same prompt
            // text.
            Signals.ShowHideAllUISignal.Dispatch(false);
            Assert.All(Model.Canvases.Values, canvas => Assert.False(canvas.gameObject.activeSelf));
            Assert.Null(GameObject.Find("UITop/Prompt/Bg/Text"));
            Signals.ShowHideAllUISignal.Dispatch(true);
            Assert.Equal("提示", TextAt("UITop/Prompt/Bg/Text"));

            // Before a scene change every view is closed and the full-screen stack is emptied, so
            // nothing of Login is left to find.
            Signals.CloseAllUIBeforeChangeSceneSignal.Dispatch();
            PlayerLoop.Run(0.5f);
            Assert.Empty(Model.ActiveUIViews);
            Assert.Empty(Model.FullScreenUINames);
            Assert.Null(GameObject.Find("Login/WeiXinLogin"));
        }

        [Fact]
        public void AScreenClosedWithACacheTimeIsReusedAndDestroyedAfterItsTime()
        {
            if (Isolated.Enter(this)) return;
            // A returning player lands on MainGame with the boxes over it closed, so BrickMain
            // opens from there.
            Startup.AsReturningPlayer();
            Open(UIDefine.Name.BrickMain);
            var view = Model.GetActiveUI(UIDefine.Name.BrickMain);
            Close(UIDefine.Name.BrickMain);
            // Closing does not destroy the view: it is kept in the cache under its name.
            Assert.True(Model.CachedUIViewDict.ContainsKey(UIDefine.Name.BrickMain));

            Open(UIDefine.Name.BrickMain);
            // Opening again within the cache time reuses the very same view instance.
            Assert.Same(view, Model.GetActiveUI(UIDefine.Name.BrickMain));
            Close(UIDefine.Name.BrickMain);
            // BrickMain has now been shown twice, so by that rule it is kept 60 + 2 × 30 = 120 s:
            // still cached after 90 s, gone by 90 + 45 = 135 s.
            PlayerLoop.Run(90f); // Cache1: one minute, plus 30 s for each showing
            // The comparison with null uses UnityEngine.Object's equality, which reports a
            // destroyed object as null.
            Assert.True(view != null && Model.CachedUIViewDict.ContainsKey(UIDefine.Name.BrickMain));
            PlayerLoop.Run(45f);
            Assert.True(view == null, "the cached screen is destroyed after its time");
            Assert.Empty(Model.CachedUIViewDict);
        }

        [Fact]
        public void APromptFloatsTheTextOfAWrongRealNameEntry()
        {
            if (Isolated.Enter(this)) return;
            Startup.ToLogin();
            // Tapping Sure with the name left empty floats a prompt, which is gone two seconds
            // later.
            Startup.Tap("RealNameAuthentication/Panel/Sure");
            PlayerLoop.Run(0.2f);
            Assert.Equal("请输入姓名！", TextAt("UITop/Prompt/Bg/Text"));
            PlayerLoop.Run(2f);
            Assert.Null(GameObject.Find("UITop/Prompt"));
        }

        [Fact]
        public void ABubbleShowsOverATransformAndADoubleClickShowsItsCount()
        {
            if (Isolated.Enter(this)) return;
            Startup.ToLogin();
            // The bubble is put under the given transform as a child named QiPao; the double-click
            // count shows on UITop with a × before it.
            Signals.QiPaoSignal.Dispatch("加油", GameObject.Find("Login/WeiXinLogin").transform);
            Singleton<BallSignalManager>.Instance.ShowDoubleClickSignal.Dispatch(3);
            PlayerLoop.Run(0.2f);
            Assert.Equal("加油", TextAt("Login/WeiXinLogin/QiPao/Text"));
            Assert.Equal("×3", TextAt("UITop/DoubleClick/Text"));
        }

        [Fact]
        public void MessageBoxesShowTheirRowsTextsAndRunTheirConfirmAndCancelActions()
        {
            if (Isolated.Enter(this)) return;
            Startup.ToLogin();
            int confirmed = 0, cancelled = 0;
            // Opens a box of the type with a confirm action that counts up and, only when asked, a
            // cancel action; after half a second it taps the path when one is given, then runs
            // half a second more.
            void Box(MessageBoxDictType type, string tap, bool cancelAction = false)
            {
                Signals.OpenMessageBoxSignal.Dispatch(new OpenMessageBoxCommand.CommandParam(type, () => confirmed++, cancelAction ? () => cancelled++ : null));
                PlayerLoop.Run(0.5f);
                if (tap != null) Startup.Tap(tap);
                PlayerLoop.Run(0.5f);
            }

            // The counters add up over the whole test: LogOut confirm 1, LogOut cancel 1,
            // LoginError cancel 2 and confirm 2, ExitTishi confirm 3, MessageBoxBuy 4, SeverClose
            // 5.
            Box(MessageBoxDictType.LogOut, null);
            Assert.Equal(new[] { "提示", "确定要退出登录吗？", "退出后需要重新登录", "确定", "取消" },
                new[] { "Title/Text", "TipText", "WarningTipText", "RightButton/Text", "LeftButton/Text" }.Select(p => TextAt("MessageBox/Panel/" + p)));
            Startup.Tap("MessageBox/Panel/RightButton");
            PlayerLoop.Run(0.5f);
            Assert.Equal(1, confirmed);
            Assert.False(Shown(UIDefine.Name.MessageBox));
            Box(MessageBoxDictType.LogOut, "MessageBox/Panel/LeftButton", true);
            Assert.Equal(1, cancelled);
            Assert.False(Shown(UIDefine.Name.MessageBox));

            Box(MessageBoxDictType.LoginError, null, true);
            Assert.Equal(new[] { "提示", "登录失败", "确定", "取消" },
                new[] { "Title/Text", "Content", "Confirm/Text", "Cancel/Text" }.Select(p => TextAt("MessageBox1/Panel/" + p)));
            // One frame after Cancel the Confirm button is still active, since Tap asserts that
            // the object exists.
            Startup.Tap("MessageBox1/Panel/Cancel");
            Assert.Equal(2, cancelled);
            Startup.Tap("MessageBox1/Panel/Confirm");
            PlayerLoop.Run(0.5f);
            Assert.Equal(2, confirmed);
            Assert.False(Shown(UIDefine.Name.MessageBox1));

            Box(MessageBoxDictType.ExitTishi, null);
            Assert.Equal("确定要退出游戏吗？", TextAt("MessageBox2/Panel/Content"));
            // This box was opened without a cancel action, so tapping Cancel closes it and no
            // counter moves.
            Startup.Tap("MessageBox2/Panel/Cancel");
            PlayerLoop.Run(0.5f);
            Assert.False(Shown(UIDefine.Name.MessageBox2));
            Box(MessageBoxDictType.ExitTishi, "MessageBox2/Panel/Confirm");
            Assert.Equal(3, confirmed);

            // MessageBox3 closes on Cancel, with no cancel action given.
            Box(MessageBoxDictType.MessageBox3, "MessageBox3/Panel/Cancel");
            Assert.False(Shown(UIDefine.Name.MessageBox3));

            Box(MessageBoxDictType.GoodLuckBoxBuy, null);
            Assert.Equal("购买", TextAt("MessageBoxBuy/Panel/Title/Text"));
            Assert.Equal("确定花费金币购买吗？", TextAt("MessageBoxBuy/Panel/CostValue/CurrencyIcon/SureCost1"));
            Startup.Tap("MessageBoxBuy/Panel/RightButton");
            PlayerLoop.Run(0.5f);
            Assert.Equal(4, confirmed);
            Assert.False(Shown(UIDefine.Name.MessageBoxBuy));

            Box(MessageBoxDictType.SeverClose, null);
            Assert.Equal("重新连接", TextAt("MessageBoxConnection/Panel/Confirm/Text"));
            Assert.NotNull(GameObject.Find("MessageBoxConnection/Panel/Content1")); // over the Login screen
            Startup.Tap("MessageBoxConnection/Panel/Confirm");
            PlayerLoop.Run(0.5f);
            Assert.Equal(5, confirmed);
            Assert.False(Shown(UIDefine.Name.MessageBoxConnection));

            // FunctionUnavailable lays its lines out as numbered rows in a scroll view and closes
            // on Quit, not on a confirm button.
            Box(MessageBoxDictType.FunctionUnavailable, null);
            Assert.Equal(new[] { "功能暂未开放", "敬请期待" },
                new[] { 0, 1 }.Select(i => TextAt("MessageTextBox/Panel/Scroll View/Viewport/Content/WarningTipText" + i)));
            Startup.Tap("MessageTextBox/Quit");
            PlayerLoop.Run(0.5f);
            Assert.False(Shown(UIDefine.Name.MessageTextBox));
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
            // The confirm action runs within the tap's frame; the box itself is only gone after
            // further frames.
            Assert.True(confirmed);
            PlayerLoop.Run(0.5f);
            Assert.Null(GameObject.Find("MessageBox3/Panel/Confirm"));
        }

        [Fact]
        public void TheSceneBackgroundShowsItsLeftAndRightSpritesAndHides()
        {
            if (Isolated.Enter(this)) return;
            Startup.ToLogin();
            // Given the left sprite, the right side gets its pair, named with 2 in place of 1, and
            // the scene canvas turns on.
            Signals.ShowOrHideSceneBackgroundSignal.Dispatch(true, SpriteId.Image_QianDao_XinXiKuang1);
            Assert.True(Model.SceneCanvas.gameObject.activeSelf);
            Assert.Equal("Image_QianDao_XinXiKuang1", Model.SceneBackgroundElementView.BackgroundLeft.sprite.name);
            Assert.Equal("Image_QianDao_XinXiKuang2", Model.SceneBackgroundElementView.BackgroundRight.sprite.name);
            // Hiding needs no sprite, so the enum's invalid value is passed.
            Signals.ShowOrHideSceneBackgroundSignal.Dispatch(false, TypeUtils.GetEnumInvalid<SpriteId>());
            Assert.False(Model.SceneCanvas.gameObject.activeSelf);
        }

        [Fact]
        public void AUI3DActorStandsUnderItsScreensCameraAndIsTakenDownWhenDestroyed()
        {
            if (Isolated.Enter(this)) return;
            Startup.ToLogin();
            var camera = Model.GetUI3DActorCamera(UIDefine.Name.Login);
            var actor = ManagerMediator.ActorObjectManager.CreateUI3DActor("Prefabs/Game3D/SphereShadow", camera, new TransformHelper.TransformData(camera.transform));
            // The actor loads in a coroutine; half a second of frames lets it finish before its
            // hierarchy is checked.
            ContextEntranceUtils.StaticStartCoroutine(actor.InstantiateAsync(true, ManagerMediator.UIModelPreloadedPrefabPoolManager, PrefabPoolManager.PrefabPriority.High));
            PlayerLoop.Run(0.5f);
            var floor = actor.UIFloor;
            // The chain is camera, then the UI floor, then a Stand object, then the actor, which
            // is put on layer 8.
            Assert.Same(camera.transform, floor.parent);
            Assert.Equal("Stand", actor.Transform.parent.name);
            Assert.Same(floor, actor.Transform.parent.parent);
            Assert.Equal(8, actor.Transform.gameObject.layer);

            // Destroying the actor also takes down its floor: the actor drops its reference and
            // the floor object reads as destroyed.
            ManagerMediator.ActorObjectManager.DestroyObjectImmediately(actor);
            PlayerLoop.Run(0.2f);
            Assert.Null(actor.UIFloor);
            Assert.True(floor == null);
        }

        [Fact]
        public void ExpAndZhanLiChangesArePrompted()
        {
            if (Isolated.Enter(this)) return;
            Startup.ToLogin();
            Signals.AddExpPromptSignal.Dispatch(new AddExpPromptCommand.CommandParam { AddExp = 50 });
            PlayerLoop.Run(0.2f);
            Assert.Equal("经验+50", TextAt("UITop/Prompt/Bg/Text"));

            // Both changes wait out a 0.5 s delay, so nothing shows at 0.2 s; at 0.7 s a single
            // prompt shows the later total 115 and the sum of the two changes, 10 + 5 = 15.
            Signals.ZhanLiChangePromptSignal.Dispatch(new ZhanLiChangePromptCommand.CommandParam { TotalValue = 110, ChangeValue = 10, DelayTime = 0.5f });
            Signals.ZhanLiChangePromptSignal.Dispatch(new ZhanLiChangePromptCommand.CommandParam { TotalValue = 115, ChangeValue = 5, DelayTime = 0.5f });
            PlayerLoop.Run(0.2f);
            Assert.Null(GameObject.Find("ZhanLiChangePrompt"));
            PlayerLoop.Run(0.5f);
            const string background = "UITop/ZhanLiChangePrompt/PanelOffset/Background/";
            Assert.Equal("115", TextAt(background + "TotalZhanLi"));
            Assert.Equal("15", TextAt(background + "AddZhanLi"));
            // Both changes are rises, so the decrease row stays hidden.
            Assert.Null(GameObject.Find(background + "DecreaseZhanLi"));
            Assert.Single(GameObject.FindObjectsOfType<Transform>(), t => t.name == "ZhanLiChangePrompt");
        }

        [Fact]
        public void ReturnToMainUIChangesToTheHallSceneWithItsScreensClosed()
        {
            if (Isolated.Enter(this)) return;
            Startup.ToLogin();
            // Within one second the scene change to the hall has finished and the Login screen is
            // closed.
            Signals.ReturnToMainUISignal.Dispatch();
            PlayerLoop.Run(1f);
            Assert.Equal(SceneId.Hall, Singleton<SceneModel>.Instance.CurrentSceneId);
            Assert.False(Singleton<SceneModel>.Instance.IsChangeScene);
            Assert.False(Shown(UIDefine.Name.Login));
        }

        [Fact]
        public void RedPointsShowUpTheirParentsAndAreClearedWhenTheAccountChanges()
        {
            if (Isolated.Enter(this)) return;
            Startup.ToLogin();
            var points = Singleton<UIRedPointManager>.Instance;
            const RedPointNameDefine.RedPointNameType main = RedPointNameDefine.RedPointNameType.ChouKaZhuJieMian,
                free = RedPointNameDefine.RedPointNameType.ChouKa2JiJieMianRedCard, normal = RedPointNameDefine.RedPointNameType.ChouKa2JiJieMianPuTong;
            // Main is set up as the parent of both children, and each child names main as its
            // parent.
            points.InitRedPoint((int)main, (int)free, 0);
            points.InitRedPoint((int)main, (int)normal, 0);
            points.InitRedPoint((int)free, 0, (int)main);
            points.InitRedPoint((int)normal, 0, (int)main);

            points.SetRedPoint(free, true);
            points.SetRedPoint(normal, true);
            Assert.True(points.GetShowOrHideRedPointByRedId(main));
            points.SetRedPoint(free, false);
            // The parent stays lit while any child is lit: with free off, normal still holds it
            // on.
            Assert.True(points.GetShowOrHideRedPointByRedId(main));
            points.SetRedPoint(normal, false);
            Assert.False(points.GetShowOrHideRedPointByRedId(main));

            points.SetRedPoint(free, true);
            // Saving a different account's info clears every red point, children and parent alike.
            ManagerMediator.GameRecord.SaveAccoundInfo("another", "", "", null);
            Assert.False(points.GetShowOrHideRedPointByRedId(free) || points.GetShowOrHideRedPointByRedId(main));
        }
    }
}
