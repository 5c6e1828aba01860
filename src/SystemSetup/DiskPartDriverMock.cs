using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using System.Collections.Generic;
using NLog;

namespace SystemMigrator.SystemSetup
{
    /**
     * <summary>
     * Class handling DiskPart commands for handling disk and partition operations
     * (drive mocked version, mostly for test purposes).
     * </summary>
     */
    [ExcludeFromCodeCoverage]
    public class DiskPartDriverMock : DiskPartDriver
    {
        /// <summary>
        /// Shared by all mock instances, so every mock writes to the same class logger.
        /// </summary>
        private static Logger logger = LogManager.GetCurrentClassLogger();

        /**
         * <summary>
         * Constructor.
         * </summary>
         * <param name="vdiskOnlyProtection">Virtual disk work only protection flag</param>
         */
        public DiskPartDriverMock(bool vdiskOnlyProtection = true) : base(vdiskOnlyProtection)
        {
            // Logged at warning level so that a run against the mock is visible in the logs and is
            // not taken for real disk work.
            logger.Warn("DISK PART DRIVER MOCKED");
        }

        /**
         * <summary>
         * List all partitions of disk.
         * </summary>
         * <param name="diskId">Disk ID displayed in Windows</param>
         * <returns>List of Partitions</returns>
         */
        public override List<DiskPartPartition> ListPartition(uint diskId)
        {
            // Returns null, not an empty list, so callers reading partitions through the mock must
            // handle null.
            return null;
        }

        /**
         * <summary>
         * Clean disk create during OS boot procedure.
         * </summary>
         * <param name="diskId">Disk ID displayed in Windows</param>
         * <returns>True on success</returns>
         */
        public override bool CleanDisk(uint diskId)
        {
            // Every mocked operation only logs its name and sleeps, so no disk is touched and
            // success is always reported.
            logger.Info("CleanDisk");
            // The blocking wait stands in for the duration of a real call; it holds the calling
            // thread for one second.
            Task.Delay(1000).Wait();
            return true;
        }

        /**
         * <summary>
         * Create new partition on specified disk.
         * New partition requires to be converted to GPT or MBR.
         * </summary>
         * <param name="diskId">Disk ID displayed in Windows</param>
         * <param name="sizeInBytes">New partition size in bytes (excludes partition headers)</param>
         * <param name="offsetInBytes">Offset created in the beginning of the disk</param>
         * <returns>True on success</returns>
         */
        public override bool CreatePartition(uint diskId, ulong sizeInBytes, ulong offsetInBytes, string id)
        {
            // The size, offset and id arguments are ignored, so any value, including zero, reports
            // success.
            logger.Info("CreatePartition");
            Task.Delay(1000).Wait();

            return true;
        }


        /**
         * <summary>
         * Inform disk what has to be its type (partition style).
         * Has to be explicitly set when newly created.
         * </summary>
         * <param name="diskId">Disk ID displayed in Windows</param>
         * <param name="type">Disk type</param>
         * <returns>True on success</returns>
         */
        public override bool InitializeType(uint diskId, DiskPartData.DiskType type)
        {
            // Reports success for either DiskType, so callers see no difference between MBR and
            // GPT here.
            logger.Info("InitializeType");
            Task.Delay(1000).Wait();

            return true;
        }

        /**
         * <summary>
         * Inform partition what has to stored within (file system format).
         * Has to be explicitly set when newly created.
         * </summary>
         * <param name="diskId">Disk ID displayed in Windows</param>
         * <param name="partitionId">Partition on disk ID displayed in Windows</param>
         * <param name="type">File system type</param>
         * <param name="label">Optional meaningful label</param>
         * <param name="quick">Quick format flag (only headers are formatted)</param>
         * <returns>True on success</returns>
         */
        public override bool FormatPartition(uint diskId, uint partitionId, DiskPartData.FileSystemType type, string label = "", bool quick = false)
        {
            // Waits five seconds instead of one, so formatting stays the slowest mocked step, as
            // it is in a real run.
            logger.Info("FormatPartition");
            Task.Delay(5000).Wait();

            return true;
        }


        /**
         * <summary>
         * Mount partition on specific drive letter.
         * DiskPart will free letter if is occupied.
         * </summary>
         * <param name="diskId">Disk ID displayed in Windows</param>
         * <param name="partitionId">Partition on disk ID displayed in Windows</param>
         * <param name="letter">New mounting point</param>
         * <returns>True on sucess</returns>
         */
        public override bool MountPartition(uint diskId, uint partitionId, char letter = ' ')
        {
            // The default blank letter is accepted like any other letter and still reports
            // success.
            logger.Info("MountPartition");
            Task.Delay(1000).Wait();

            return true;
        }

        /**
         * <summary>
         * Mount partition on specific folder that must exists and be empyt.
         * </summary>
         * <param name="diskId">Disk ID displayed in Windows</param>
         * <param name="partitionId">Partition on disk ID displayed in Windows</param>
         * <param name="path">New mounting point</param>
         * <returns>True on sucess</returns>
         */
        public override bool MountPartition(uint diskId, uint partitionId, string path)
        {
            // The folder is not checked for existence or emptiness here, whatever the real driver
            // requires.
            logger.Info("MountPartition");
            Task.Delay(1000).Wait();

            return true;
        }


