/*
 * Copies the files of one partition onto another through a shadow copy snapshot of the source,
 * driven by client messages, and answers each copy request, cancel request and timer tick with a
 * FileCopyReport message. OnMessageReceived starts MigratePartition on a worker task. Its
 * continuation, OnMigrationTaskFinished, deletes the snapshot, unmounts and removes the mount
 * folders, maps the outcome to an error code and sends the final report. The running flag, task,
 * token source and report timer are shared by the message thread, the worker, the timer thread and
 * the disconnect and dispose paths. The persisted MigrationActive setting marks a run in progress,
 * so a construction after an interrupted run cleans up what was left behind.
 */
using Alphaleonis.Win32.Filesystem;
using Google.Protobuf;
using NLog;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using SystemMigrator.Message;
using SystemMigrator.Migration;
using SystemMigrator.SystemInfo;
using SystemMigrator.SystemSetup;
using SystemMigrator.Utils.WinApi;
using Directory = Alphaleonis.Win32.Filesystem.Directory;
using DirectoryInfo = Alphaleonis.Win32.Filesystem.DirectoryInfo;
using Path = Alphaleonis.Win32.Filesystem.Path;

namespace SystemMigrator.Handlers
{
    /// <summary>
    /// Serves FileCopyRequest and FileCopyRequestCancel, allowing at most one migration at a time
    /// as tracked by m_isMigrationTaskRunning.
    /// </summary>
    public class MigrationHandler : IMessageHandler, IDisposable
    {
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();
        private IMigrationService m_migrationService;
        private ISystemDataService m_systemService;
        private ShadowCopyDriver m_shadowCopyDriver;

        /// <summary>
        /// Set true just before the worker is scheduled and cleared by OnMigrationTaskFinished or
        /// CancelMigration; requests are accepted or rejected with InvalidState based on it.
        /// </summary>
        private bool m_isMigrationTaskRunning;
        /// <summary>
        /// Holds the continuation task returned by ContinueWith, not the worker itself, so waiting
        /// on it also waits for cleanup and the final report.
        /// </summary>
        private Task m_migrationTask;
        private CancellationTokenSource m_migrationTaskToken;
        /// <summary>
        /// Sends a Busy progress report every 5 seconds; it is started only once copying begins and
        /// is stopped before the final report.
        /// </summary>
        private System.Timers.Timer m_reportGenerationTimer;

        public event SendMessageEventHandler SendMessage;

        public MigrationHandler(IMigrationService migrationService, ISystemDataService systemService, ShadowCopyDriver shadowCopyDriver = null)
        {
            m_migrationService = migrationService;
            m_systemService = systemService;
            // Without an injected driver, a default ShadowCopyDriver is created.
            m_shadowCopyDriver = shadowCopyDriver != null ? shadowCopyDriver : new ShadowCopyDriver();

            // Created stopped; AutoReset keeps it firing until Stop is called.
            m_reportGenerationTimer = new System.Timers.Timer();
            m_reportGenerationTimer.AutoReset = true;
            m_reportGenerationTimer.Interval = 5000;
            m_reportGenerationTimer.Elapsed += new ElapsedEventHandler(OnProgressReportTimeout);

            // Check migration state
            if (Migration.MigrationSettings.Default.MigrationActive)
            {
                // Migration is broken, try to clean the system
                TryCleanMigrationEnvironment();
                // After an interrupted run only cleanup happens here, and the mount points already
                // saved in the settings are kept for reuse.
                return;
            }

            // Reset mount points
            if (string.IsNullOrEmpty(Migration.MigrationSettings.Default.MountSourcePoint)
                || string.IsNullOrEmpty(Migration.MigrationSettings.Default.MountDestinationPoint))
            {
                // The root of the partition that holds the system folder, e.g. "C:\".
                string systemPartitionRoot = Path.GetPathRoot(System.Environment.GetFolderPath(System.Environment.SpecialFolder.System));
                // With the root "C:\" this gives "C:\_dmsMountSource", and the destination below
                // gives "C:\_dmsMountDestination".
                string mountSourcePath = Path.Combine(systemPartitionRoot, "_dmsMountSource");
                string mountDestination = Path.Combine(systemPartitionRoot, "_dmsMountDestination");

                // Generate unused mount points
                while (Alphaleonis.Win32.Filesystem.Directory.Exists(mountSourcePath))
                {
                    // Appends underscores until the name is unused: if "C:\_dmsMountSource"
                    // exists, "C:\_dmsMountSource_" is tried next, then "C:\_dmsMountSource__".
                    mountSourcePath += "_";
                }

                while (Alphaleonis.Win32.Filesystem.Directory.Exists(mountDestination))
                {
                    mountDestination += "_";
                }

                // Save data to the application setting container
                Migration.MigrationSettings.Default.MountSourcePoint = mountSourcePath;
                Migration.MigrationSettings.Default.MountDestinationPoint = mountDestination;

                // Persisted so that later runs and the startup cleanup use the same folders; both
                // points are regenerated when either one is empty.
                Migration.MigrationSettings.Default.Save();

                logger.Info("Migration mount source point: {0}", Migration.MigrationSettings.Default.MountSourcePoint);
                logger.Info("Migration mount destination point: {0}", Migration.MigrationSettings.Default.MountDestinationPoint);
            }
        }

