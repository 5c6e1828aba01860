/*
 * Starts a disk benchmark with file and chunk sizes in bytes, and reports the result through
 * DiskBenchmarkFinished.
 */
using System;

namespace SystemMigrator.SystemInfo
{
    public delegate void DiskBenchmarkEventHandler(object source, DiskBenchmarkResult result);

    public interface IDiskBenchmarkService
    {
        event DiskBenchmarkEventHandler DiskBenchmarkFinished;

        bool StartDiskBenchmark(Disk disk, UInt64 fileSizeInBytes, UInt32 chunkSizeInBytes);
    }
}
