/*
 * Carries the outcome of a disk speed benchmark as event arguments: the disk Id, a status code,
 * and the measured read and write rates in bytes per second. A copy constructor lets each consumer
 * hold its own snapshot.
 */
using System;

namespace SystemMigrator.SystemInfo
{
    public class DiskBenchmarkResult : EventArgs
    {
        public DiskBenchmarkResult()
        {
            Status = StatusCode.Idle;
            DiskId = 0;
            WriteSpeedInBytesPerSecond = 0;
            ReadSpeedInBytesPerSecond = 0;
        }

        public DiskBenchmarkResult(DiskBenchmarkResult other)
        {
            Status = other.Status;
            DiskId = other.DiskId;
            WriteSpeedInBytesPerSecond = other.WriteSpeedInBytesPerSecond;
            ReadSpeedInBytesPerSecond = other.ReadSpeedInBytesPerSecond;
        }

        /// <summary>
        /// Idle is 0, so a default status means idle. Running and Completed follow as 1 and 2, and
        /// the four failure reasons take 3 to 6.
        /// </summary>
        public enum StatusCode
        {
            Idle = 0,
            Running,
            Completed,
            FailedNoMountPoint,
            FailedNoSpace,
            FailedFileCreation,
            FailedReadWrite

        }

        public StatusCode Status { get; set; }
        public uint DiskId { get; set; }
        public double WriteSpeedInBytesPerSecond { get; set; }
        public double ReadSpeedInBytesPerSecond { get; set; }

    }
}
