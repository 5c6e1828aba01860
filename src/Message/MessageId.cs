/*
 * Message ids travel in each frame header as a little-endian 32-bit word that the dispatcher casts
 * to this enum. Values are grouped by feature but not declared in numeric order.
 */
namespace SystemMigrator.Message
{
    public enum MessageId: uint
    {
        /// <summary>
        /// The dispatcher's reusable message holds this id until the first header arrives.
        /// </summary>
        Invalid = 0,
        
        Version = 1,
        Error = 2,
        CopyLogFileRequest = 3,
        CopyLogFileResponse = 4,

        FileList = 10,
        FileListRequest = 11,

        MigrationFilterTypeResponse = 36,
        MigrationFilterTypeRequest = 37,
        MigrationFilterSystemPaths = 38,

        FileCopyRequest = 70,
        FileCopyRequestCancel = 71,
        FileCopyResponse = 72,

        MigrationBootability = 73,

        Smart = 20,
        SmartRequest = 21,

        SystemInfo = 30,
        SystemInfoRequest = 31,

        FileTypeResponse = 34,
        FileTypeRequest = 35,

        SystemReport = 40,

        SystemTrimCommand = 41,

        DiskBenchmarkRequest = 50,
        DiskBenchmarkResponse = 51,

        PartitionCreate = 60,
        PartitionRemove = 61,
        PartitionFormat = 62,
        PartitionCleanDisk = 63
    }
}
