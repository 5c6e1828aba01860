/*
 * Registers file types under int ids, matched either by extension lists or by path entries, and
 * runs an analysis over a whole disk or a single partition. The int-to-long result dictionary is
 * delivered through DiskAnalyzeFinished and can also be read back with DiskAnalyzeResults.
 * Progress and completion can be polled, and a running analysis can be stopped.
 */
using System.Collections.Generic;

namespace SystemMigrator.SystemInfo
{
    public delegate void DiskAnalyzeEventHandler(object source, Dictionary<int, long> result);

    public interface IDiskAnalyzeService
    {
        event DiskAnalyzeEventHandler DiskAnalyzeFinished;

        bool AddFileTypeWithExtensionFilter(int fileTypeId, string[] extensions);

        bool AddFileTypeWithPathFilter(int fileTypeId, string[] entries);

        bool ClearFileTypes();

        bool IsDiskAnalyzeInProgress();

        bool HasDiskAnalyzeCompleted();

        Dictionary<int, long> DiskAnalyzeResults();

        bool StartDiskAnalyze(Disk diskToAnalyze);

        bool StartDiskAnalyze(Partition partitionToAnalyze);

        bool StopAnalyze();
    }
}
