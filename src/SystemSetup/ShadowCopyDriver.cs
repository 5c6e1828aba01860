using System;
using System.Collections.Generic;
using Alphaleonis.Win32.Vss;
using NLog;

namespace SystemMigrator.SystemSetup
{
    /// <summary>
    /// Class supportion creation and removal of shadow copies
    /// of actively used volumes.
    /// </summary>
    public class ShadowCopyDriver
    {
        private static Logger logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Every create, query and delete uses this same context, so snapshots are found only under
        /// the context they were made with.
        /// </summary>
        private const VssSnapshotContext DriverContext = VssSnapshotContext.AppRollback;
        private IVssImplementation m_vssImplementation;
        /// <summary>
        /// Empty when no snapshot is recorded, either after a failed create or after the last
        /// snapshot is deleted.
        /// </summary>
        private Guid m_lastSnapshotId;
        private string m_lastSnapshotVolume;

        /// <summary>
        /// ShadowCopyDriver Constructor.
        /// </summary>
        public ShadowCopyDriver()
        {
            m_vssImplementation = VssUtils.LoadImplementation();
            m_lastSnapshotId = Guid.Empty;
            m_lastSnapshotVolume = string.Empty;
        }

        /// <summary>
        /// Create VSS shadow copy of given volume, optionaly it can be mounted (exposed).
        /// </summary>
        /// <param name="sourceVolume">Original volume to be captured</param>
        /// <param name="snapshotMountPath">Where the snapshot will be mounted, has to be absolute path (e.g. C:\SnapshotTest). NULL means unexposed</param>
        /// <returns>True if snapshot was successful</returns>
        public virtual bool CreateSnapshot(string sourceVolume, string snapshotMountPath = null)
        {
            bool status = false;
            IVssBackupComponents backupComponents = null;
            bool snapshotTaken = false;

            logger.Info("Create snapshot of {0} exposed by {1}", sourceVolume, snapshotMountPath);
            // Cleared first, so after a failed create the last-snapshot getters never report an
            // older snapshot.
            m_lastSnapshotId = Guid.Empty;
            m_lastSnapshotVolume = string.Empty;

            try
            {
                backupComponents = m_vssImplementation.CreateVssBackupComponents();
                backupComponents.InitializeForBackup(null);
                backupComponents.SetContext(DriverContext);
                backupComponents.GatherWriterMetadata();
                // Full backup state with selection of components off; this must come before
                // StartSnapshotSet.
                backupComponents.SetBackupState(false, true, VssBackupType.Full, false);

                // Start shadow copy creation
                backupComponents.StartSnapshotSet();

                // Add source volume to snapshot set
                m_lastSnapshotId = backupComponents.AddToSnapshotSet(sourceVolume);
                logger.Debug("Snapshot ID: {0}", m_lastSnapshotId.ToString());

                // Prepare volume for snapshot creation
                logger.Debug("Preparing snapshot engine");
                // PrepareForBackup must come before DoSnapshotSet; DoSnapshotSet is the call that
                // takes the copy.
                backupComponents.PrepareForBackup();

                // Perform actual snapshot for requested volumes
                backupComponents.DoSnapshotSet();
                snapshotTaken = true;
                logger.Info("Snapshot created");

                VssSnapshotProperties snapshotProperties = backupComponents.GetSnapshotProperties(m_lastSnapshotId);
                // The device object path is what LastSnapshotVolume returns for reading the copy.
                m_lastSnapshotVolume = snapshotProperties.SnapshotDeviceObject;
                logger.Info("Snapshot volume: {0}", m_lastSnapshotVolume);


                if (!string.IsNullOrEmpty(snapshotMountPath))
                {
                    // Ensure path does not end with "\"
                    if (snapshotMountPath.EndsWith("\\"))
                    {
                        // Only one trailing backslash is removed; a path ending in several keeps
                        // the others.
                        snapshotMountPath = snapshotMountPath.Remove(snapshotMountPath.Length - 1);
                    }

                    // On an exposure failure the created snapshot is deleted, the method returns
                    // false and the ID and volume are cleared.
                    string exposedPath = backupComponents.ExposeSnapshot(m_lastSnapshotId, null, VssVolumeSnapshotAttributes.ExposedLocally, snapshotMountPath);
                    logger.Info("Snapshot is now exposed to {0}", exposedPath);
                }

                status = true;
            }
            catch (System.Exception ex)
            {
                logger.Error("Snapshot creation procedure was interrupted: {0}", ex.Message);

                // A snapshot already taken is deleted, so none is left without its ID.
                if (snapshotTaken)
                {
                    DeleteSnapshot(m_lastSnapshotId);
                }
                m_lastSnapshotId = Guid.Empty;
                m_lastSnapshotVolume = string.Empty;

                try
                {
                    // If creating the components threw, backupComponents is null; the call then
                    // throws and is logged as a failed abort.
                    backupComponents.AbortBackup();
                }
                catch (System.Exception)
                {
                    logger.Error("Aborting backup procedure was unsuccessful");
                }
            }
            finally
            {
                if (backupComponents != null)
                {
                    // Disposed on both success and failure paths.
                    backupComponents.Dispose();
                }
            }

            return status;
        }

