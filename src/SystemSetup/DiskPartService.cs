using System.Linq;
using NLog;
using SystemMigrator.SystemInfo;
using Alphaleonis.Win32.Filesystem;

namespace SystemMigrator.SystemSetup
{
    /**
     * <summary>
     * Class encapsulating DiskPart driver functionality.
     * </summary>
     */
    public class DiskPartService : IPartitioningService
    {
        /**
         * <summary>
         * Logger object for this class.
         * </summary>
         */
        private static Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Read again after every driver call, so each check sees data taken after the change.
        /// </summary>
        private ISystemDataService m_systemDataService;
        private DiskPartDriver m_diskPartDriver;

        /**
         * <summary>
         * Service constructor.
         * </summary>
         * <param name="systemService">System data service with disk and partition information</param>
         * <param name="diskPartDriver">DiskPart driver object used for procesing (mockable primarily for testing pupose) NULL means DiskPartDriver</param>
         */
        public DiskPartService(
            ISystemDataService systemService,
            DiskPartDriver diskPartDriver = null)
        {
            m_systemDataService = systemService;
            // A null driver means a real DiskPartDriver, so leaving the argument out works on
            // actual disks.
            m_diskPartDriver = diskPartDriver ?? new DiskPartDriver();
        }

        #region Mounting and focus
        /**
         * <summary>
         * Mount partition on letter.
         * </summary>
         * <param name="diskId">Disk ID within system</param>
         * <param name="partitionId">Partition on disk ID within system</param>
         * <param name="letter">Mount on letter</param>
         * <returns>True if partition was mounted</returns>
         */
        public virtual bool MountPartition(uint diskId, uint partitionId, char letter)
        {
            // A driver success alone is not trusted; it is confirmed against fresh disk data
            // below.
            bool status = m_diskPartDriver.MountPartition(diskId, partitionId, letter);
            if (status)
            {
                try
                {
                    var disk = m_systemDataService.DiskData();
                    // A bootable GPT partition is checked through the drive list, not through its
                    // own mount points.
                    if (disk[diskId].PartitionTable[partitionId].Type == Partition.PartitionType.GPT &&
                       disk[diskId].PartitionTable[partitionId].IsBootable == true)
                    {
                        logger.Warn("EFI boot partition mount request");
                        // Passes when any drive has this letter, in either case, as its first name
                        // character; which volume owns the letter is not checked.
                        status = (from d in DriveInfo.GetDrives() select d.Name[0]).ToList().Contains(char.ToUpperInvariant(letter));
                    }
                    else
                    {
                        // Case-insensitive prefix match, so a mount point such as "e:\" matches
                        // the letter 'E'.
                        status = disk[diskId].PartitionTable[partitionId].MountPoints.Where(m => 
                            m.StartsWith(letter.ToString(), System.StringComparison.OrdinalIgnoreCase)).Count() > 0;
                    }
                }
                catch (System.Exception ex)
                {
                    // Any lookup fault, such as a disk or partition id no longer in the table, is
                    // reported as failure, not thrown.
                    logger.Error(ex, "Unexpected exception during DiskPart result verification");
                    status = false;
                }
            }

            return status;
        }

        /**
         * <summary>
         * Unmount partition on letter.
         * </summary>
         * <param name="diskId">Disk ID within system</param>
         * <param name="partitionId">Partition on disk ID within system</param>
         * <param name="letter">Mount on letter</param>
         * <returns>True if partition was unmounted</returns>
         */
        public virtual bool UnmountPartition(uint diskId, uint partitionId, char letter)
        {
            bool status = m_diskPartDriver.UnmountPartition(diskId, partitionId, letter);
            if (status)
            {
                try
                {
                    var disk = m_systemDataService.DiskData();
                    // The same split as in MountPartition, with each check inverted.
                    if (disk[diskId].PartitionTable[partitionId].Type == Partition.PartitionType.GPT &&
                       disk[diskId].PartitionTable[partitionId].IsBootable == true)
                    {
                        logger.Warn("EFI boot partition unmount request");
                        status = !(from d in DriveInfo.GetDrives() select d.Name[0]).ToList().Contains(char.ToUpperInvariant(letter));
                    }
                    else
                    {
                        // Passes only when no mount point of this partition starts with the
                        // letter.
                        status = disk[diskId].PartitionTable[partitionId].MountPoints.Where(m =>
                            m.StartsWith(letter.ToString(), System.StringComparison.OrdinalIgnoreCase)).Count() == 0;
                    }
                }
                catch (System.Exception ex)
                {
                    logger.Error(ex, "Unexpected exception during DiskPart result verification");
                    status = false;
                }
            }

            return status;
        }

