/*
 * Drives the partition jobs on disk 1 through the engine: clean, create, format and remove. After
 * each job a fresh system report is read to confirm the change, not just the job's Success code.
 * Each job answers Busy first and sends its result later, and Done reads both. The last test
 * builds DiskPartService directly on a driver mock to show that calls whose changes do not appear
 * in the disk data return false.
 */
using System.Linq;
using SystemMigrator.Message;
using SystemMigrator.SystemInfo;
using SystemMigrator.SystemSetup;
using Xunit;

namespace SystemMigrator.Tests
{
    public class PartitionTests
    {
        /// <summary>
        /// This GPT partition type is given to created partitions, and the system report must
        /// return it unchanged.
        /// </summary>
        private const string BasicData = "ebd0a0a2-b9e5-4433-87c0-68b6b72699c7";

        private static T Done<T>(EngineHarness harness, MessageId id, Google.Protobuf.MessageParser<T> parser) where T : Google.Protobuf.IMessage<T>
        {
            // The Busy reply is read without checking its code; the result then gets up to 120
            // seconds.
            harness.Next(id, parser);   // Busy
            return harness.Next(id, parser, 120);
        }

        /// <summary>
        /// Asks for a new system report on every call, so the data reflects the latest job.
        /// </summary>
        private static Message.SystemInfo.Types.DriveInfo SecondDisk(EngineHarness harness)
        {
            harness.Send(MessageId.SystemInfoRequest, null);
            return harness.Next(MessageId.SystemInfo, Message.SystemInfo.Parser).Drives.Single(d => d.DriveID == 1);
        }

        [Fact]
        public void CleanCreateFormatAndRemoveAGptPartition()
        {
            using (var harness = new EngineHarness())
            {
                harness.Send(MessageId.PartitionCleanDisk, new CleanDisk { DriveID = 1, Type = CleanDisk.Types.DiskType.Gpt });
                Assert.Equal(CleanDisk.Types.Error.Success, Done(harness, MessageId.PartitionCleanDisk, CleanDisk.Parser).ErrorCode);
                // Cleaning as GPT leaves no partitions and sets the disk's style to GPT.
                var disk = SecondDisk(harness);
                Assert.Empty(disk.Partitions);
                Assert.Equal(Message.SystemInfo.Types.DriveInfo.Types.PartitionStyle.Gpt, disk.PartitionFormatStyle);

                // The new partition is 1 GiB in size and starts 1 MiB into the disk.
                var partition = new PartitionInfo { Type = PartitionInfo.Types.PartitionType.Gpt, Size = 1UL << 30, Offset = 1UL << 20, GptType = BasicData };
                harness.Send(MessageId.PartitionCreate, new PartitionCreate { DriveID = 1, Partition = partition });
                var created = Done(harness, MessageId.PartitionCreate, PartitionCreate.Parser);
                Assert.Equal(PartitionCreate.Types.Error.Success, created.ErrorCode);
                var shown = SecondDisk(harness).Partitions.Single();
                // The id the create job reports must be the id the system report shows for the new
                // partition.
                Assert.Equal(created.CreatedPartitionID, shown.Id);
                Assert.Equal(1UL << 30, shown.Size);
                Assert.Equal(BasicData, shown.GptType);

                // Only the partition id is needed to find the partition; the file system and the
                // label are what the format sets.
                harness.Send(MessageId.PartitionFormat, new PartitionFormat { DriveID = 1, Quick = true, Partition = new PartitionInfo { Id = shown.Id, FileSystem = "NTFS", Label = "Backup" } });
                Assert.Equal(PartitionFormat.Types.Error.Success, Done(harness, MessageId.PartitionFormat, PartitionFormat.Parser).ErrorCode);
                var formatted = SecondDisk(harness).Partitions.Single();
                Assert.Equal("NTFS", formatted.FileSystem);
                Assert.Equal("Backup", formatted.Label);

                harness.Send(MessageId.PartitionRemove, new PartitionRemove { DriveID = 1, PartitionID = shown.Id });
                Assert.Equal(PartitionRemove.Types.Error.Success, Done(harness, MessageId.PartitionRemove, PartitionRemove.Parser).ErrorCode);
                Assert.Empty(SecondDisk(harness).Partitions);
            }
        }