        /// <summary>
        /// Standard dispose pattern: managed cleanup goes through Dispose(bool), and finalization
        /// is suppressed.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        public List<MessageId> HandledMessages()
        {
            return new List<MessageId>()
         {
            MessageId.FileCopyRequest,
            MessageId.FileCopyRequestCancel,
         };
        }

        public string Name()
        {
            return GetType().Name;
        }

        public void OnClientConnected()
        {
        }

        /// <summary>
        /// Losing the client mid-copy cancels the run, because no one would receive its reports.
        /// </summary>
        public void OnClientDisconnected()
        {
            // Check if the migration task is running, as this is unwanted behaviour
            if (m_isMigrationTaskRunning)
            {
                logger.Warn("Client disconnected during migration process");

                // Blocks until the worker and its continuation have finished.
                CancelMigration();
            }
        }

        public void OnMessageReceived(Message.Message message)
        {
            try
            {
                switch (message.Id)
                {
                    case MessageId.FileCopyRequest:
                        {
                            // A malformed payload throws InvalidProtocolBufferException, which is
                            // handled by the catch at the end of this method.
                            FileCopyRequest request = FileCopyRequest.Parser.ParseFrom(message.Payload);

                            logger.Info("File copy request received ([Disk {0}, Partition {1}] -> [Disk {2}, Partition {3}])",
                                request.SourceDiskID, request.SourcePartitionID, request.DestinationDiskID, request.DestinationPartitionID);

                            if (m_isMigrationTaskRunning)
                            {
                                logger.Error("Migration task already in progress");
                                // A second request while a run is active is refused, and the
                                // active run is left untouched.
                                SendMigrationResponse(FileCopyReport.Types.Error.InvalidState);
                                break;
                            }

                            // The service counters are cleared before the Busy acknowledgement, so
                            // the acknowledgement and later reports count from zero for this run.
                            m_migrationService.ClearReport();
                            SendMigrationResponse(FileCopyReport.Types.Error.Busy);

                            // A fresh token source is made for each run, so a cancel from an
                            // earlier run cannot affect this one.
                            m_migrationTaskToken = new CancellationTokenSource();
                            // The flag is set before the task is scheduled, as a task that fails at
                            // once may finish first, and only reset in OnMigrationTaskFinished or
                            // CancelMigration.
                            m_isMigrationTaskRunning = true;
                            // The continuation runs whether the task faults, is cancelled or
                            // succeeds, so cleanup and the final report always happen. It runs on
                            // the worker's thread, which set the execution state it resets. The
                            // token passed to Task.Run lets a cancel issued before the task starts
                            // end it as cancelled.
                            m_migrationTask = Task.Run(() => MigratePartition(request, m_migrationTaskToken.Token), m_migrationTaskToken.Token)
                                .ContinueWith((task) => OnMigrationTaskFinished(task), TaskContinuationOptions.ExecuteSynchronously);
                            break;
                        }
                    case MessageId.FileCopyRequestCancel:
                        {
                            logger.Info("File copy cancel request received");

                            // Cancelling with nothing running is answered with InvalidState.
                            if (!m_isMigrationTaskRunning)
                            {
                                logger.Error("Migration task is not running");
                                SendMigrationResponse(FileCopyReport.Types.Error.InvalidState);
                                break;
                            }

                            // Busy acknowledges the cancel; the final Cancelled report is sent by
                            // OnMigrationTaskFinished while CancelMigration waits.
                            SendMigrationResponse(FileCopyReport.Types.Error.Busy);

                            CancelMigration();
                            break;
                        }
                    default:
                        {
                            logger.Error("Unhandled message type: {0}", message.Id);
                            break;
                        }
                }
            }
            catch (Google.Protobuf.InvalidProtocolBufferException ex)
            {
                // The raw payload is logged as hex pairs, for example "0A-1B-2C".
                logger.Error("Error while trying to parse a message [{0}], payload: {1}", ex.Message, BitConverter.ToString(message.Payload));
            }
        }

