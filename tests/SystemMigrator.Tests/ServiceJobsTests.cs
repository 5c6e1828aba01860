/*
 * Drives the engine through EngineHarness with three service requests (version, log copy and trim)
 * and checks the replies. Each test opens its own harness, sends with Send, and reads replies in
 * order with Next, which takes the expected message id and its parser. Log-copy and trim jobs
 * answer twice, Busy first and then the outcome, so both replies are read before the next request.
 * Trim results are checked against a state file under the harness's MachineRoot.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using SystemMigrator.Message;
using Xunit;

// The harness points process-wide settings (WINHOST_ROOT, PATH) at its machine copy.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SystemMigrator.Tests
{
    public class ServiceJobsTests
    {
        [Fact]
        public void VersionReplyCarriesTheExecutableFileVersion()
        {
            using (var harness = new EngineHarness())
            {
                // The version request has no body, so null is passed as the payload.
                harness.Send(MessageId.Version, null);

                var version = harness.Next(MessageId.Version, SystemMigrator.Message.Version.Parser);
                // Expected parts come from the product version of the assembly file that holds
                // SystemMigratorMain; only major, minor and build are compared, so the revision
                // may differ.
                var expected = FileVersionInfo.GetVersionInfo(typeof(SystemMigratorMain).Assembly.Location);
                Assert.Equal((uint)expected.ProductMajorPart, version.Major);
                Assert.Equal((uint)expected.ProductMinorPart, version.Minor);
                Assert.Equal((uint)expected.ProductBuildPart, version.Build);
            }
        }

        [Fact]
        public void CopyLogFilesAnswersBusyThenCopiesOrFails()
        {
            // A fresh GUID-named folder starts empty, which lets LogFilesCopied be compared with
            // the folder's file count afterwards.
            string destination = Path.Combine(Path.GetTempPath(), "logs-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(destination);
            try
            {
                using (var harness = new EngineHarness())
                {
                    harness.Send(MessageId.CopyLogFileRequest, new CopyLogFilesRequest { DestinationDirectory = destination });
                    Assert.Equal(CopyLogFilesResponse.Types.Error.Busy, harness.Next(MessageId.CopyLogFileResponse, CopyLogFilesResponse.Parser).ErrorCode);
                    var done = harness.Next(MessageId.CopyLogFileResponse, CopyLogFilesResponse.Parser);
                    Assert.Equal(CopyLogFilesResponse.Types.Error.Success, done.ErrorCode);
                    Assert.Equal("SystemMigrator", done.LogFileBaseName);
                    // Every file in the folder must come from this one copy, so the reported count
                    // has to equal what landed on disk.
                    Assert.Equal(done.LogFilesCopied, (uint)Directory.GetFiles(destination).Length);
                    Assert.True(File.Exists(Path.Combine(destination, "SystemMigrator.log")));

                    // The subfolder named missing is never created, so this second job on the same
                    // harness must end in Failed after its Busy reply.
                    harness.Send(MessageId.CopyLogFileRequest, new CopyLogFilesRequest { DestinationDirectory = Path.Combine(destination, "missing") });
                    Assert.Equal(CopyLogFilesResponse.Types.Error.Busy, harness.Next(MessageId.CopyLogFileResponse, CopyLogFilesResponse.Parser).ErrorCode);
                    Assert.Equal(CopyLogFilesResponse.Types.Error.Failed, harness.Next(MessageId.CopyLogFileResponse, CopyLogFilesResponse.Parser).ErrorCode);
                }
            }
            finally
            {
                // Deleting recursively in finally removes the copied logs even when an assertion
                // fails.
                Directory.Delete(destination, true);
            }
        }

        [Fact]
        public void TrimOffThenOnFollowsTheMachineState()
        {
            using (var harness = new EngineHarness())
            {
                // DisableDeleteNotify holds the inverse of the trim setting: 1 after trim is
                // turned off, 0 after it is turned on.
                string state = Path.Combine(harness.MachineRoot, "DisableDeleteNotify");
                // Off comes first so that each pass changes the stored value, since a fresh
                // machine reports trim enabled in the system summary test.
                foreach (bool enabled in new[] { false, true })
                {
                    harness.Send(MessageId.SystemTrimCommand, new SystemTrimCommand { Enabled = enabled });
                    Assert.Equal(SystemTrimCommand.Types.Error.Busy, harness.Next(MessageId.SystemTrimCommand, SystemTrimCommand.Parser).ErrorCode);
                    var done = harness.Next(MessageId.SystemTrimCommand, SystemTrimCommand.Parser);
                    Assert.Equal(SystemTrimCommand.Types.Error.Success, done.ErrorCode);
                    Assert.Equal(enabled ? "0" : "1", File.ReadAllText(state).Trim());
                }
            }
        }

        [Fact]
        public void TrimFailsWhenFsutilRefuses()
        {
            using (var harness = new EngineHarness())
            {
                // Without its state the stand-in's fsutil cannot answer, so the session ends in error.
                Directory.Delete(harness.MachineRoot, true);
                harness.Send(MessageId.SystemTrimCommand, new SystemTrimCommand { Enabled = true });
                // The Busy reply is read but not checked; only the final outcome matters here.
                harness.Next(MessageId.SystemTrimCommand, SystemTrimCommand.Parser);
                Assert.Equal(SystemTrimCommand.Types.Error.Failed, harness.Next(MessageId.SystemTrimCommand, SystemTrimCommand.Parser).ErrorCode);
            }
        }
    }
}