        /**
         * <summary>
         * Mark partition active for booting.
         * </summary>
         * <param name="diskId">Disk ID within system</param>
         * <param name="partitionId">Partition on disk ID within system</param>
         * <returns>True if partition was marked bootable</returns>
         */
        public virtual bool MarkPartitionActive(uint diskId, uint partitionId)
        {
            bool status = m_diskPartDriver.MarkPartitionActive(diskId, partitionId);
            if (status)
            {
                try
                {
                    // The partition must report itself as bootable in fresh data after the driver
                    // call.
                    status = m_systemDataService.DiskData()[diskId].PartitionTable[partitionId].IsBootable;
                }
                catch (System.Exception ex)
                {
                    logger.Error(ex, "Unexpected exception during DiskPart result verification");
                    status = false;
                }
            }

            return status;
        }
        #endregion

        #region Partition operations
        /**
         * <summary>
         * Format partition within given disk.
         * </summary>
         * <param name="diskId">Disk ID within system</param>
         * <param name="partitionId">Partition on disk ID within system</param>
         * <param name="type">File system type</param>
         * <param name="label">Partition label</param>
         * <param name="quick">Quick format flag</param>
         * <returns>True if partition was successfuly formatted</returns>
         */
        public virtual bool FormatPartition(uint diskId, uint partitionId, DiskPartData.FileSystemType type, string label = "", bool quick = false)
        {
            bool status = m_diskPartDriver.FormatPartition(diskId, partitionId, type, label, quick);
            if (status)
            {
                try
                {
                    // Compares the file system name with the enum member name, ignoring case, so
                    // NTFS matches "ntfs".
                    status = string.Compare(m_systemDataService.DiskData()[diskId].PartitionTable[partitionId].FileSystem, type.ToString(), true) == 0;
                }
                catch (System.Exception ex)
                {
                    logger.Error(ex, "Unexpected exception during DiskPart result verification");
                    status = false;
                }
            }

            return status;
        }

        /**
         * <summary>
         * Create new MBR partition within given disk.
         * </summary>
         * <param name="diskId">Disk ID within system</param>
         * <param name="sizeInBytes">New partition size in bytes (exludes partition header)</param>
         * <param name="offsetInBytes">Size off in the beginning of the disk</param>
         * <param name="type">Partiton type byte</param>
         * <returns>True if partition was sucessfully created</returns>
         */
        public virtual bool CreatePartitionMBR(uint diskId, ulong sizeInBytes, ulong offsetInBytes, byte type, out int createdPartitionId)
        {
            createdPartitionId = -1;

            // The keys are taken before the call so that the new partition can be found as the set
            // difference.
            var diskBefore = m_systemDataService.DiskData();
            var partitionsBefore = diskBefore[diskId].PartitionTable.Select((d) => d.Key).ToList();

            bool status = m_diskPartDriver.CreatePartitionMBR(diskId, sizeInBytes, offsetInBytes, type);
            if (status)
            {
                // Verification of operation, if failed DiskPart did not work!s
                try
                {
                    var disk = m_systemDataService.DiskData();
                    var partitionsAfter = disk[diskId].PartitionTable.Select((d) => d.Key).ToList();
                    // Except yields distinct keys that were not present before; with none, First
                    // throws and the catch returns false.
                    var addedPartitions = partitionsAfter.Except(partitionsBefore);

                    // If more than one key appeared, only the first in table order is taken.
                    createdPartitionId = (int)addedPartitions.First();

                    status = true;
                    status &= disk[diskId].PartitionTable[(uint)createdPartitionId].Type == SystemInfo.Partition.PartitionType.MBR;
                    // The cast throws if the new entry is not a PartitionMbr; the catch turns that
                    // into false.
                    status &= ((SystemInfo.PartitionMbr)disk[diskId].PartitionTable[(uint)createdPartitionId]).MbrType == type;
                }
                catch (System.Exception ex)
                {
                    logger.Error(ex, "Unexpected exception during DiskPart result verification");
                    status = false;
                }
            }

            return status;
        }

