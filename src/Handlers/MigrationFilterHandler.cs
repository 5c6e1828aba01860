/*
 * Builds, for one disk partition, the list of paths a migration treats as system paths and the
 * list it ignores, and returns them inside the request message it received. OnMessageReceived
 * parses a MigrationFilterSystemPaths request and echoes it back with Busy or InvalidState. For
 * accepted requests, EnumerateFilterSystemPaths runs on a background task, fills SystemPaths and
 * SystemIgnoredPaths and sends the request again with Success or Failed. The partition's drive
 * letter comes from the injected ISystemDataService, user profiles come from the WMI
 * Win32_UserProfile class, and directory entries come from AlphaFS enumeration. m_isTaskRunning is
 * set on acceptance and cleared by the task's continuation.
 */
using Google.Protobuf;
using NLog;
using Alphaleonis.Win32.Filesystem;

using SystemMigrator.Message;
using SystemMigrator.SystemInfo;

using System;
using System.IO;
using System.Linq;
using System.Management;
using System.Threading.Tasks;
using System.Collections.Generic;

using Directory = Alphaleonis.Win32.Filesystem.Directory;

namespace SystemMigrator.Handlers
{
    using Message = SystemMigrator.Message.Message;

    public class MigrationFilterHandler : IMessageHandler
    {
        private static Logger logger = LogManager.GetCurrentClassLogger();
        private ISystemDataService m_systemService;
        private bool m_isTaskRunning;

        /// <summary>
        /// Root-level names added to SystemPaths when CheckIfPathValid finds them, or
        /// unconditionally when the drive letter is empty.
        /// </summary>
        private static readonly string[] KnownSystemPaths =
        {
            @"Windows",
            "Program Files",
            "Program Files (x86)",
            "ProgramData",
            "Recovery",
            "pagefile.sys",
            "swapfile.sys",
            "bootmgr",
            "bootnxt",
            "config.sys",
            "autoexec.bat"
        };
        /// <summary>
        /// Root-level names added to SystemIgnoredPaths with no existence check.
        /// </summary>
        private static readonly string[] KnownSystemIgnoredPaths =
        {
            @"$RECYCLE.BIN",
            "Boot",
            "EFI",
            "System Volume Information",
            "hiberfil.sys",
        };

        public MigrationFilterHandler(ISystemDataService systemService)
        {
            m_systemService = systemService;
        }

        public event SendMessageEventHandler SendMessage;

        public List<MessageId> HandledMessages()
        {
            return new List<MessageId> { MessageId.MigrationFilterSystemPaths };
        }

        public string Name()
        {
            return GetType().Name;
        }

        public void OnClientConnected()
        {
        }

        public void OnClientDisconnected()
        {
        }

        public void OnMessageReceived(Message message)
        {
            try
            {
                if (message.Id == MessageId.MigrationFilterSystemPaths)
                {
                    // Parsing comes before the state check, so a bad payload is only logged and
                    // gets no reply.
                    MigrationFilterSystemPaths request = MigrationFilterSystemPaths.Parser.ParseFrom(message.Payload);

                    if (m_isTaskRunning == false)
                    {
                        logger.Info("Processing request: {0}", message.Id);

                        // The request object doubles as the response: Busy is set on it now, and
                        // the worker later adds paths and the final status to the same object.
                        request.ErrorCode = MigrationFilterSystemPaths.Types.Error.Busy;
                        m_isTaskRunning = true;
                        // Busy goes out before the worker starts, which changes the request and may end at once.
                        SendResponse(message, request);
                        // The continuation clears the flag however the task ends, so a later
                        // request can be accepted.
                        Task.Run(() => EnumerateFilterSystemPaths(request)).ContinueWith(task => m_isTaskRunning = false);
                    }
                    else
                    {
                        logger.Error("Request {0} cannot be completed as driver is already in processing mode", message.Id.ToString());
                        // A rejected request is echoed back with its own fields unchanged except
                        // for InvalidState, through the incoming message object.
                        request.ErrorCode = MigrationFilterSystemPaths.Types.Error.InvalidState;
                        SendResponse(message, request);
                    }
                }
                else
                {
                    logger.Error("Unhandled message type: {0}", message.Id);
                }
            }
            catch (Google.Protobuf.InvalidProtocolBufferException e)
            {
                logger.Error("Error while trying to parse a message [{0}], payload: {1}", e.Message, BitConverter.ToString(message.Payload));
            }
        }

