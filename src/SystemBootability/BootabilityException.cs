using System;

namespace SystemMigrator.SystemBootability
{
    /// <summary>
    /// Identifies through Code which bootability step failed. Message and inner exception behave as
    /// they do for Exception.
    /// </summary>
    internal class BootabilityException : Exception
    {
        /// <summary>
        /// Values are numbered implicitly from 0 in declaration order. Inserting or reordering
        /// entries changes the number of every later code.
        /// </summary>
        public enum ErrorCode
        {
            InaccessibleBootPartition,   // Unable to open drive geometry path of destination disk (\\.\PhysicalDriveX)
            InaccessibleSystemPartition, // Unable to open logical drive path of destination disk (\\.\X:)
            MarkBootActiveFailed,        // Unable to mark boot partition as bootable
            MountBootFailed,             // Unable to mount boot partition on destination drive
            BcdStoreGenerateFailed,      // Unable to generate BCD store with bcdboot.exe utility
            BcdStoreUpdateFailed,        // Unable to update BCD store partition ldentities
            MountSystemFailed,           // Unlable to remap system disk ID with mounted drive ID
            RegistryHiveLoadFailed,      // Unable to open registry hive for editing
            MountTableClearFailed,       // Unable to remove entries from mount point registry of system partition
            RegistryHiveSaveFailed,      // Unable to save changes made to registry hive
        }

        public BootabilityException(string message, ErrorCode code) : base(message)
        {
            Code = code;
        }

        public BootabilityException(string message, ErrorCode code, Exception inner) : base(message, inner)
        {
            Code = code;
        }

        /// <summary>
        /// Assigned only by the constructors.
        /// </summary>
        public ErrorCode Code { get; private set; }
    }
}