        /**
         * <summary>
         * Unmount partition from specific drive letter.
         * </summary>
         * <param name="diskId">Disk ID displayed in Windows</param>
         * <param name="partitionId">Partition on disk ID displayed in Windows</param>
         * <param name="letter">Mounting point to remove</param>
         * <returns>True on sucess</returns>
         */
        public override bool UnmountPartition(uint diskId, uint partitionId, char letter)
        {
            // Reports success even if the letter was never mounted, so unmount after unmount also
            // succeeds.
            logger.Info("UnmountPartition");
            Task.Delay(1000).Wait();

            return true;
        }

        /**
         * <summary>
         * Unmount partition from specific folder.
         * </summary>
         * <param name="diskId">Disk ID displayed in Windows</param>
         * <param name="partitionId">Partition on disk ID displayed in Windows</param>
         * <param name="path">Mounting point to remove</param>
         * <returns>True on sucess</returns>
         */
        public override bool UnmountPartition(uint diskId, uint partitionId, string path)
        {
            // Ignores the path, so an unknown mount folder still reports success.
            logger.Info("UnmountPartition");
            Task.Delay(1000).Wait();

            return true;
        }


        /**
         * <summary>
         * Mark selected partition as a bootable.
         * </summary>
         * <param name="diskId">Disk ID displayed in Windows</param>
         * <param name="partitionId">Partition on disk ID displayed in Windows</param>
         * <returns>True on sucess</returns>
         */
        public override bool MarkPartitionActive(uint diskId, uint partitionId)
        {
            // Succeeds on any partition id without a check that it exists.
            logger.Info("MarkPartitionActive");
            Task.Delay(1000).Wait();

            return true;
        }

        /**
         * <summary>
         * Mark only active partition as a not bootable.
         * </summary>
         * <param name="diskId">Disk ID displayed in Windows</param>
         * <param name="partitionId">Only active Partition partition on disk ID displayed in Windows</param>
         * <returns>True on sucess</returns>
         */
        public override bool MarkPartitionInactive(uint diskId, uint partitionId)
        {
            // Returns true whether or not the partition was active before.
            logger.Info("MarkPartitionInactive");
            Task.Delay(1000).Wait();

            return true;
        }

        /**
         * <summary>
         * Create new partition on specified disk.
         * For speeding up by skipping format set type to MBR or GPT.
         * </summary>
         * <param name="diskId">Disk ID displayed in Windows</param>
         * <param name="sizeInBytes">New partition size in bytes (excludes partition headers)</param>
         * <param name="offsetInBytes">Offset created in the beginning of the disk</param>
         * <param name="type">Partition type indicator</param>
         * <returns>True on success</returns>
         */
        public override bool CreatePartitionMBR(uint diskId, ulong sizeInBytes, ulong offsetInBytes, byte type)
        {
            // The raw type byte is not checked against MbrPartitionType, so any byte value reports
            // success.
            logger.Info("CreatePartitionMBR");
            Task.Delay(1000).Wait();

            return true;
        }

        /**
         * <summary>
         * Create new partition on specified disk.
         * For speeding up by skipping format set type to MBR or GPT.
         * </summary>
         * <param name="diskId">Disk ID displayed in Windows</param>
         * <param name="sizeInBytes">New partition size in bytes (excludes partition headers)</param>
         * <param name="offsetInBytes">Offset created in the beginning of the disk</param>
         * <param name="type">Partition type indicator</param>
         * <returns>True on success</returns>
         */
         public override bool CreatePartitionMBR(uint diskId, ulong sizeInBytes, ulong offsetInBytes, DiskPartData.MbrPartitionType type)
        {
            // The typed overload behaves the same as the byte overload above.
            logger.Info("CreatePartitionMBR");
            Task.Delay(1000).Wait();

            return true;
        }


        /**
         * <summary>
         * Create new partition on specified disk.
         * For speeding up by skipping format set type to MBR or GPT.
         * </summary>
         * <param name="diskId">Disk ID displayed in Windows</param>
         * <param name="sizeInBytes">New partition size in bytes (excludes partition headers)</param>
         * <param name="offsetInBytes">Offset created in the beginning of the disk</param>
         * <param name="type">Partition type indicator</param>
         * <returns>True on success</returns>
         */
        public override bool CreatePartitionGPT(uint diskId, ulong sizeInBytes, ulong offsetInBytes, DiskPartData.GptPartitionType type)
        {
            // Any GptPartitionType member, or an integer cast outside the enum, reports success.
            logger.Info("CreatePartitionGPT");
            Task.Delay(1000).Wait();

            return true;
        }

        /**
         * <summary>
         * Create new partition on specified disk.
         * For speeding up by skipping format set type to MBR or GPT.
         * </summary>
         * <param name="diskId">Disk ID displayed in Windows</param>
         * <param name="sizeInBytes">New partition size in bytes (excludes partition headers)</param>
         * <param name="offsetInBytes">Offset created in the beginning of the disk</param>
         * <param name="type">Partition type indicator</param>
         * <returns>True on success</returns>
         */
         public override bool CreatePartitionGPT(uint diskId, ulong sizeInBytes, ulong offsetInBytes, string type)
        {
            // The type string is not parsed, so an empty or malformed string still reports
            // success.
            logger.Info("CreatePartitionGPT");
            Task.Delay(1000).Wait();

            return true;
        }

        /**
         * <summary>
         * Dele existing partition on disk.
         * </summary>
         * <param name="diskId">Disk ID displayed in Windows</param>
         * <param name="partitionId">Partition on disk ID displayed in Windows</param>
         * <returns>True on success</returns>
         */
        public override bool DeletePartition(uint diskId, uint partitionId)
        {
            // Deleting a partition that does not exist also reports success.
            logger.Info("DeletePartition");
            Task.Delay(1000).Wait();

            return true;
        }
    }
}