        /**
         * <summary>
         * Create new GPT partition within given disk.
         * </summary>
         * <param name="diskId">Disk ID within system</param>
         * <param name="sizeInBytes">New partition size in bytes (exludes partition header)</param>
         * <param name="offsetInBytes">Offset off in the beginning of the disk</param>
         * <param name="type">Partiton type guid</param>
         * <returns>True if partition was sucessfully created</returns>
         */
        public virtual bool CreatePartitionGPT(uint diskId, ulong sizeInBytes, ulong offsetInBytes, string type, out int createdPartitionId)
        {
            createdPartitionId = -1;

            var diskBefore = m_systemDataService.DiskData();
            // Same before-and-after key comparison as for MBR creation.
            var partitionsBefore = diskBefore[diskId].PartitionTable.Select((d) => d.Key).ToList();
            
            bool status = m_diskPartDriver.CreatePartitionGPT(diskId, sizeInBytes, offsetInBytes, type);
            if (status)
            {
                // Verification of operation, if failed DiskPart did not work!s
                try
                {
                    var disk = m_systemDataService.DiskData();
                    var partitionsAfter = disk[diskId].PartitionTable.Select((d) => d.Key).ToList();
                    var addedPartitions = partitionsAfter.Except(partitionsBefore);

                    createdPartitionId = (int)addedPartitions.First();

                    status = true;
                    status &= disk[diskId].PartitionTable[(uint)createdPartitionId].Type == SystemInfo.Partition.PartitionType.GPT;
                    // Compares the GUID's default string form with the string argument exactly, so
                    // case and braces in the argument must match that form.
                    status &= ((SystemInfo.PartitionGpt)disk[diskId].PartitionTable[(uint)createdPartitionId]).GptType.ToString() == type;
                }
                catch (System.Exception ex)
                {
                    logger.Error(ex, "Unexpected exception during DiskPart result verification");
                    status = false;
                }
            }

            return status;
        }

        /**
         * <summary>
         * Remove partition from given disk.
         * </summary>
         * <param name="diskId">Disk ID within system</param>
         * <param name="partitionId">Partition on disk ID within system</param>
         * <returns>True if partition was successfuly despawned</returns>
         */
        public virtual bool DeletePartition(uint diskId, uint partitionId)
        {
            bool status = m_diskPartDriver.DeletePartition(diskId, partitionId);
            if (status)
            {
                try
                {
                    // Success means the id is no longer a key; a partition that keeps its id after
                    // a failed delete gives false.
                    status = !m_systemDataService.DiskData()[diskId].PartitionTable.ContainsKey(partitionId);
                }
                catch (System.Exception ex)
                {
                    logger.Error(ex, "Unexpected exception during DiskPart result verification");
                    status = false;
                }
            }
            return status;
        }
        #endregion

        #region Disk operations
        /**
         * <summary>
         * Remove all partitions from given disk.
         * </summary>
         * <param name="diskId">Disk ID within system</param>
         * <returns>True if drive was successfully cleared</returns>
         */
        public virtual bool CleanDisk(uint diskId)
        {
            bool status = m_diskPartDriver.CleanDisk(diskId);
            if (status)
            {
                try
                {
                    // An empty partition table is the only state taken as a clean disk.
                    status = m_systemDataService.DiskData()[diskId].PartitionTable.Count == 0;
                }
                catch (System.Exception ex)
                {
                    logger.Error(ex, "Unexpected exception during DiskPart result verification");
                    status = false;
                }
            }
            return status;
        }

        /**
         * <summary>
         * Inform disk what type (disk format style) it has to be.
         * </summary>
         * <param name="diskId">Disk ID within system</param>
         * <param name="type">Disk type Gpt or Mbr</param>
         * <returns>True if disk type was successfully set</returns>
         */
        public virtual bool InitializeType(uint diskId, DiskPartData.DiskType type)
        {
            bool status = m_diskPartDriver.InitializeType(diskId, type);
            if (status)
            {
                // Verification of operation, if failed DiskPart did not work!s
                try
                {
                    var disk = m_systemDataService.DiskData();

                    if (type == DiskPartData.DiskType.GPT)
                    {
                        status = disk[diskId].PartitionFormatStyle == SystemInfo.Disk.PartitionStyle.GPT;
                        // On a new GPT disk exactly one partition is taken to be the one made by
                        // the tool, and it is deleted; this goes through DeletePartition and is
                        // checked as well.
                        if (disk[diskId].PartitionTable.Count == 1)
                        {
                            // Should be only MSR which is supposed to be deleted when GPT disk created
                            logger.Warn("Removing MSR partition automatically created by diskpart");
                            // The style check and the delete must both succeed for a true result.
                            status &= DeletePartition(diskId, disk[diskId].PartitionTable.First().Key);
                        }
                    }
                    else
                    {
                        // No partition removal is done for MBR; only the style is checked.
                        status = disk[diskId].PartitionFormatStyle == SystemInfo.Disk.PartitionStyle.MBR;
                    }

                }
                catch (System.Exception ex)
                {
                    logger.Error(ex, "Unexpected exception during DiskPart result verification");
                    status = false;
                }
            }

            return status;
        }
        #endregion
    }
}
