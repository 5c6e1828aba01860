using System;

namespace SystemMigrator.SystemSetup
{
    public interface IPartitioningService
    {
        bool CleanDisk(UInt32 diskId);

        /// <summary>
        /// GPT takes a partition type string and MBR a one-byte type code; both give the new
        /// partition id through the out value.
        /// </summary>
        bool CreatePartitionGPT(UInt32 diskId, UInt64 sizeInBytes, UInt64 offsetInBytes, string type, out int createdPartitionId);

        bool CreatePartitionMBR(UInt32 diskId, UInt64 sizeInBytes, UInt64 offsetInBytes, Byte type, out int createdPartitionId);

        bool DeletePartition(UInt32 diskId, UInt32 partitionId);

        /// <summary>
        /// Quick format is off by default, so a plain call does a full format.
        /// </summary>
        bool FormatPartition(uint diskId, UInt32 partitionId, DiskPartData.FileSystemType type, string label = "", bool quick = false);

        bool InitializeType(UInt32 diskId, DiskPartData.DiskType type);

        bool MarkPartitionActive(UInt32 diskId, UInt32 partitionId);

        bool MountPartition(UInt32 diskId, UInt32 partitionId, char letter);

        bool UnmountPartition(UInt32 diskId, UInt32 partitionId, char letter);
    }
}