        /// <summary>
        /// Delete previously create shadow copy specified by its ID.
        /// </summary>
        /// <param name="snapshotId">Snapshot ID as returned from SnapshotCreate method</param>
        /// <returns>True if snapshot was found (ID matching) and deleted</returns>
        public virtual bool DeleteSnapshot(Guid snapshotId)
        {
            bool status = false;
            IVssBackupComponents backupComponents = null;

            logger.Info("Delete snapshot {0}", snapshotId.ToString());

            try
            {
                backupComponents = m_vssImplementation.CreateVssBackupComponents();
                backupComponents.InitializeForBackup(null);
                backupComponents.SetContext(DriverContext);

                // Search for snapshot with the specified ID
                logger.Debug("Searching for a correct snapshot...");
                // Stops at the first matching ID, since IDs are unique.
                foreach (var snapshot in backupComponents.QuerySnapshots())
                {
                    logger.Debug("Exposed: {0}", snapshot.ExposedName);
                    logger.Debug("ID: {0}", snapshot.SnapshotId.ToString());
                    logger.Debug("Device: {0}", snapshot.SnapshotDeviceObject.ToString());

                    if (snapshot.SnapshotId == snapshotId)
                    {
                        logger.Info("Snapshot has been found, deleteing...");
                        backupComponents.DeleteSnapshot(snapshot.SnapshotId, true);
                        logger.Info("Snapshot deleted");

                        // Clean-up info about last snapshot
                        if (snapshot.SnapshotId == m_lastSnapshotId)
                        {
                            m_lastSnapshotId = Guid.Empty;
                            m_lastSnapshotVolume = string.Empty;
                        }

                        status = true;

                        break;
                    }
                }

                if (!status)
                {
                    logger.Warn("No snapshot was found with specified ID {0}", snapshotId.ToString());
                }
            }
            catch (System.Exception ex)
            {
                logger.Error("Snapshot clean-up procedure was interrupted: {0}", ex.Message);
            }
            finally
            {
                // Ensure clean-up in all cases
                if (backupComponents != null)
                {
                    backupComponents.Dispose();
                }
            }

            return status;
        }


        /// <summary>
        /// Delete previously create shadow copy specified by its mount folder.
        /// </summary>
        /// <param name="snapshotMountPath">Snapshot Absolute Mount Path used as SnapshotCreate parameter e.g. C:\SnapshotTest</param>
        /// <returns>True if snapshot was found (path matching) and deleted</returns>
        public virtual bool DeleteSnapshot(string snapshotMountPath)
        {
            bool status = false;
            IVssBackupComponents backupComponents = null;

            // Add "\" since exposed path has "\\?\GLOBALROOT\Device\HarddiskVolumeShadowXXX\"
            if (!snapshotMountPath.EndsWith("\\"))
            {
                snapshotMountPath += "\\";
            }

            logger.Info("Delete snapshot mounted {0}", snapshotMountPath);

            try
            {
                backupComponents = m_vssImplementation.CreateVssBackupComponents();
                backupComponents.InitializeForBackup(null);
                backupComponents.SetContext(DriverContext);

                // Search for snapshot with the specified mount path
                logger.Debug("Searching for a correct snapshot...");
                foreach (var snapshot in backupComponents.QuerySnapshots())
                {
                    logger.Debug("Exposed: {0}", snapshot.ExposedName);
                    logger.Debug("ID: {0}", snapshot.SnapshotId.ToString());
                    logger.Debug("Device: {0}", snapshot.SnapshotDeviceObject.ToString());

                    // Exact, case-sensitive comparison; a path given in different case is not
                    // found.
                    if (snapshot.ExposedPath == snapshotMountPath)
                    {
                        logger.Info("Snapshot has been found, deleteing...");
                        backupComponents.DeleteSnapshot(snapshot.SnapshotId, true);
                        logger.Info("Snapshot deleted");

                        // Clean-up info about last snapshot
                        if (snapshot.SnapshotId == m_lastSnapshotId)
                        {
                            m_lastSnapshotId = Guid.Empty;
                            m_lastSnapshotVolume = string.Empty;
                        }

                        // There can be only one snapshot mounted
                        status = true;
                    }
                }

                if (!status)
                {
                    logger.Warn("No snapshot was found with specified mount path {0}", snapshotMountPath);
                }
            }
            catch (System.Exception ex)
            {
                logger.Error("Snapshot clean-up procedure was interrupted: {0}", ex.Message);
            }
            finally
            {
                // Ensure clean-up in all cases
                if (backupComponents != null)
                {
                    backupComponents.Dispose();
                }
            }

            return status;
        }

        /// <summary>
        /// Get ID of the latest snapshot.
        /// </summary>
        /// <returns>Snap ID or empty if no snapshot is present</returns>
        public virtual Guid LastSnapshotId()
        {
            // Guid.Empty means no snapshot is recorded.
            return m_lastSnapshotId;
        }
        /// <summary>
        /// Get volume path allocated for the latest snapshot.
        /// </summary>
        /// <returns>Snap volume path or empty if no snapshot is present</returns>
        public virtual string LastSnapshotVolume()
        {
            return m_lastSnapshotVolume;
        }
    }
}
