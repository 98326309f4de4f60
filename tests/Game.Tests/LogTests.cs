/*
 * Tests for the log files: the upload of the current log at start, setting a warning log aside
 * once it passes one megabyte, and re-sending compressed logs left over from an earlier run. The
 * fake server records each upload as a name and its bytes, and the tests check the persistent log
 * folders on disk.
 */
using System;
using System.IO;
using System.Linq;
using com.bribevex.Common;
using SharpCompress.Compressors.LZMA;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class LogTests
    {
        /// <summary>
        /// Resolves a folder under the stubbed persistent data path, such as "log" for the live
        /// files and "logzip" for compressed files waiting to be sent.
        /// </summary>
        static string LogDir(string name) => Path.Combine(Application.persistentDataPath, name);

        /// <summary>
        /// True only when no upload is still running and the server has received at least one, so
        /// callers do not read a half-sent log.
        /// </summary>
        static bool Uploaded() => !Singleton<CommonManager>.Instance.HttpManager.IsUploadingLogFiles && Start.Boot.Server.UploadedLogs.Count > 0;

        /// <summary>An uploaded .lzma file's text (5 bytes of properties, 8 of length, the data).</summary>
        static string Unpack(byte[] data) =>
            new StreamReader(new LzmaStream(data.Take(5).ToArray(), new MemoryStream(data, 13, data.Length - 13), data.Length - 13, BitConverter.ToInt64(data, 5))).ReadToEnd();

        [Fact]
        public void TheStartUploadsTheLogKeptSoFarToTheServer()
        {
            if (Isolated.Enter(this)) return;
            Startup.ToLogin();
            // Startup.ToLogin is not asked to make the upload; it is expected to come from the
            // start itself within five seconds.
            Assert.True(PlayerLoop.RunUntil(Uploaded, 5f), "no log uploaded");
            var (name, data) = Start.Boot.Server.UploadedLogs.Single();
            Assert.EndsWith(".log.lzma", name);
            var text = Unpack(data);
            Assert.Contains("===== Warning.log =====", text);
            Assert.Contains("[Warning]", text);
            // The compressed copy is deleted once it has been sent, while Log.log keeps being
            // written after the upload.
            Assert.Empty(Directory.GetFiles(LogDir("logzip")));
            Assert.Contains("InitSDK", File.ReadAllText(Path.Combine(LogDir("log"), "Log.log")));
        }

        [Fact]
        public void ALogFilePastOneMegabyteIsSetAside()
        {
            if (Isolated.Enter(this)) return;
            Startup.ToLogin();
            // Console output is silenced so that a megabyte of warning text is not echoed, and it
            // is restored in finally even when logging throws.
            var console = Console.Out;
            Console.SetOut(TextWriter.Null);
            try { for (int i = 0; i < 11; i++) LogManager.LogWarning(new string('x', 100000)); }
            finally { Console.SetOut(console); }
            // Eleven writes of 100000 characters each make 1100000 bytes, which is past 1048576,
            // so the full file must have been renamed to Warning_0.log.
            Assert.True(new FileInfo(Path.Combine(LogDir("log"), "Warning_0.log")).Length > 1048576);
            LogManager.LogWarning("after");
            // The next warning goes into a new Warning.log, which holds only that short line.
            Assert.InRange(new FileInfo(Path.Combine(LogDir("log"), "Warning.log")).Length, 1, 1000);
        }

        [Fact]
        public void ALogThatCouldNotBeUploadedGoesUpAtTheNextStart()
        {
            if (Isolated.Enter(this)) return;
            var saves = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(saves, "logzip"));
            // The three bytes are not valid LZMA data. The test only checks that the leftover file
            // is sent under its own name, not what it contains.
            File.WriteAllBytes(Path.Combine(saves, "logzip", "20261209120000.log.lzma"), new byte[] { 1, 2, 3 });
            Start.Boot.Run(saves);
            // Two uploads are expected: the leftover file and the log of this start. The logzip
            // folder must end up empty, so both files were removed after they were sent.
            Assert.True(PlayerLoop.RunUntil(() => Start.Boot.Server.UploadedLogs.Count == 2 && Directory.GetFiles(LogDir("logzip")).Length == 0, 10f));
            Assert.Contains(Start.Boot.Server.UploadedLogs, log => log.Name == "20261209120000.log.lzma");
        }
    }
}