        [Fact]
        public void CleanToMbrAndCreateAnNtfsPartition()
        {
            using (var harness = new EngineHarness())
            {
                harness.Send(MessageId.PartitionCleanDisk, new CleanDisk { DriveID = 1, Type = CleanDisk.Types.DiskType.Mbr });
                Assert.Equal(CleanDisk.Types.Error.Success, Done(harness, MessageId.PartitionCleanDisk, CleanDisk.Parser).ErrorCode);

                // MBR partitions carry a numeric type instead of a GUID, and the value sent must
                // come back in the report.
                var partition = new PartitionInfo { Type = PartitionInfo.Types.PartitionType.Mbr, Size = 1UL << 30, Offset = 1UL << 20, MbrType = 7 };
                harness.Send(MessageId.PartitionCreate, new PartitionCreate { DriveID = 1, Partition = partition });
                Assert.Equal(PartitionCreate.Types.Error.Success, Done(harness, MessageId.PartitionCreate, PartitionCreate.Parser).ErrorCode);

                var disk = SecondDisk(harness);
                Assert.Equal(Message.SystemInfo.Types.DriveInfo.Types.PartitionStyle.Mbr, disk.PartitionFormatStyle);
                Assert.Equal(7u, disk.Partitions.Single().MbrType);
            }
        }

        [Fact]
        public void AnUnknownFileSystemAMissingPartitionOrNoPartitionGivenFails()
        {
            using (var harness = new EngineHarness())
            {
                harness.Send(MessageId.PartitionFormat, new PartitionFormat { DriveID = 1, Partition = new PartitionInfo { Id = 1, FileSystem = "EXT4" } });
                // The unknown file system fails, and partition 1 is still NTFS afterwards.
                Assert.Equal(PartitionFormat.Types.Error.Failed, Done(harness, MessageId.PartitionFormat, PartitionFormat.Parser).ErrorCode);
                Assert.Equal("NTFS", SecondDisk(harness).Partitions.Single().FileSystem);

                // Disk 1 has no partition 9.
                harness.Send(MessageId.PartitionRemove, new PartitionRemove { DriveID = 1, PartitionID = 9 });
                Assert.Equal(PartitionRemove.Types.Error.Failed, Done(harness, MessageId.PartitionRemove, PartitionRemove.Parser).ErrorCode);

                // A job that throws ends as Failed, and the next request is taken.
                harness.Send(MessageId.PartitionCreate, new PartitionCreate { DriveID = 1 });
                // No Partition is given, so the create job has nothing to work from.
                Assert.Equal(PartitionCreate.Types.Error.Failed, Done(harness, MessageId.PartitionCreate, PartitionCreate.Parser).ErrorCode);
                harness.Send(MessageId.PartitionRemove, new PartitionRemove { DriveID = 1, PartitionID = 9 });
                Assert.Equal(PartitionRemove.Types.Error.Busy, harness.Next(MessageId.PartitionRemove, PartitionRemove.Parser).ErrorCode);
            }
        }

        [Fact]
        public void ChangesThatDoNotShowInTheDiskDataFail()
        {
            // The harness is kept only for its environment, meaning the machine copy, WINHOST_ROOT
            // and PATH; its engine is not used.
            using (new EngineHarness())
            {
                // The mock driver reports success and changes nothing.
                var service = new DiskPartService(new SystemDataService(), new DiskPartDriverMock(false));
                int created;

                // Each call returns false because the disk data shows no change after the driver
                // reports success.
                Assert.False(service.CreatePartitionGPT(1, 1UL << 30, 600UL << 30, BasicData, out created));
                Assert.False(service.DeletePartition(1, 1));
                Assert.False(service.CleanDisk(1));
            }
        }
    }
}
