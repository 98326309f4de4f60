/*
 * Checks two start-up services in the plain program: that tables, configs and the text dictionary
 * are loaded after Startup.Run, and that a role saved through GameRecord is read back by a new
 * GameRecord with the same RoleId.
 */
using com.bribevex;
using com.bribevex.Common;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class CommonTests
    {
        [Fact]
        public void TablesAndConfigsLoadFromThePlainDataAtStart()
        {
            if (Isolated.Enter(this)) return;
            Startup.Run();
            // Waits up to five seconds for both the config and the text dictionary.
            Assert.True(PlayerLoop.RunUntil(() => ManagerMediator.ConfigManager.IdiomConstantsConfig != null && !ManagerMediator.TextDict.UnInitOrNull(), 5f));

            Assert.Equal("5元", ManagerMediator.TextDict.GetString(TextDictType.Yuan, 5));
            Assert.Equal("新版本", ManagerMediator.DataManager.GetTableData<TableTemplateMessageBox>((int)MessageBoxDictType.MessageBox3).Title);
            Assert.Equal(100, ManagerMediator.ConfigManager.IdiomConstantsConfig.BallLevelEXPBase);
        }

        [Fact]
        public void ARoleIsSavedAndLoadedAgainThroughPlayerPrefs()
        {
            if (Isolated.Enter(this)) return;
            Startup.Run();
            var record = ManagerMediator.GameRecord;
            record.RoleId = 7;
            record.Role.HaveAgreement = true;
            record.SaveRole();

            // A new record with RoleId 7 reads the saved role, while RoleId 8 gets one without the
            // agreement, so roles are kept per ID.
            var reloaded = new GameRecord { RoleId = 7 };
            Assert.True(reloaded.Role.HaveAgreement);
            Assert.False(new GameRecord { RoleId = 8 }.Role.HaveAgreement);
        }
    }
}