        private void EnumerateFilterSystemPaths(MigrationFilterSystemPaths request)
        {
            logger.Info("Requested to get system filter paths for disk {0}, partition {1}", request.DriveID, request.PartitionID);
            try
            {
                // An out-of-range DriveID or PartitionID throws and ends in Failed. The letter is
                // concatenated directly with names, so it is expected to carry its trailing
                // backslash: "D:\" gives "D:\Users\".
                string diskPartitionLetter = m_systemService.DiskData()[request.DriveID].PartitionTable[request.PartitionID].Letter;
                string userProfileRootPath = diskPartitionLetter + @"Users\";

                // With a Users folder present, every top-level entry under Users except real
                // profile folders is treated as system, and inside each profile every top-level
                // entry except six library folders is.
                if (string.IsNullOrEmpty(diskPartitionLetter) == false && Directory.Exists(userProfileRootPath))
                {
                    //Add specific user profile dirs
                    List<string> userProfilePaths = new List<string>();
                    // The query lists profiles on all disks; only those whose LocalPath starts
                    // with this partition's Users prefix, compared case-sensitively, are kept.
                    using (var searcher = new ManagementObjectSearcher("SELECT * FROM Win32_UserProfile"))
                    {
                        foreach (ManagementObject userProfile in searcher.Get())
                        {
                            string profilePath = (string)userProfile["LocalPath"];
                            if (profilePath.StartsWith(userProfileRootPath))
                            {
                                userProfilePaths.Add(profilePath);
                                logger.Debug("User profile dir found: {0}", profilePath);
                            }
                        }
                    }
                    DirectoryEnumerationOptions options = DirectoryEnumerationOptions.Files | DirectoryEnumerationOptions.Folders | DirectoryEnumerationOptions.ContinueOnException;
                    // Without a recursive option this yields only top-level full paths. Except
                    // removes profile folders by exact string match and also drops duplicates.
                    // ContinueOnException lets enumeration go on past entries it cannot read.
                    string[] userPaths = Directory.EnumerateFileSystemEntryInfos<string>(userProfileRootPath, "*", options)
                                                .ToArray()
                                                .Except(userProfilePaths)
                                                .ToArray();
                    request.SystemPaths.AddRange(userPaths);

                    foreach(string userDir in userProfilePaths)
                    {
                        // Only these six folders are left out; every other top-level entry of the
                        // profile is added to SystemPaths.
                        string[] userPathsFilter = new string[]
                        {
                            userDir + @"\Desktop",
                            userDir+ @"\Documents",
                            userDir + @"\Downloads",
                            userDir + @"\Pictures",
                            userDir + @"\Music",
                            userDir + @"\Videos"
                        };
                        string[] userDirPaths = Directory.EnumerateFileSystemEntryInfos<string>(userDir, "*", options)
                                                .ToArray()
                                                .Except(userPathsFilter)
                                                .ToArray();
                        request.SystemPaths.AddRange(userDirPaths);
                    }
                }
                else
                {
                    // Without a letter or a Users folder, the bare Users path is added as a single
                    // entry; with an empty letter this is just "Users".
                    string validUserProfilePath = diskPartitionLetter + "Users";
                    if (string.IsNullOrEmpty(diskPartitionLetter) || CheckIfPathValid(validUserProfilePath))
                    {
                        request.SystemPaths.Add(validUserProfilePath);
                    }
                }

                foreach (string filterPath in KnownSystemIgnoredPaths)
                {
                    string path = diskPartitionLetter + filterPath;
                    request.SystemIgnoredPaths.Add(path);
                }
                // With an empty letter the bare names are added unchecked, so the client receives
                // relative names rather than nothing.
                foreach (string filterPath in KnownSystemPaths)
                {
                    string path = diskPartitionLetter + filterPath;
                    if (string.IsNullOrEmpty(diskPartitionLetter) || CheckIfPathValid(path))
                    {
                        request.SystemPaths.Add(path);
                    }
                }

                if (string.IsNullOrEmpty(diskPartitionLetter) == false)
                {
                    // SkipReparsePoints keeps junctions and links at the root out of the scan.
                    // Only root entries carrying the System attribute are added, and only if
                    // neither list already holds them, compared ignoring case.
                    DirectoryEnumerationOptions options = DirectoryEnumerationOptions.Files | DirectoryEnumerationOptions.Folders | DirectoryEnumerationOptions.SkipReparsePoints | DirectoryEnumerationOptions.ContinueOnException;
                    FileSystemEntryInfo[] firstLayerPaths = Directory.EnumerateFileSystemEntryInfos<FileSystemEntryInfo>(diskPartitionLetter, "*", options)
                                                                        .ToArray();
                    foreach (FileSystemEntryInfo fileSystemEntryInfo in firstLayerPaths)
                    {
                        if (fileSystemEntryInfo.IsSystem)
                        {
                            string fullPath = fileSystemEntryInfo.FullPath;
                            if (request.SystemIgnoredPaths.Contains(fullPath, StringComparer.OrdinalIgnoreCase) == false
                                && request.SystemPaths.Contains(fullPath, StringComparer.OrdinalIgnoreCase) == false)
                            {
                                request.SystemPaths.Add(fullPath);
                            }
                        }
                    }
                }

                // Sorted with the default string comparer and copied back into the repeated field
                // in place; SystemIgnoredPaths stays in insertion order.
                List<string> sorted = request.SystemPaths.OrderBy(x=>x).ToList();
                request.SystemPaths.Clear();
                request.SystemPaths.AddRange(sorted);

                logger.Debug("System ignored paths:");
                foreach (string path in request.SystemIgnoredPaths)
                {
                    logger.Debug("\t{0}", path);
                }
                logger.Debug("System paths:");
                foreach (string path in request.SystemPaths)
                {
                    logger.Debug("\t{0}", path);
                }
                // Reached only if nothing above threw; any exception leaves whatever paths were
                // already added and reports Failed.
                request.ErrorCode = MigrationFilterSystemPaths.Types.Error.Success;
            }
            catch(Exception e)
            {
                logger.Error(e, "Unexpected exception during migration filter system paths processing");
                request.ErrorCode = MigrationFilterSystemPaths.Types.Error.Failed;
            }

            // A new message with the same id carries the final reply, since the original one
            // already went out with Busy.
            Message responseMessage = new Message(MessageId.MigrationFilterSystemPaths);
            SendResponse(responseMessage, request);
        }

        /// <summary>
        /// Treats a path as present when reading its attributes succeeds or throws an IOException
        /// other than FileNotFoundException, which includes DirectoryNotFoundException;
        /// FileNotFoundException and any non-IO exception give false.
        /// </summary>
        private bool CheckIfPathValid(string fullPath)
        {
            bool isValid = false;
            try
            {
                Alphaleonis.Win32.Filesystem.File.GetAttributes(fullPath);
                isValid = true;
            }
            catch (FileNotFoundException)
            {
                isValid = false;
            }
            catch (IOException)
            {
                isValid = true;
            }
            catch (Exception)
            {
            }
            return isValid;
        }

        /// <summary>
        /// Overwrites the payload of the given message with the serialized response and raises
        /// SendMessage, which must have a subscriber.
        /// </summary>
        private void SendResponse(Message message, Google.Protobuf.IMessage response)
        {
            using (var stream = new MemoryStream())
            {
                response.WriteTo(stream);
                message.Payload = stream.ToArray();
            }
            SendMessage(message);
        }
    }
}
