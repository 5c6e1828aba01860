/*
 * Queries SMART data through the engine for a SATA drive (ID 0), an NVMe drive (ID 1) and an
 * absent drive, and checks the attribute lists, error codes and hex data strings in the replies. A
 * repository failure is answered with a general Error message instead of a Smart reply. The last
 * test calls NvmeSmartConverter directly on a hand-built health log to check clamping and unit
 * conversion without the harness.
 */
using System.IO;
using System.Linq;
using SystemMigrator.Message;
using SystemMigrator.Smart.NVME;
using SystemMigrator.Utils.WinApi;
using Xunit;

namespace SystemMigrator.Tests
{
    public class SmartTests
    {
        /// <summary>
        /// Sends one request and reads the next Smart reply; tests that expect an Error message
        /// send directly instead.
        /// </summary>
        private static Message.Smart Ask(EngineHarness harness, SmartRequest request)
        {
            harness.Send(MessageId.SmartRequest, request);
            return harness.Next(MessageId.Smart, Message.Smart.Parser);
        }

        [Fact]
        public void SataDriveAnswersAllOneOrNoAttributeAndAnUnknownDriveNoDrive()
        {
            using (var harness = new EngineHarness())
            {
                var all = Ask(harness, new SmartRequest { DriveID = 0, AllAttributes = true });
                Assert.Equal(Message.Smart.Types.Error.Success, all.ErrorCode);
                // Ids are sorted before comparing, so the reply may list the attributes in any
                // order.
                Assert.Equal(new uint[] { 5, 9, 12, 177, 179, 187, 190, 199, 241 }, all.Attributes.Select(a => a.Id).OrderBy(i => i));
                var temperature = all.Attributes.Single(a => a.Id == 190);
                Assert.Equal(67u, temperature.Current);
                Assert.Equal(52u, temperature.Worst);
                Assert.Equal(0x32u, temperature.Status);
                Assert.Equal(10u, all.Attributes.Single(a => a.Id == 5).Threshold);
                Assert.Equal("EA16B04C0200", all.Attributes.Single(a => a.Id == 241).Data);

                // With AllAttributes unset, AttributeId selects a single attribute, and exactly
                // one must come back.
                var one = Ask(harness, new SmartRequest { DriveID = 0, AttributeId = 9 });
                Assert.Equal("D20400000000", one.Attributes.Single().Data);

                // Attribute 194 is not in this drive's list above, so asking for it gives
                // NoAttribute; drive 7 does not exist and gives NoDrive.
                Assert.Equal(Message.Smart.Types.Error.NoAttribute, Ask(harness, new SmartRequest { DriveID = 0, AttributeId = 194 }).ErrorCode);
                Assert.Equal(Message.Smart.Types.Error.NoDrive, Ask(harness, new SmartRequest { DriveID = 7, AllAttributes = true }).ErrorCode);
            }
        }

        [Fact]
        public void NvmeDriveAnswersItsHealthLogAsAttributes()
        {
            using (var harness = new EngineHarness())
            {
                var smart = Ask(harness, new SmartRequest { DriveID = 1, AllAttributes = true });

                Assert.Equal(Message.Smart.Types.Error.Success, smart.ErrorCode);
                // Each Data string is six bytes in hex with the lowest byte first, so 39 appears
                // as 27 followed by zeros.
                var data = smart.Attributes.ToDictionary(a => a.Id, a => a.Data);
                Assert.Equal("270000000000", data[194]);   // 312 K is 39 C
                Assert.Equal("610000000000", data[231]);   // 3 % used leaves 97
                Assert.Equal("E11000000000", data[9]);     // 4321 hours
                Assert.Equal("2C0300000000", data[12]);    // 812 cycles
                Assert.Equal("000000000000", data[5]);     // full spare
                Assert.Equal("761400000000", data[241]);   // 10728129 units of 512 bytes in MiB
            }
        }

        [Fact]
        public void DeniedWmiAnswersAnAccessDeniedError()
        {
            using (var harness = new EngineHarness())
            {
                harness.Send(MessageId.SystemInfoRequest, null);
                // Reading system info before deleting wmi.xml means the AccessDenied below comes
                // from the SMART request itself, after the drive list has already been read.
                harness.Next(MessageId.SystemInfo, Message.SystemInfo.Parser);
                File.Delete(Path.Combine(harness.MachineRoot, "wmi.xml"));

                harness.Send(MessageId.SmartRequest, new SmartRequest { DriveID = 0, AllAttributes = true });
                Assert.Equal(Error.Types.ErrorCode.AccessDenied, harness.Next(MessageId.Error, Error.Parser).Code);
            }
        }

        [Fact]
        public void NvmeConversionClampsWearAndSpareAndScalesWrites()
        {
            // Temperature is two bytes, low byte first: 0x012C is 300 K, which the converter turns
            // into 27 C.
            var log = new DiskApi.NVME_HEALTH_INFO_LOG
            {
                Temperature = new byte[] { 0x2C, 0x01 },
                PercentageUsed = 120,
                AvailableSpare = 90,
                DataUnitWritten = new byte[16],
            };
            log.DataUnitWritten[1] = 0x10;   // 4096 units

            Assert.Equal(27, NvmeSmartConverter.Temperature(log).VendorData[0]);
            // Wear of 120 % would leave -20, which is clamped to 0; a spare of 90 gives 100 - 90 =
            // 10 as the bad-sector value.
            Assert.Equal(0, NvmeSmartConverter.LifeRemaining(log).VendorData[0]);
            Assert.Equal(10, NvmeSmartConverter.BadSectors(log).VendorData[0]);
            // 4096 units of 512 bytes make 2097152 bytes, which is 2 MiB.
            Assert.Equal(2, NvmeSmartConverter.TotalLBAWritten(log).VendorData[0]);
        }
    }
}
