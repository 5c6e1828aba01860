/*
 * Sends disk benchmark requests and reads the replies in the order the handler emits them. A run
 * that starts is acknowledged with Busy. Requests it cannot take are refused at once. One final
 * reply carries the measured speeds.
 */
using System.IO;
using System.Linq;
using SystemMigrator.Message;
using Xunit;

namespace SystemMigrator.Tests
{
    public class DiskBenchmarkTests
    {
        /// <summary>
        /// Reads the next reply and asserts that it is a benchmark response; it waits 30 seconds
        /// unless the caller allows more.
        /// </summary>
        private static DiskPerformance Next(EngineHarness harness, int seconds = 30)
        {
            return harness.Next(MessageId.DiskBenchmarkResponse, DiskPerformance.Parser, seconds);
        }

        [Fact]
        public void BenchmarkOfTheSystemDiskMeasuresBothSpeedsAndLeavesNoFile()
        {
            using (var harness = new EngineHarness())
            {
                string volume = Path.Combine(harness.MachineRoot, "drives", "C");
                int filesBefore = Directory.GetFiles(volume).Length;

                // A 1 MiB file in 64 KiB chunks is 16 chunks each way, small enough to finish
                // within the default wait.
                harness.Send(MessageId.DiskBenchmarkRequest, new DiskPerformanceRequest { DriveID = 0, FileSizeInBytes = 1 << 20, ChunkSizeInBytes = 64 << 10 });
                Assert.Equal(DiskPerformance.Types.Error.Busy, Next(harness).ErrorCode);
                var result = Next(harness);

                Assert.Equal(DiskPerformance.Types.Error.Success, result.ErrorCode);
                Assert.Equal(0u, result.DriveID);
                Assert.True(result.SeqReadSpeedInBytesPerSecond > 0);
                Assert.True(result.SeqWriteSpeedInBytesPerSecond > 0);
                // The file count in the volume's top folder matches the count taken before, so the
                // benchmark's working file is gone afterwards.
                Assert.Equal(filesBefore, Directory.GetFiles(volume).Length);
            }
        }

        [Fact]
        public void ASecondRequestWhileRunningIsRefusedAndAnUnknownDriveIsNoDrive()
        {
            using (var harness = new EngineHarness())
            {
                // 64 MiB in 4 KiB chunks is 16384 chunks, so this run is still going when the next
                // two requests arrive.
                var request = new DiskPerformanceRequest { DriveID = 0, FileSizeInBytes = 64 << 20, ChunkSizeInBytes = 4 << 10 };
                harness.Send(MessageId.DiskBenchmarkRequest, request);
                harness.Send(MessageId.DiskBenchmarkRequest, request);
                harness.Send(MessageId.DiskBenchmarkRequest, new DiskPerformanceRequest { DriveID = 9, FileSizeInBytes = 1 << 20, ChunkSizeInBytes = 64 << 10 });

                // The refusals for the repeated request and for drive 9 arrive before the first
                // run's result, and only that result gets 120 seconds.
                var codes = new[] { Next(harness), Next(harness), Next(harness), Next(harness, 120) }.Select(r => r.ErrorCode).ToList();
                Assert.Equal(DiskPerformance.Types.Error.Busy, codes[0]);
                Assert.Equal(DiskPerformance.Types.Error.AlreadyRunning, codes[1]);
                Assert.Equal(DiskPerformance.Types.Error.NoDrive, codes[2]);
                Assert.Equal(DiskPerformance.Types.Error.Success, codes[3]);
            }
        }
    }
}
