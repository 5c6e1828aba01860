namespace SystemMigrator.SystemSetup
{
    /**
     * <summary>
     * Interface for partitioning operations.
     * </summary>
     */
    public interface IPartitioningService
    {
        // Mounting partitions
        bool MountPartition(uint diskId, uint partitionId, char letter);
        /// <summary>
        /// Each call returns true only when the requested change is seen in the current disk data.
        /// </summary>
        bool UnmountPartition(uint diskId, uint partitionId, char letter);

        // Boot marking
        bool MarkPartitionActive(uint diskId, uint partitionId);

        // Partition formating
        /// <summary>
        /// Quick format is off by default, so a plain call does a full format.
        /// </summary>
        bool FormatPartition(uint diskId, uint partitionId, DiskPartData.FileSystemType type, string label = "", bool quick = false);

        // Changing partitions
        /// <summary>
        /// GPT takes a partition type string and MBR a one-byte type code; both give the new
        /// partition id through the out value.
        /// </summary>
        bool CreatePartitionMBR(uint diskId, ulong sizeInBytes, ulong offsetInBytes, byte type, out int createdPartitionId);
        /// <summary>
        /// The out id is the key of the partition that appeared after the call; callers should read
        /// it only when the method returns true.
        /// </summary>
        bool CreatePartitionGPT(uint diskId, ulong sizeInBytes, ulong offsetInBytes, string type, out int createdPartitionId);

        /// <summary>
        /// Succeeds only when the partition id is gone from the disk's partition table afterwards.
        /// </summary>
        bool DeletePartition(uint diskId, uint partitionId);

        /// <summary>
        /// Succeeds only when the disk is left with no partitions.
        /// </summary>
        bool CleanDisk(uint diskId);
        /// <summary>
        /// For GPT this may also delete one leftover partition, so the disk can end up empty.
        /// </summary>
        bool InitializeType(uint diskId, DiskPartData.DiskType type);
    }
}