        /// <summary>
        /// Called with disposing true from Dispose; a running migration is cancelled and awaited
        /// before the token source and timer are released.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (m_isMigrationTaskRunning)
                {
                    CancelMigration();
                }

                if (m_migrationTaskToken != null)
                {
                    m_migrationTaskToken.Dispose();
                }

                if (m_reportGenerationTimer != null)
                {
                    m_reportGenerationTimer.Dispose();
                }
            }
        }

        /// <summary>
        /// Runs synchronously on the worker and returns an already completed task, so any exception
        /// thrown here becomes the task's fault or, for the cancel token, its cancellation. The
        /// watcher is stopped, sleep is blocked and MigrationActive is saved before any validation.
        /// Because of this order, every later failure still reaches OnMigrationTaskFinished, which
        /// reverses all three.
        /// </summary>
        private Task MigratePartition(FileCopyRequest request, CancellationToken token)
        {
            logger.Debug("Starting Migrate partition task ([Disk {0}, Partition {1}] -> [Disk {2}, Partition {3}])",
             request.SourceDiskID, request.SourcePartitionID, request.DestinationDiskID, request.DestinationPartitionID);

            // Disks are looked up by disk ID and partitions by partition ID; a missing key throws
            // KeyNotFoundException, which is caught below.
            var diskTable = m_systemService.DiskData();
            Partition sourcePartition = null;
            Partition destinationPartition = null;

            // To perform the migration process, disable the system service watcher to save sources
            m_systemService.StopSystemWatcher();

            // Prevent the system from entering idle / sleep state while migrating
            SystemApi.SetThreadExecutionState(SystemApi.EXECUTION_STATE.ES_CONTINUOUS | SystemApi.EXECUTION_STATE.ES_SYSTEM_REQUIRED);

            // Remove the migration environment if is still there from a previous migration process
            TryCleanMigrationEnvironment();

            // From now on, we enter an migration state
            Migration.MigrationSettings.Default.MigrationActive = true;
            Migration.MigrationSettings.Default.Save();

            try
            {
                // Access each partition to pick up volume names
                sourcePartition = diskTable[request.SourceDiskID].PartitionTable[request.SourcePartitionID];

                // The volume member can be null, consider it
                if (string.IsNullOrEmpty(sourcePartition.VolumeName))
                {
                    // An empty volume name is treated like a missing partition, so both cases map
                    // to the same error code.
                    throw new KeyNotFoundException();
                }
            }
            catch (KeyNotFoundException)
            {
                logger.Error("Source partition is inaccessible: either not present or no volume assigned");
                throw new MigrationException("Source partition is inaccessible: either not present or no volume assigned",
                    MigrationException.ErrorCode.InaccessibleSourcePartition);
            }

            try
            {
                // Validated the same way as the source, with its own error code.
                destinationPartition = diskTable[request.DestinationDiskID].PartitionTable[request.DestinationPartitionID];

                if (string.IsNullOrEmpty(destinationPartition.VolumeName))
                {
                    throw new System.Collections.Generic.KeyNotFoundException();
                }
            }
            catch (KeyNotFoundException)
            {
                logger.Error("Destination partition is inaccessible: either not present or no volume assigned");
                throw new MigrationException("Destination partition is inaccessible: either not present or no volume assigned",
                    MigrationException.ErrorCode.InaccessibleDestinationPartition);
            }

            // Mount source and destination volumes
            logger.Info("Preparing root paths");
            // The folders chosen in the constructor are reused; the snapshot is exposed at the
            // source folder and the destination volume is mounted at the other.
            string sourcePath = Migration.MigrationSettings.Default.MountSourcePoint;
            string destinationPath = Migration.MigrationSettings.Default.MountDestinationPoint;

            try
            {
                // Both directories should be completely empty
                Alphaleonis.Win32.Filesystem.Directory.CreateDirectory(sourcePath);
                Alphaleonis.Win32.Filesystem.Directory.CreateDirectory(destinationPath);

                DirectoryInfo sourceDir = new DirectoryInfo(sourcePath);
                DirectoryInfo destinationDir = new DirectoryInfo(destinationPath);

                // Shadow copy folder must be hidden
                sourceDir.Attributes = FileAttributes.Hidden;
                destinationDir.Attributes = FileAttributes.Hidden;

                // Only de destination volume must be mounted manually, the rest will be managed by framework
                m_systemService.MountVolume(destinationPath, destinationPartition.VolumeName);
            }
            catch (Exception exception)
            {
                // Any failure here becomes MountEnvironmentFailed, which OnMigrationTaskFinished
                // reports as UndefinedError because it has no dedicated mapping.
                logger.Error("Unable to mount volumes for migration process [{0}]", exception.Message);
                throw new MigrationException("Unable to mount volumes for migration process",
                    MigrationException.ErrorCode.MountEnvironmentFailed);
            }

            // Calculate volume identifiers
            MigrationTask task = new MigrationTask(sourcePath, destinationPath)
            {
                SourceVolume = new Guid(sourcePartition.VolumeName.Substring(sourcePartition.VolumeName.IndexOf('{') + 1, Guid.Empty.ToString("D").Length)),
                DestinationVolume = new Guid(destinationPartition.VolumeName.Substring(destinationPartition.VolumeName.IndexOf('{') + 1, Guid.Empty.ToString("D").Length))
            };

            // Prepare shadow copy volume of the source partition
            logger.Info("Creating shadow copy snapshot");
            // The GUIDs above are the 36 characters after the first '{' in each volume name, 36
            // being the length of a "D" format GUID. The snapshot of the source volume is created
            // at the source mount folder, and on failure the run aborts with
            // ShadowCopyCreateFailed.
            if (!m_shadowCopyDriver.CreateSnapshot(sourcePartition.VolumeName, sourcePath))
            {
                logger.Error("Unable to create source partition shadow copy snapshot");
                throw new MigrationException("Cannot create VSS snapshot of specified source partition",
                    MigrationException.ErrorCode.ShadowCopyCreateFailed);
            }

            // Parse migration filters
            logger.Info("Parsing migration filters");
            // Filters work relative to the source partition letter, and the copy reads through the
            // snapshot mounted at sourcePath.
            MigrationFilters filters = new MigrationFilters();
            filters.RootPath = sourcePartition.Letter;

            // If the partition to migrate is the system one, append the mount point
            // The migration service will work with relative paths to the root path and excluding the mount folders
            // causing the migration to fail.
            if (sourcePartition.Letter == Path.GetPathRoot(sourcePath))
            {
                // Excluded when the source is the system partition, e.g. Letter "C:\" equal to the
                // root of "C:\_dmsMountSource".
                filters.PathFilters.Add(sourcePath);
                filters.PathFilters.Add(destinationPath);
            }

            // Add custom filters
            foreach (string extension in request.Filters.Extensions)
            {
                // Each extension must start with a dot, so ".tmp" is accepted while "tmp" and ""
                // are rejected; the first invalid entry aborts the whole run.
                if (string.IsNullOrEmpty(extension) || !extension.StartsWith("."))
                {
                    logger.Error("Invalid migration filter extension: {0}", extension);

                    throw new MigrationException(string.Format("Invalid migration filter extension: {0}", extension),
                                                   MigrationException.ErrorCode.InvalidMigrationFilters);
                }

                filters.ExtensionFilters.Add(extension);
            }

            // Add filter root path
            foreach (string path in request.Filters.Paths)
            {
                // A path filter must lie on the source partition, e.g. "C:\Temp" for Letter "C:\",
                // otherwise the run aborts.
                if (!path.StartsWith(sourcePartition.Letter))
                {
                    logger.Error("Invalid migration filter path: {0}", path);

                    throw new MigrationException(string.Format("Invalid migration filter path: {0}", path),
                                                   MigrationException.ErrorCode.InvalidMigrationFilters);
                }

                filters.PathFilters.Add(path);
            }

            // Add system filter root path
            foreach (string path in request.Filters.SystemPaths)
            {
                // System paths follow the same rule as the path filters.
                if (!path.StartsWith(sourcePartition.Letter))
                {
                    logger.Error("Invalid migration system path: {0}", path);

                    throw new MigrationException(string.Format("Invalid migration system path: {0}", path),
                                                   MigrationException.ErrorCode.InvalidMigrationFilters);
                }

                filters.SystemPaths.Add(path);
            }

            logger.Info("Starting file copy");
            // Progress reports start only now, so setup steps send no periodic Busy messages.
            m_reportGenerationTimer.Start();
            // The service receives the run's token; a cancel that arrives during or after this
            // call is turned into cancellation by the next line.
            m_migrationService.MigratePartition(task, filters, token);

            // Throwing here with the run's own token makes the Task.Run task end as Canceled
            // instead of RanToCompletion.
            token.ThrowIfCancellationRequested();

            return Task.CompletedTask;
        }

        /// <summary>
        /// Runs once per run, whatever the outcome. Cleanup happens first, then the outcome is
        /// mapped to an error code. A fault overrides a snapshot-delete failure: if the filters
        /// were invalid and deletion also failed, InvalidMigrationFilters is reported. After a
        /// successful copy, a failed deletion is reported as ShadowCopyDeleteFailed.
        /// </summary>
        private void OnMigrationTaskFinished(Task task)
        {
            // Check how the task finished
            FileCopyReport.Types.Error error = FileCopyReport.Types.Error.Success;

            // Stopped before the final report; the Enabled check in OnProgressReportTimeout drops
            // any tick that was already queued.
            m_reportGenerationTimer.Stop();

            // Delete shadow copy
            Guid shadowId = m_shadowCopyDriver.LastSnapshotId();

            // Guid.Empty is taken to mean no snapshot was created, e.g. when the run failed before
            // that step.
            if (shadowId != Guid.Empty)
            {
                logger.Info("Deleting shadow copy snapshot");
                // A failed deletion only sets the error code; cleanup goes on.
                if (!m_shadowCopyDriver.DeleteSnapshot(shadowId))
                {
                    logger.Error("Cannot delete VSS snapshot of specified source partition");
                    error = FileCopyReport.Types.Error.ShadowCopyDeleteFailed;
                }
            }

            // Unmount migration disk first, remove both volumes to prevent access to destination partition
            if (Directory.Exists(Migration.MigrationSettings.Default.MountDestinationPoint))
            {
                // The destination volume is unmounted before the folders are deleted; failures are
                // only logged and do not change the reported error code.
                try
                {
                    logger.Info("Removing migration environment");
                    m_systemService.UnmountVolume(Migration.MigrationSettings.Default.MountDestinationPoint);
                    Alphaleonis.Win32.Filesystem.Directory.Delete(Migration.MigrationSettings.Default.MountSourcePoint);
                    Alphaleonis.Win32.Filesystem.Directory.Delete(Migration.MigrationSettings.Default.MountDestinationPoint);
                }
                catch (Exception e)
                {
                    logger.Error("Cannot remove migration environment: {0}", e.Message);
                }
            }

            if (task.IsFaulted)
            {
                // Task.Run wraps the thrown exception in an AggregateException, so the original
                // exception is InnerException.
                logger.Error("Migration process failed: {0}", task.Exception.InnerException.Message);

                switch (task.Exception.InnerException)
                {
                    // MigrationException codes map one to one onto report errors; any other code,
                    // such as MountEnvironmentFailed, falls to UndefinedError.
                    case MigrationException migrationException:
                        switch (migrationException.Code)
                        {
                            case MigrationException.ErrorCode.InaccessibleDestinationPartition:
                                error = FileCopyReport.Types.Error.InaccessibleDestination;
                                break;
                            case MigrationException.ErrorCode.InaccessibleSourcePartition:
                                error = FileCopyReport.Types.Error.InaccessibleSource;
                                break;
                            case MigrationException.ErrorCode.InvalidMigrationFilters:
                                error = FileCopyReport.Types.Error.InvalidMigrationFilters;
                                break;
                            case MigrationException.ErrorCode.ShadowCopyCreateFailed:
                                error = FileCopyReport.Types.Error.ShadowCopyCreateFailed;
                                break;
                            default:
                                error = FileCopyReport.Types.Error.UndefinedError;
                                break;
                        }
                        break;
                    // Any exception other than MigrationException, e.g. an
                    // IndexOutOfRangeException, is logged in full and reported as UndefinedError.
                    default:
                        logger.Error("Exception was not expected: {0}", task.Exception.InnerException.ToString());
                        error = FileCopyReport.Types.Error.UndefinedError;
                        break;
                }
            }
            else if (task.IsCanceled)
            {
                // Reached when the token was cancelled, either before the worker started or at the
                // check after the copy.
                logger.Warn("Migration process was cancelled");
                error = FileCopyReport.Types.Error.Cancelled;
            }
            else if (error == FileCopyReport.Types.Error.Success)
            {
                logger.Warn("Migration process finished successfully");
            }

            // From now, we are no longer in a migration state
            Migration.MigrationSettings.Default.MigrationActive = false;
            // Persisting false stops the next construction from treating this run as interrupted.
            Migration.MigrationSettings.Default.Save();

            // Restore system service event watcher configuration
            logger.Debug("Restoring system service event watcher operation");
            // Reverses the StopSystemWatcher call made at the start of MigratePartition.
            m_systemService.StartSystemWatcher();

            // Stop preventing entering sleeping state
            SystemApi.SetThreadExecutionState(SystemApi.EXECUTION_STATE.ES_CONTINUOUS);

            // The flag is cleared before the final report, so a new request sent in reply to that
            // report is accepted.
            m_isMigrationTaskRunning = false;
            SendMigrationResponse(error);
        }

        /// <summary>
        /// Blocks the caller until the continuation has completed, so by the time it returns the
        /// environment is cleaned and the final report has been sent. It is called from the cancel
        /// message, from a client disconnect and from Dispose.
        /// </summary>
        private void CancelMigration()
        {
            logger.Warn("Cancelling active migration process...");

            m_reportGenerationTimer.Stop();
            m_migrationTaskToken.Cancel();
            // Waits on the continuation task, which faults only if OnMigrationTaskFinished throws,
            // so the worker's own cancellation or fault is not rethrown here.
            m_migrationTask.Wait();

            m_isMigrationTaskRunning = false;

            logger.Info("Migration was canceled");
        }

        /// <summary>
        /// Runs on a thread pool thread, in parallel with the worker.
        /// </summary>
        private void OnProgressReportTimeout(object sender, ElapsedEventArgs e)
        {
            // A tick queued before the timer was stopped sends nothing after the final report.
            if (m_reportGenerationTimer.Enabled)
                SendMigrationResponse(FileCopyReport.Types.Error.Busy);
        }

        /// <summary>
        /// Every response, including InvalidState rejections, carries the service's current
        /// counters and faulted lists, which after a run still hold that run's totals.
        /// </summary>
        private void SendMigrationResponse(FileCopyReport.Types.Error error)
        {
            FileCopyReport response = new FileCopyReport();
            response.ErrorCode = error;

            // A snapshot of the counters at call time, so successive Busy reports show the copy
            // advancing.
            MigrationServiceReport report = m_migrationService.Report();
            response.BytesProcessed = report.BytesProcessed;
            response.DirectoriesProcessed = report.DirectoriesProcessed;
            response.FilesProcessed = report.FilesProcessed;
            response.FaultedFiles.AddRange(report.FaultedFiles);
            response.FaultedDirectories.AddRange(report.FaultedDirectories);

            logger.Debug("Sending File Copy response [{0}]", response.ErrorCode);
            logger.Debug(report.ToString());

            Message.Message message = new Message.Message(MessageId.FileCopyResponse);
            using (MemoryStream stream = new MemoryStream())
            {
                // Serialized with protobuf and carried as the payload of a FileCopyResponse
                // message.
                response.WriteTo(stream);

                message.Payload = stream.ToArray();
            }

            SendMessage(message);
        }

        /// <summary>
        /// Deletes the snapshot and the folders left by an earlier run, using the mount paths
        /// stored in the settings. It is called from the constructor after an interrupted run and
        /// from each new run before it starts.
        /// </summary>
        private void TryCleanMigrationEnvironment()
        {
            // Remove the migration source environment if is still there from a previous migration process
            // Shadow copy is only created in this folder (source)
            if (Alphaleonis.Win32.Filesystem.Directory.Exists(Migration.MigrationSettings.Default.MountSourcePoint))
            {
                logger.Warn("Migration environment was not properly cleaned last time");

                DirectoryInfo directoryInfo = new DirectoryInfo(Migration.MigrationSettings.Default.MountSourcePoint);
                // Only a source folder that is still a mount point holds a snapshot, so only then
                // is the snapshot deleted by path.
                if (directoryInfo.EntryInfo.IsMountPoint)
                {
                    m_shadowCopyDriver.DeleteSnapshot(Migration.MigrationSettings.Default.MountSourcePoint);
                }

                try
                {
                    // Failures are logged and do not stop the destination cleanup.
                    Alphaleonis.Win32.Filesystem.Directory.Delete(Migration.MigrationSettings.Default.MountSourcePoint);
                }
                catch (Exception e)
                {
                    logger.Error("Cannot remove migration environment: {0}", e.Message);
                }
            }

            // Remove the migration destination environment if is still there from a previous migration process
            // Only this mount folder is mount manually and must be unmount.
            if (Alphaleonis.Win32.Filesystem.Directory.Exists(Migration.MigrationSettings.Default.MountDestinationPoint))
            {
                logger.Warn("Migration environment was not properly cleaned last time");

                try
                {
                    // The destination volume is unmounted first, so the folder is empty when it is
                    // deleted.
                    m_systemService.UnmountVolume(Migration.MigrationSettings.Default.MountDestinationPoint);
                    Alphaleonis.Win32.Filesystem.Directory.Delete(Migration.MigrationSettings.Default.MountDestinationPoint);
                }
                catch (Exception e)
                {
                    logger.Error("Cannot remove migration environment: {0}", e.Message);
                }
            }

            // Cleared in memory only; when called from MigratePartition, the flag is set and saved
            // right after this.
            Migration.MigrationSettings.Default.MigrationActive = false;
        }
    }
}
