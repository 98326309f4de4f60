/*
 * Tests of the login screens: the privacy agreement, the real-name box and the anti-addiction
 * notice. Each test drives the UI by tapping or typing at GameObject paths through Startup,
 * advances frames with PlayerLoop, and then checks UIModel, the role in ManagerMediator.GameRecord
 * and AntiAddictionManager. A test whose Isolated.Enter(this) call returns true ends at once;
 * otherwise it starts from Startup.ToLogin, which leaves the real-name box up.
 */
using com.bribevex;
using com.bribevex.Common;
using com.bribevex.Context.UI;
using com.bribevex.SDK;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class PlayerTests
    {
        static bool IsOpen(UIDefine.Name name) => Singleton<UIModel>.Instance.IsUIActive(name);

        static void Open(UIDefine.Name name)
        {
            // The dispatch alone does not prove the screen opened, so RunUntil waits up to 2
            // seconds of the loop for IsOpen and fails the test if it stays false; the extra 0.2
            // seconds let the opened screen settle before the caller taps into it.
            Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam { UIName = name });
            Assert.True(PlayerLoop.RunUntil(() => IsOpen(name), 2f));
            PlayerLoop.Run(0.2f);
        }

        [Fact]
        public void ThePrivacyAgreementIsKeptWhenAcceptedAndCancelQuits()
        {
            if (Isolated.Enter(this)) return;
            Startup.ToLogin();
            // The real-name box that ToLogin leaves up is cancelled first, so the privacy
            // agreement is opened on its own.
            Startup.Tap("RealNameAuthentication/Panel/Cancel");
            bool quit = false;
            // The handler sets quit when Application.quitting is raised, which is how the Cancel
            // tap is seen to quit the game.
            Application.quitting += () => quit = true;
            Open(UIDefine.Name.PrivateAgreement);
            Startup.Tap("PrivateAgreement/Panel/Cancel");
            // No frames run between the tap and this check, so the quit must be raised inside the
            // Cancel tap itself.
            Assert.True(quit);

            // The same panel then takes Sure, which must both close it and store the agreement.
            Startup.Tap("PrivateAgreement/Panel/Sure");
            PlayerLoop.Run(0.2f);
            Assert.False(IsOpen(UIDefine.Name.PrivateAgreement));
            // A new GameRecord for the same RoleId reads the role back, so HaveAgreement is
            // checked on the stored role, not only on the live one.
            Assert.True(new GameRecord { RoleId = ManagerMediator.GameRecord.RoleId }.Role.HaveAgreement);
        }

        [Fact]
        public void TheRealNameBoxRefusesAMissingNameOrAWrongIdAndAcceptsAValidOne()
        {
            if (Isolated.Enter(this)) return;
            Startup.ToLogin();
            Startup.Type("RealNameAuthentication/Panel/IDNumberInputField", LoginTests.AdultId);
            Startup.Tap("RealNameAuthentication/Panel/Sure");
            // An ID with an empty name field gets the name prompt before the ID is looked at.
            Assert.True(Startup.Prompted("请输入姓名！"));

            Startup.Type("RealNameAuthentication/Panel/NameInputField", "张三");
            // This number has 17 digits, one short of the ID length, and gets the valid-ID prompt.
            Startup.Type("RealNameAuthentication/Panel/IDNumberInputField", "11010119900307451");
            Startup.Tap("RealNameAuthentication/Panel/Sure");
            Assert.True(Startup.Prompted("请输入有效的身份证号！"));

            // An 18-digit number other than LoginTests.AdultId still leaves the box open after 0.2
            // seconds.
            Startup.Type("RealNameAuthentication/Panel/IDNumberInputField", "110101199003074515");
            Startup.Tap("RealNameAuthentication/Panel/Sure");
            PlayerLoop.Run(0.2f);
            Assert.True(IsOpen(UIDefine.Name.RealNameAuthentication));

            Startup.Type("RealNameAuthentication/Panel/IDNumberInputField", LoginTests.AdultId);
            Startup.Tap("RealNameAuthentication/Panel/Sure");
            PlayerLoop.Run(0.2f);
            Assert.False(IsOpen(UIDefine.Name.RealNameAuthentication));
            // Only the accepted ID reaches the system record, and an adult ID leaves
            // anti-addiction off.
            Assert.Equal(LoginTests.AdultId, ManagerMediator.GameRecord.System.IdCard);
            Assert.False(AntiAddictionManager.Instance.IsAntiAddictionState);
        }

        [Fact]
        public void AMinorWhoseTimeIsUpIsStoppedByTheAntiAddictionNotice()
        {
            if (Isolated.Enter(this)) return;
            Startup.ToLogin();
            Startup.Type("RealNameAuthentication/Panel/NameInputField", "李四");
            // 90 * 60 = 5400 is written before the minor's ID is submitted, so the check run on
            // Sure already sees today's online time.
            ManagerMediator.GameRecord.System.TodayOnlineTime = 90 * 60;
            Startup.Type("RealNameAuthentication/Panel/IDNumberInputField", LoginTests.MinorId);
            Startup.Tap("RealNameAuthentication/Panel/Sure");
            Assert.True(PlayerLoop.RunUntil(() => IsOpen(UIDefine.Name.AntiAddiction), 2f));
            Assert.True(AntiAddictionManager.Instance.IsAntiAddictionState);
            PlayerLoop.Run(0.2f);
            // StartsWith is used because the tip goes on past the fixed opening text.
            Assert.StartsWith("您已超出未成年人游戏时间限制", Startup.TextAt("AntiAddiction/Panel/Tip"));

            bool quit = false;
            Application.quitting += () => quit = true;
            Startup.Tap("AntiAddiction/Panel/Sure");
            PlayerLoop.Run(0.2f);
            // Sure on the notice both raises the quit and closes the notice.
            Assert.True(quit);
            Assert.False(IsOpen(UIDefine.Name.AntiAddiction));
        }
    }
}
