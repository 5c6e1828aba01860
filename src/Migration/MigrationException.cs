using System;

namespace SystemMigrator.Migration
{
    /// <summary>
    /// Identifies through Code which migration step failed.
    /// </summary>
    internal class MigrationException : Exception
    {
        public enum ErrorCode
        {
            InaccessibleSourcePartition,      // Source partition is not present or has no volume
            InaccessibleDestinationPartition, // Destination partition is not present or has no volume
            MountEnvironmentFailed,           // Unable to create the mount folders or mount the destination volume
            ShadowCopyCreateFailed,           // Unable to create the shadow copy of the source volume
            InvalidMigrationFilters,          // An extension, path or system path filter is not valid
        }

        public MigrationException(string message, ErrorCode code) : base(message)
        {
            Code = code;
        }

        /// <summary>
        /// Assigned only by the constructor.
        /// </summary>
        public ErrorCode Code { get; private set; }
    }
}
