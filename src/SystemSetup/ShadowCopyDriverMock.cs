/*
 * Replaces ShadowCopyDriver with an in-memory version that never touches volumes. CreateSnapshot
 * ignores its arguments, always succeeds, and stores a fixed id and device path. LastSnapshotId
 * and LastSnapshotVolume report these, and the two DeleteSnapshot overloads clear them. The
 * constructor logs a warning.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using NLog;

namespace SystemMigrator.SystemSetup
{
    [ExcludeFromCodeCoverage]
    public class ShadowCopyDriverMock : ShadowCopyDriver
    {
        private Guid m_snapshotId = Guid.Empty;
        private string m_snapshotVolume = string.Empty;

        static Logger logger = LogManager.GetCurrentClassLogger();

        public ShadowCopyDriverMock()
        {
            logger.Warn("SHADOW COPY DRIVER MOCKED");
        }

        public override bool CreateSnapshot(string sourceVolume, string snapshotMountPath = null)
        {
            m_snapshotId = Guid.Parse("c04cfc9b-d22d-4bc8-a885-4b769e67d6e3");
            m_snapshotVolume = @"\\?\GLOBALROOT\Device\HarddiskVolumeShadowCopy1";
            return true;
        }

        public override bool DeleteSnapshot(Guid snapshotId)
        {
            bool retval = false;
            // Succeeds only for the id stored by the last CreateSnapshot. After a delete the
            // stored id is Guid.Empty, so repeating the delete with the old id returns false.
            if (snapshotId == m_snapshotId)
            {
                m_snapshotId = Guid.Empty;
                m_snapshotVolume = string.Empty;
                retval = true;
            }
            return retval;
        }

        /// <summary>
        /// Clears the stored snapshot and returns true, whatever path is given.
        /// </summary>
        public override bool DeleteSnapshot(string snapshotMountPath)
        {
            m_snapshotId = Guid.Empty;
            m_snapshotVolume = string.Empty;
            return true;
        }

        public override Guid LastSnapshotId()
        {
            return m_snapshotId;
        }

        public override string LastSnapshotVolume()
        {
            return m_snapshotVolume;
        }
    }
}
