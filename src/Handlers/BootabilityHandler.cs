/*
 * Makes a destination disk bootable in response to a MigrationBootability request, runs the work
 * on a background task, and reports the outcome as protobuf responses. OnMessageReceived answers
 * Busy at once and starts DiskBootabilityTask. That task checks the boot and system partitions and
 * marks the boot partition active on MBR disks. It mounts the boot partition if it has no letter,
 * builds or copies a BCD store, points it at the system partition, and rewrites the mount table in
 * that partition's SYSTEM hive. Progress is saved in BootabilitySettngs, so mounts left by an
 * interrupted run can be undone at construction and before each new run. OnBootabilityTaskFinished
 * undoes the mounts, turns the task's exception code into a response error, clears the settings
 * and the running flag, and sends the final response.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SystemMigrator.SystemBootability;
using SystemMigrator.SystemInfo;
using SystemMigrator.SystemSetup;
using SystemMigrator.Message;
using NLog;
using System.Threading.Tasks;
using System.Linq;
using SystemMigrator.Utils.WinApi;
using Google.Protobuf;

namespace SystemMigrator.Handlers
{
    using static SystemBootability.BcdDriver;

    /// <summary>
    /// Every response leaves through the SendMessage event, so the host must subscribe to it to see
    /// any result.
    /// </summary>
    public class BootabilityHandler : IMessageHandler
    {
        private static Logger logger = LogManager.GetCurrentClassLogger();
        private ISystemDataService m_systemService;
        private IPartitioningService m_partitionService;
        private BcdDriver m_bcdDriver;
        private RegistryMountTableDriver m_registryDriver;
        /// <summary>
        /// Set on the message thread before the task starts and cleared by the continuation on the
        /// worker thread; while it is true, new requests are refused with InvalidState.
        /// </summary>
        private Boolean m_isBootabilityTaskRunning = false;
        /// <summary>
        /// Holds the continuation, not the bare work task. Its completion therefore means cleanup
        /// has run and the final response has been sent.
        /// </summary>
        private Task m_bootabilityTask;

        /// <summary>
        /// Also runs the recovery step, because the settings persist across process restarts and
        /// may still describe an unfinished run.
        /// </summary>
        public BootabilityHandler
        (
            ISystemDataService systemService,
            IPartitioningService partitionService,
            BcdDriver bcdDriver,
            RegistryMountTableDriver registryDriver
        )
        {
            m_systemService = systemService;
            m_partitionService = partitionService;
            m_bcdDriver = bcdDriver;
            m_registryDriver = registryDriver;

            // If a previous process ended mid-run, BootabilityProcessActive is still saved as
            // true; this unmounts what that run left behind before any new request arrives.
            TryCleanBootabilityEnvironment();
        }

        // Private

        private Task DiskBootabilityTask(MigrationBootability request)
        {
            // Every step either succeeds or throws a BootabilityException with its own ErrorCode.
            // Task.Run turns the throw into a faulted task, and the continuation reads the code to
            // pick the response error. Nothing is awaited: all the work happens synchronously
            // inside the Task.Run delegate.
            logger.Debug
            (
                "Starting disk {0} bootability task [Boot partition: {1}, System partition: {2}]",
                request.DriveID,
                request.BootPartitionID,
                request.SystemPartitionID
            );

            // The watcher stays stopped and sleep is blocked until OnBootabilityTaskFinished
            // restores both, on success and failure alike, on this same thread.
            m_systemService.StopSystemWatcher();
            SystemApi.SetThreadExecutionState
            (
                SystemApi.EXECUTION_STATE.ES_CONTINUOUS |
                SystemApi.EXECUTION_STATE.ES_SYSTEM_REQUIRED
            );

            // Stale settings from an earlier run must be acted on before the values below
            // overwrite them, or their mounts could no longer be found.
            TryCleanBootabilityEnvironment();

            // These are saved before anything on disk changes, so a crash after this point leaves
            // enough data for TryCleanBootabilityEnvironment. The mount path is reset here and
            // filled in only once ClearSystemMountTable creates its folder.
            BootabilitySettngs.Default.BootabilityProcessActive = true;
            BootabilitySettngs.Default.BootPartitionId = request.BootPartitionID;
            BootabilitySettngs.Default.SystemPartitionId = request.SystemPartitionID;
            BootabilitySettngs.Default.DestinationDiskId = request.DriveID;
            BootabilitySettngs.Default.SystemPartitionMountPath = String.Empty;
            BootabilitySettngs.Default.Save();

            logger.Info("Veryfing bootability environment is acessible");

            Partition bootPartition = null;
            Partition systemPartition = null;

            var disk = m_systemService.DiskData();

            // Both lookups rely on the indexers throwing KeyNotFoundException. An unknown drive ID
            // also throws here first, so it is reported as an inaccessible boot partition.
            try { bootPartition = disk[request.DriveID].PartitionTable[request.BootPartitionID]; }
            catch (KeyNotFoundException)
            {
                logger.Error("Boot partition is not accessible");
                throw new BootabilityException("Boot partition is not accessible", BootabilityException.ErrorCode.InaccessibleBootPartition);
            }
            try { systemPartition = disk[request.DriveID].PartitionTable[request.SystemPartitionID]; }
            catch (KeyNotFoundException)
            {
                logger.Error("System partition is not accessible");

                throw new BootabilityException("System partition is not accessible", BootabilityException.ErrorCode.InaccessibleSystemPartition);
            }

            // Only MBR disks need the active flag; on any other partition style this step is
            // skipped.
            if (disk[request.DriveID].PartitionFormatStyle == Disk.PartitionStyle.MBR)
            {
                logger.Info("Marking boot partition as active");

                var success = m_partitionService.MarkPartitionActive(request.DriveID, request.BootPartitionID);

                if (!success)
                {
                    logger.Error("Unable to mark boot partition as active");

                    throw new BootabilityException("Unable to mark boot partition as active", BootabilityException.ErrorCode.MarkBootActiveFailed);
                }
            }

            // The BCD steps below address the boot partition by drive letter, so a partition
            // without one must be mounted first.
            if (String.IsNullOrEmpty(bootPartition.Letter))
            {
                logger.Info("Temporarily mounting boot partition in system");

                char assignedLetter;
                var success = MountBootPartition(request.DriveID, request.BootPartitionID, out assignedLetter);

                if (success)
                {
                    // Stored in the same form as existing letters. For example, 'G' becomes "G:\",
                    // from which Letter[0] gives 'G' and Substring(0, 2) gives "G:".
                    bootPartition.Letter = $@"{assignedLetter}:\";
                    // Recording the manual mount lets the continuation, or the recovery after a
                    // crash, unmount exactly this letter later.
                    BootabilitySettngs.Default.BootPartitionMountedManually = true;
                    BootabilitySettngs.Default.BootPartitionMountedLetter = assignedLetter;
                    BootabilitySettngs.Default.Save();
                }
                else
                {
                    logger.Error("Unable to mount boot partition");

                    throw new BootabilityException("Unable to mount boot partition", BootabilityException.ErrorCode.MountBootFailed);
                }
            }

            logger.Info("Generating default BCD store");

            var systemReport = m_systemService.SystemReport();
            var mountSystemVolume = false;

            // mountSystemVolume comes back true only when the fallback copied the running system's
            // store. It tells ClearSystemMountTable to add a GPT mount entry for the system
            // volume.
            var bcdSuccess = GenerateBcdStore(bootPartition, systemReport.BIOS.IsUEFI, request.DriveID, out mountSystemVolume);

            if (!bcdSuccess)
            {
                logger.Error("Failed to generate default BCD store");

                throw new BootabilityException("Failed to generate default BCD store", BootabilityException.ErrorCode.BcdStoreGenerateFailed);
            }

            logger.Info("Updating system partition reference in BCD store");

            // Keeps only the drive prefix, e.g. "G:" from "G:\", and appends the firmware-specific
            // store path from the statically imported BcdDriver.
            var systemStorePath = bootPartition.Letter.Substring(0, 2) + (systemReport.BIOS.IsUEFI ? BcdStorePathEFI : BcdStorePathBIOS);

            bcdSuccess = m_bcdDriver.UpdateBcdSystemPartition(request.DriveID, request.SystemPartitionID, systemStorePath);

            if (!bcdSuccess)
            {
                logger.Error("Failed to update default BCD store system partition reference");

                throw new BootabilityException("Failed to update default BCD store system partition reference", BootabilityException.ErrorCode.BcdStoreUpdateFailed);
            }

            logger.Info("Removing all entries from system partition mount table in registry file");

            // Throws its own codes for mount, hive load, table clear and hive save failures.
            ClearSystemMountTable(systemPartition, mountSystemVolume);

            logger.Warn("Bootability procedure has finished, disk should be now bootable");

            // Reached only when no step threw, so the Task.Run task completes successfully.
            return Task.CompletedTask;
        }

        /// <summary>
        /// Cleans up first and picks the response error second. error starts as Success and can
        /// become UnmountBootFailed or UnmountSystemFailed during cleanup. If the task faulted, the
        /// task's mapped code then replaces it, so a task failure outranks a cleanup failure. For
        /// example, if the task succeeded but CloseHive threw, the client receives
        /// UnmountSystemFailed.
        /// </summary>
        private void OnBootabilityTaskFinished(Task task)
        {
            var error = MigrationBootability.Types.Error.Success;

            try
            {
                // The letter is released only if this run mounted it and the saved ID still refers
                // to the boot partition. A missing disk or partition throws KeyNotFoundException,
                // which is ignored below.
                if
                (
                    BootabilitySettngs.Default.BootPartitionMountedManually == true &&
                    m_systemService.DiskData()[BootabilitySettngs.Default.DestinationDiskId].PartitionTable[BootabilitySettngs.Default.BootPartitionId].IsBootable
                )
                {
                    var diskId = BootabilitySettngs.Default.DestinationDiskId;
                    var partitionId = BootabilitySettngs.Default.BootPartitionId;
                    var letter = BootabilitySettngs.Default.BootPartitionMountedLetter;

                    if (m_partitionService.UnmountPartition(diskId, partitionId, letter))
                    {
                        logger.Info("Bootability process environment cleaned [Boot]");
                    }
                    else
                    {
                        logger.Error("Unable to unmount boot partition");

                        error = MigrationBootability.Types.Error.UnmountBootFailed;
                    }
                }
            }
            catch(KeyNotFoundException) { }
            catch (Exception ex)
            {
                logger.Error(ex, "Exception raised while trying to clean bootability process environment (Boot)");
            }

            try
            {
                // The hive file lies on the mounted system volume, so it is closed before that
                // volume is unmounted.
                m_registryDriver.CloseHive();

                // The path is only non-empty once ClearSystemMountTable has created the mount
                // folder; runs that failed earlier skip this block.
                if (Directory.Exists(BootabilitySettngs.Default.SystemPartitionMountPath))
                {
                    m_systemService.UnmountVolume(BootabilitySettngs.Default.SystemPartitionMountPath);
                    // The non-recursive Directory.Delete only removes an empty folder, so the
                    // volume has to be unmounted first.
                    Directory.Delete(BootabilitySettngs.Default.SystemPartitionMountPath);

                    logger.Info("Bootability process environment cleaned [System]");
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex, "Exception was raised while trying to clean bootability environment (System)");

                error = MigrationBootability.Types.Error.UnmountSystemFailed;
            }

            if (task.IsFaulted)
            {
                // Task.Run wraps the thrown exception in an AggregateException, and InnerException
                // is the original BootabilityException or other error.
                logger.Error("Bootability process failed: {0}", task.Exception.InnerException.Message);

                // Each listed ErrorCode maps to one protocol error. Codes not listed here fall to
                // UndefiniedError.
                if (task.Exception.InnerException is BootabilityException)
                {
                    switch ((task.Exception.InnerException as BootabilityException).Code)
                    {
                        case BootabilityException.ErrorCode.InaccessibleBootPartition:
                            error = MigrationBootability.Types.Error.InaccessibleBoot;
                            break;

                        case BootabilityException.ErrorCode.InaccessibleSystemPartition:
                            error = MigrationBootability.Types.Error.InaccessibleSystem;
                            break;

                        case BootabilityException.ErrorCode.MarkBootActiveFailed:
                            error = MigrationBootability.Types.Error.MarkBootActiveFailed;
                            break;

                        case BootabilityException.ErrorCode.MountBootFailed:
                            error = MigrationBootability.Types.Error.MountBootFailed;
                            break;

                        case BootabilityException.ErrorCode.BcdStoreGenerateFailed:
                            error = MigrationBootability.Types.Error.BcdGenerationFailed;
                            break;

                        case BootabilityException.ErrorCode.BcdStoreUpdateFailed:
                            error = MigrationBootability.Types.Error.BcdStoreUpdateFailed;
                            break;

                        case BootabilityException.ErrorCode.MountSystemFailed:
                            error = MigrationBootability.Types.Error.MountSystemFailed;
                            break;

                        case BootabilityException.ErrorCode.RegistryHiveLoadFailed:
                            error = MigrationBootability.Types.Error.RegistryLoadFailed;
                            break;

                        case BootabilityException.ErrorCode.MountTableClearFailed:
                            error = MigrationBootability.Types.Error.MountTableCleanFailed;
                            break;

                        case BootabilityException.ErrorCode.RegistryHiveSaveFailed:
                            error = MigrationBootability.Types.Error.RegistrySaveFailed;
                            break;

                        default:
                            error = MigrationBootability.Types.Error.UndefiniedError;
                            break;

                    }
                }
                else
                {
                    logger.Error("Exception was not expected: {0}", task.Exception.InnerException.ToString());

                    error = MigrationBootability.Types.Error.UndefiniedError;
                }
            }
            else
            {
                // Cleanup can already have set an error on a successful task, so success is logged
                // only if error is still Success.
                if (error == MigrationBootability.Types.Error.Success)
                {
                    logger.Warn("Bootability procedure has completed successfully");
                }
            }

            logger.Debug("Restoring system service event watcher operation");

            m_systemService.StartSystemWatcher();
            // Passing ES_CONTINUOUS alone clears the ES_SYSTEM_REQUIRED state that was set on this
            // thread when the task started.
            SystemApi.SetThreadExecutionState(SystemApi.EXECUTION_STATE.ES_CONTINUOUS);

            // The response carries the IDs read from the settings here. Settings and flag are
            // cleared before it is sent, so a client reacting to the result can start a new run at
            // once, and that run's settings are not wiped by this one.
            var responseDiskId = BootabilitySettngs.Default.DestinationDiskId;
            var responseBootPartitionId = BootabilitySettngs.Default.BootPartitionId;
            var responseSystemPartitionId = BootabilitySettngs.Default.SystemPartitionId;
            ClearBootabilitySettings();
            m_isBootabilityTaskRunning = false;

            SendBootabilityResponse(error, responseDiskId, responseBootPartitionId, responseSystemPartitionId);
        }

        /// <summary>
        /// Tries at most three free letters, in alphabetical order from D to Z, skipping every
        /// letter DriveInfo reports as in use. For example, with C, D and E in use it tries F, G
        /// and H and stops at the first that mounts. With no free letter, the loop does not run,
        /// mountLetter stays ' ', and the method returns false.
        /// </summary>
        private Boolean MountBootPartition(uint diskId, uint bootPartitionId, out char mountLetter)
        {
            var availableLetters = "DEFGHIJKLMNOPQRSTUVWXYZ".ToList();
            // Drive names look like "C:\", so the first character is the letter.
            var usedLetters = DriveInfo.GetDrives().Select(d => d.Name[0]).ToList();
            mountLetter = ' ';

            usedLetters.Sort();
            // Except keeps the order of availableLetters, so the candidates are tried
            // alphabetically.
            var testLetters = availableLetters.Except(usedLetters).ToList();

            var success = false;
            var size = testLetters.Count < 3 ? testLetters.Count : 3;

            for (var i = 0; i < size; i++)
            {
                success = m_partitionService.MountPartition(diskId, bootPartitionId, testLetters[i]);

                if (success)
                {
                    logger.Info("Boot partition mounted in drive: {0}", testLetters[i]);
                    mountLetter = testLetters[i];
                    break;
                }
            }

            return success;
        }

        /// <summary>
        /// Makes up to three attempts: a store for the detected firmware type, then one with
        /// DEFAULT type, then an export of the running system's store with its boot partition
        /// reference rewritten. mountSystemVolume is set only on the third path, once both calls
        /// have returned without throwing.
        /// </summary>
        private Boolean GenerateBcdStore(Partition bootPartition, Boolean isUEFI, uint systemDriveId, out Boolean mountSystemVolume)
        {
            var type = isUEFI ? BcdFirmwareType.UEFI : BcdFirmwareType.BIOS;
            mountSystemVolume = false;

            var success = m_bcdDriver.GenerateDefaultBcdStore(bootPartition.Letter[0], type);

            if (!success)
            {
                logger.Warn("Cannot generate BCD store, will try once again without firmware type specification");

                success = m_bcdDriver.GenerateDefaultBcdStore(bootPartition.Letter[0], BcdFirmwareType.DEFAULT);

                if (!success)
                {
                    logger.Warn("Cannot generate BCD store, will attempt to copy system store");

                    // Here the full letter, e.g. "G:\", is used as the prefix.
                    var destinationStorePath = bootPartition.Letter + (isUEFI ? BcdStorePathEFI : BcdStorePathBIOS);

                    try
                    {
                        success = true;
                        // success starts true and each &= keeps it false once a call returns
                        // false. Because &= always evaluates its right side,
                        // UpdateBcdBootPartition still runs after a failed export.
                        success &= m_bcdDriver.ExportSystemBcdStore(destinationStorePath);
                        logger.Debug("Exported, updating boot partition reference");
                        success &= m_bcdDriver.UpdateBcdBootPartition(systemDriveId, bootPartition.Id, destinationStorePath);
                        logger.Debug("System store has been successfully copied and updated");

                        mountSystemVolume = true;
                    }
                    catch (Exception ex)
                    {
                        logger.Error(ex, "Exception has been raised while attempting to copy system store");

                        success = false;
                    }
                }
            }

            return success;
        }

        /// <summary>
        /// Mounts the system partition on a new hidden folder, loads that volume's SYSTEM hive,
        /// clears its mount table, adds a GPT mount entry if needed, and saves the hive. The hive
        /// stays loaded and the volume stays mounted afterwards; the continuation closes and
        /// unmounts them.
        /// </summary>
        private void ClearSystemMountTable(Partition systemPartition, Boolean mountSystemVolume)
        {
            string hivePath;
            uint entriesFound;
            uint entriesRemoved;

            try
            {
                // The folder sits at the root of the drive holding the system folder, e.g.
                // C:\_dmsMountSource. Underscores are appended until the name is unused, giving
                // _dmsMountSource_, then _dmsMountSource__, and so on.
                var mountSource = Path.Combine(Path.GetPathRoot(Environment.GetFolderPath(Environment.SpecialFolder.System)), "_dmsMountSource");

                for (; Directory.Exists(mountSource); mountSource += "_");

                Directory.CreateDirectory(mountSource);
                // Saved before the mount so that cleanup can find the folder even if the mount
                // then fails.
                BootabilitySettngs.Default.SystemPartitionMountPath = mountSource;
                BootabilitySettngs.Default.Save();

                var info = new DirectoryInfo(mountSource);
                info.Attributes = FileAttributes.Hidden;

                // Any failure in this block, including folder creation, is reported as
                // MountSystemFailed.
                m_systemService.MountVolume(mountSource, systemPartition.VolumeName);
            }
            catch (Exception ex)
            {
                logger.Error(ex, "Unable to mount system partition");

                throw new BootabilityException("Unable to mount system partition", BootabilityException.ErrorCode.MountSystemFailed);
            }

            // This is the SYSTEM hive of the Windows installation on the system partition, reached
            // through the new mount folder.
            hivePath = Path.Combine(BootabilitySettngs.Default.SystemPartitionMountPath, "Windows\\system32\\config\\SYSTEM");

            if (!m_registryDriver.LoadHive(hivePath))
            {
                logger.Error("Unable to load SYSTEM registry hive from {0}", hivePath);

                throw new BootabilityException("Unable to load SYSTEM registry hive from " + hivePath, BootabilityException.ErrorCode.RegistryHiveLoadFailed);
            }

            if (!m_registryDriver.ClearSystemMountTable(out entriesFound, out entriesRemoved))
            {
                logger.Error("Unable to clear system mount table");

                throw new BootabilityException("Unable to clear system mount table", BootabilityException.ErrorCode.MountTableClearFailed);
            }

            // Only after the store-copy fallback. The GUID is cut from the volume name starting
            // just after '{', with the length of the "D" format, 36 characters; for example, a
            // name like \\?\Volume{...}\ yields the 36 characters between the braces.
            if (mountSystemVolume)
            {
                var volumeGuid = systemPartition.VolumeName;
                var volumeGuidStart = systemPartition.VolumeName.IndexOf('{') + 1;
                var emptyGuidLength = Guid.Empty.ToString("D").Length;
                var systemGuid = new Guid(volumeGuid.Substring(volumeGuidStart, emptyGuidLength));

                if (!m_registryDriver.MountSystemDriveGPT(systemGuid))
                {
                    logger.Error("Unable to modify mount table");

                    // Reuses the mount-table error code, so the client cannot tell this failure
                    // apart from a failed clear.
                    throw new BootabilityException("Unable to modify mount table", BootabilityException.ErrorCode.MountTableClearFailed);
                }
            }

            // The cleared and added entries take effect on the target system only once the hive is
            // saved.
            if (!m_registryDriver.SaveHive())
            {
                logger.Error("Unable to save registry hive");

                throw new BootabilityException("Unable to save registry hive", BootabilityException.ErrorCode.RegistryHiveSaveFailed);
            }
        }

        /// <summary>
        /// Recovery runs only when the saved flag says a run did not finish. It repeats the
        /// continuation's two cleanup steps using the saved values, but errors are only logged. The
        /// settings are cleared at the end whether or not each step worked.
        /// </summary>
        private void TryCleanBootabilityEnvironment()
        {
            if (BootabilitySettngs.Default.BootabilityProcessActive)
            {
                logger.Warn("Bootability environment was not properly cleaned last time");

                if (BootabilitySettngs.Default.BootPartitionMountedManually)
                {
                    try
                    {
                        // If the partition at the saved ID is no longer bootable, it is left alone
                        // so that an unrelated partition is not unmounted.
                        if (m_systemService.DiskData()[BootabilitySettngs.Default.DestinationDiskId].PartitionTable[BootabilitySettngs.Default.BootPartitionId].IsBootable)
                        {
                            if (m_partitionService.UnmountPartition(BootabilitySettngs.Default.DestinationDiskId, BootabilitySettngs.Default.BootPartitionId, BootabilitySettngs.Default.BootPartitionMountedLetter))
                            {
                                logger.Info("Bootability environment cleaned [Boot]");
                            }
                            else
                            {
                                logger.Error("Unable to unmount boot partition");
                            }
                        }
                        else
                        {
                            logger.Warn("Partition order has changed since last bootability process was executed");
                        }
                    }
                    catch (KeyNotFoundException)
                    {
                        logger.Warn("Partition order has changed since last bootability process was executed");
                    }
                    catch (Exception ex)
                    {
                        logger.Error(ex, "Exception was raised while trying to clean bootability environment (Boot)");
                    }
                }

                try
                {
                    m_registryDriver.CloseHive();

                    if (!String.IsNullOrEmpty(BootabilitySettngs.Default.SystemPartitionMountPath) && Directory.Exists(BootabilitySettngs.Default.SystemPartitionMountPath))
                    {
                        m_systemService.UnmountVolume(BootabilitySettngs.Default.SystemPartitionMountPath);
                        Directory.Delete(BootabilitySettngs.Default.SystemPartitionMountPath);

                        logger.Info("Bootability environment cleaned [System]");
                    }
                }
                catch (Exception ex)
                {
                    logger.Error(ex, "Exception was raised while trying to clean bootability environment (System)");
                }

                ClearBootabilitySettings();
            }
        }
        
        /// <summary>
        /// BootPartitionMountedLetter is left as is; it is only read while
        /// BootPartitionMountedManually is true, and that flag is reset here.
        /// </summary>
        private void ClearBootabilitySettings()
        {
            BootabilitySettngs.Default.BootabilityProcessActive = false;
            BootabilitySettngs.Default.BootPartitionMountedManually = false;
            BootabilitySettngs.Default.BootPartitionId = 0;
            BootabilitySettngs.Default.SystemPartitionId = 0;
            BootabilitySettngs.Default.SystemPartitionMountPath = String.Empty;
            BootabilitySettngs.Default.DestinationDiskId = 0;
            BootabilitySettngs.Default.Save();
        }

        /// <summary>
        /// Used for the immediate Busy or InvalidState reply as well as the final result; all of
        /// them carry the same message ID.
        /// </summary>
        private void SendBootabilityResponse(MigrationBootability.Types.Error error, uint diskId, uint bootPartitionId, uint systemPartitionId)
        {
            var response = new MigrationBootability();

            response.ErrorCode = error;
            response.BootPartitionID = bootPartitionId;
            response.DriveID = diskId;
            response.SystemPartitionID = systemPartitionId;

            var message = new Message.Message(MessageId.MigrationBootability);

            using (var stream = new MemoryStream())
            {
                response.WriteTo(stream);
                message.Payload = stream.ToArray();
            }

            SendMessage(message);
        }

        // IMessageHandler

        public List<MessageId> HandledMessages()
        {
            return new List<MessageId>() { MessageId.MigrationBootability };
        }

        public string Name()
        {
            return GetType().Name;
        }

        /// <summary>
        /// Connection changes do not touch a running task; its final response is still raised
        /// through SendMessage.
        /// </summary>
        public void OnClientConnected() { }

        public void OnClientDisconnected() { }

        /// <summary>
        /// Runs on the caller's thread and returns as soon as the task is scheduled. Only protobuf
        /// parse errors are caught here; any other exception reaches the caller.
        /// </summary>
        public void OnMessageReceived(Message.Message message)
        {
            try
            {
                if (message.Id == MessageId.MigrationBootability)
                {
                    var request = MigrationBootability.Parser.ParseFrom(message.Payload);

                    logger.Info
                    (
                        "Disk {0} bootability request [Boot partition: {1}, System partition: {2}]",
                        request.DriveID,
                        request.BootPartitionID,
                        request.SystemPartitionID
                    );

                    // A request that arrives during a run gets InvalidState with its own IDs, and
                    // the running task carries on unaffected.
                    if (m_isBootabilityTaskRunning)
                    {
                        logger.Error("Bootability task already in progress");
                        SendBootabilityResponse(MigrationBootability.Types.Error.InvalidState, request.DriveID, request.BootPartitionID, request.SystemPartitionID);
                    }
                    else
                    {
                        // Busy acts as an acknowledgement; the client later receives a second
                        // response with the real result.
                        SendBootabilityResponse(MigrationBootability.Types.Error.Busy, request.DriveID, request.BootPartitionID, request.SystemPartitionID);

                        // The continuation runs whether the task succeeds or throws, so cleanup,
                        // watcher restart and the final response always happen, on the worker's
                        // thread, which set the execution state it resets. The running flag is
                        // set before scheduling, as a very fast task could finish first.
                        m_isBootabilityTaskRunning = true;
                        m_bootabilityTask = Task.Run(() => { return DiskBootabilityTask(request); })
                            .ContinueWith(task => { OnBootabilityTaskFinished(task); }, TaskContinuationOptions.ExecuteSynchronously);
                    }
                }
                else
                {
                    logger.Error("Unhandled message type: {0}", message.Id);
                }
            }
            catch (Google.Protobuf.InvalidProtocolBufferException ex)
            {
                // BitConverter.ToString logs the raw payload as dash-separated hex pairs, e.g.
                // "0A-1F".
                logger.Error("Error while trying to parse a message [{0}], payload: {1}", ex.Message, BitConverter.ToString(message.Payload));
            }
        }

        // Event

        public event SendMessageEventHandler SendMessage;
    }
}
