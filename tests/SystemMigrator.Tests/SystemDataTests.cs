/*
 * Checks the disk list and system summary that the engine builds from the machine copy's wmi.xml
 * repository, both through messages and, in the last test, by calling SystemDataService.DiskData
 * directly. Two tests change the repository during a session: a relabelled volume must make the
 * engine send a fresh disk list unprompted, and a deleted repository must turn a request into an
 * AccessDenied error. EditWmi rewrites wmi.xml in place with plain text replacement, so its search
 * strings must match the file exactly, including newlines and indentation.
 */
using System;
using System.IO;
using System.Linq;
using SystemMigrator.Message;
using SystemMigrator.SystemInfo;
using Xunit;

namespace SystemMigrator.Tests
{
    public class SystemDataTests
    {
        [Fact]
        public void DiskListShowsBothDisksAsTheMachineHoldsThem()
        {
            using (var harness = new EngineHarness())
            {
                harness.Send(MessageId.SystemInfoRequest, null);
                var info = harness.Next(MessageId.SystemInfo, Message.SystemInfo.Parser);

                var system = info.Drives.Single(d => d.DriveID == 0);
                Assert.Equal("Samsung SSD 860 EVO 500GB", system.Model);
                Assert.Equal("SSD", system.Type);
                Assert.Equal(@"SCSI\DISK&VEN_SAMSUNG&PROD_SSD_860_EVO_500G\4&2A3B4C5D&0&000000", system.DeviceInstancePath);
                Assert.Equal("SAMSUNG", system.VendorId);
                Assert.Equal(Message.SystemInfo.Types.DriveInfo.Types.PartitionStyle.Gpt, system.PartitionFormatStyle);
                // Partition ids are sorted before comparing, so the order in the reply does not
                // matter.
                Assert.Equal(new uint[] { 1, 2, 3 }, system.Partitions.Select(p => p.Id).OrderBy(i => i));
                var windows = system.Partitions.Single(p => p.Id == 3);
                Assert.Equal(@"C:\", windows.Letter);
                Assert.Equal(122683392UL, windows.Offset);
                Assert.Equal(498999885824UL, windows.Size);
                Assert.Equal("NTFS", windows.FileSystem);
                Assert.Equal("System", windows.Label);
                Assert.Equal(@"\\?\Volume{5c3f1a2e-0d4b-4b7e-9f21-3a6c2e1d0003}\", windows.VolumeName);
                Assert.Equal(PartitionInfo.Types.PartitionType.Gpt, windows.Type);
                // Used is expected as 498999881728 - 321456783360 = 177543098368; the first figure
                // is 4096 below the partition Size, so Used is not derived from Size.
                Assert.Equal(498999881728UL - 321456783360UL, windows.Used);
                var efi = system.Partitions.Single(p => p.Id == 1);
                // A partition with no drive letter reports an empty string rather than being left
                // out.
                Assert.Equal("", efi.Letter);
                // Only the top bit is set in the EFI partition's GPT attribute mask.
                Assert.Equal(0x8000000000000000UL, efi.GptAttributes);

                var data = info.Drives.Single(d => d.DriveID == 1);
                Assert.Equal(Message.SystemInfo.Types.DriveInfo.Types.PartitionStyle.Mbr, data.PartitionFormatStyle);
                var partition = data.Partitions.Single();
                // Each partition's Type follows its disk's style, here MBR, and only MBR
                // partitions are checked for an MbrType.
                Assert.Equal(PartitionInfo.Types.PartitionType.Mbr, partition.Type);
                Assert.Equal(7u, partition.MbrType);
                Assert.Equal(@"D:\", partition.Letter);
                Assert.Equal("Data", partition.Label);
            }
        }

        [Fact]
        public void SystemSummaryReportsBoardFirmwareSystemAndProcessor()
        {
            using (var harness = new EngineHarness())
            {
                harness.Send(MessageId.SystemReport, null);
                var summary = harness.Next(MessageId.SystemReport, SystemSummary.Parser);

                Assert.Equal("ASUSTeK COMPUTER INC.", summary.BaseBoardInfo.Manufacturer);
                Assert.Equal("PRIME Z390-A", summary.BaseBoardInfo.Product);
                Assert.True(summary.BaseBoardInfo.AhciEnabled);
                Assert.True(summary.BaseBoardInfo.TrimEnabled);
                Assert.True(summary.BiosInfo.IsUEFI);
                Assert.Equal("1802", summary.BiosInfo.Version);
                // Both memory figures are expected as a count times 1024, that is, scaled to
                // bytes.
                Assert.Equal(16704256UL * 1024, summary.MemoryInfo.TotalMemorySize);
                Assert.Equal(9876543UL * 1024, summary.MemoryInfo.MemoryAvailable);
                Assert.NotEqual(0UL, summary.MemoryInfo.MemoryUsedByService);
                Assert.Equal("Microsoft Windows 10 Pro", summary.OperatingSystemInfo.Name);
                Assert.Equal(@"C:\Windows", summary.OperatingSystemInfo.WindowsDirectory);
                Assert.Equal(@"DESKTOP-4F2K9PQ\alice", summary.OperatingSystemInfo.User);
                Assert.Equal(8u, summary.ProcessorInfo.CoreNumber);
                Assert.Equal(9u, summary.ProcessorInfo.Architecture);
                Assert.Equal("System manufacturer", summary.ComputerManufacturer);
            }
        }

        [Fact]
        public void AChangedVolumeBringsAnUnpromptedDiskList()
        {
            using (var harness = new EngineHarness())
            {
                // Calling OnClientConnected directly, with no request sent, opens the session that
                // must report changes by itself; the pause keeps the edit apart from the
                // connection so it arrives as a later change.
                harness.Dispatcher.OnClientConnected();
                System.Threading.Thread.Sleep(1000);
                EditWmi(harness, "<p n=\"FileSystemLabel\">Data</p>", "<p n=\"FileSystemLabel\">Backup</p>");

                // No request is sent for this SystemInfo; it has to arrive by itself after the
                // label edit.
                var info = harness.Next(MessageId.SystemInfo, Message.SystemInfo.Parser, 10);
                Assert.Equal("Backup", info.Drives.Single(d => d.DriveID == 1).Partitions.Single().Label);
            }
        }

        [Fact]
        public void AnUnreadableRepositoryAnswersAccessDenied()
        {
            using (var harness = new EngineHarness())
            {
                // Deleting the repository before any request makes the very first disk-list read
                // fail.
                File.Delete(Path.Combine(harness.MachineRoot, "wmi.xml"));
                harness.Send(MessageId.SystemInfoRequest, null);

                Assert.Equal(Error.Types.ErrorCode.AccessDenied, harness.Next(MessageId.Error, Error.Parser).Code);
            }
        }

        [Fact]
        public void DiskTypeAndPartitionStyleFollowTheDiskProperties()
        {
            using (var harness = new EngineHarness())
            {
                // Disk 0 becomes a rotating HDD, disk 1 a disk of unknown media with no partition table.
                EditWmi(harness, "<p n=\"DeviceId\">0</p>\n      <p n=\"MediaType\" t=\"uint16\">4</p>\n      <p n=\"SpindleSpeed\" t=\"uint32\">0</p>",
                    "<p n=\"DeviceId\">0</p>\n      <p n=\"MediaType\" t=\"uint16\">3</p>\n      <p n=\"SpindleSpeed\" t=\"uint32\">7200</p>");
                // SpindleSpeed 4294967295 is the largest uint32; together with media type 0, this
                // disk is expected to get an empty Type.
                EditWmi(harness, "<p n=\"DeviceId\">1</p>\n      <p n=\"MediaType\" t=\"uint16\">4</p>\n      <p n=\"SpindleSpeed\" t=\"uint32\">0</p>",
                    "<p n=\"DeviceId\">1</p>\n      <p n=\"MediaType\" t=\"uint16\">0</p>\n      <p n=\"SpindleSpeed\" t=\"uint32\">4294967295</p>");
                // Replace changes every PartitionStyle of 1, and disk 0 must still read as GPT
                // afterwards, so only disk 1 is expected to carry that value.
                EditWmi(harness, "<p n=\"PartitionStyle\" t=\"uint16\">1</p>", "<p n=\"PartitionStyle\" t=\"uint16\">0</p>");

                // Reads the edited repository directly, bypassing messages, and returns Disk
                // objects whose PartitionTable is indexed by partition number.
                var disks = new SystemDataService().DiskData();

                Assert.Equal("HDD", disks[0].Type);
                Assert.IsType<PartitionGpt>(disks[0].PartitionTable[3]);
                Assert.Equal("", disks[1].Type);
                Assert.Equal(Disk.PartitionStyle.RAW, disks[1].PartitionFormatStyle);
                // With the RAW style, disk 1's single partition is expected as a PartitionRaw
                // rather than an MBR partition.
                Assert.IsType<PartitionRaw>(disks[1].PartitionTable[1]);
            }
        }

        /// <summary>
        /// Asserting that the search text is present makes a drifted wmi.xml fail here, instead of
        /// leaving the file unchanged and testing the wrong data.
        /// </summary>
        private static void EditWmi(EngineHarness harness, string from, string to)
        {
            string path = Path.Combine(harness.MachineRoot, "wmi.xml");
            string xml = File.ReadAllText(path);
            Assert.Contains(from, xml);
            // Replace changes every occurrence, not just the first, so a search string that
            // appears twice edits both places.
            File.WriteAllText(path, xml.Replace(from, to));
        }
    }
}
