/*
 * Drives the bootability job against disk 1 after taking away its partition's drive letter. It
 * then checks what the job leaves behind: the final error code, the partition's boot flag and
 * empty letter in a fresh system report, and default bootability settings back at disk 0 with no
 * process marked active.
 */
using System.IO;
using System.Linq;
using SystemMigrator.Message;
using Xunit;

namespace SystemMigrator.Tests
{
    public class BootabilityTests
    {
        [Fact]
        public void BootabilityRunsItsPartitionStepsAndStopsAtTheBcdStep()
        {
            using (var harness = new EngineHarness())
            {
                // The second disk's partition loses its letter, so the handler has to mount it.
                string wmi = Path.Combine(harness.MachineRoot, "wmi.xml");
                File.WriteAllText(wmi, File.ReadAllText(wmi).Replace("<v>D:\\</v>", "").Replace("<p n=\"DriveLetter\" t=\"char16\">D</p>", "<p n=\"DriveLetter\" t=\"char16\"></p>"));
                File.Delete(Path.Combine(harness.MachineRoot, "drives", "D"));

                // The first reply is the Busy acknowledgement, and the finished result can take up
                // to 120 seconds, so the second read waits longer than the 30-second default.
                harness.Send(MessageId.MigrationBootability, new MigrationBootability { DriveID = 1, BootPartitionID = 1, SystemPartitionID = 1 });
                Assert.Equal(MigrationBootability.Types.Error.Busy, harness.Next(MessageId.MigrationBootability, MigrationBootability.Parser).ErrorCode);
                var done = harness.Next(MessageId.MigrationBootability, MigrationBootability.Parser, 120);

                // UndefiniedError is the expected end here, yet the partition steps before it have
                // already taken effect, which the system report below checks.
                Assert.Equal(MigrationBootability.Types.Error.UndefiniedError, done.ErrorCode);
                Assert.Equal(1u, done.DriveID);
                harness.Send(MessageId.SystemInfoRequest, null);
                var partition = harness.Next(MessageId.SystemInfo, Message.SystemInfo.Parser).Drives.Single(d => d.DriveID == 1).Partitions.Single();
                Assert.True(partition.IsBootable);
                Assert.Equal("", partition.Letter);
                Assert.Equal(0u, SystemBootability.BootabilitySettngs.Default.DestinationDiskId);
                Assert.False(SystemBootability.BootabilitySettngs.Default.BootabilityProcessActive);
            }
        }
    }
}
