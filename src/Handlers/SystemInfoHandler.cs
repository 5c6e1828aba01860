/*
 * Answers client requests for disk and system information by reading from an ISystemDataService,
 * converting the results into protobuf messages and sending them through SendMessage.
 * OnMessageReceived picks the reply by message id. SystemInfoRequest yields a SystemInfo message
 * listing each disk with its partitions. SystemReport yields a SystemReport message with board,
 * BIOS, memory, OS and processor data. The service's watcher is started on connect and stopped on
 * disconnect, and each configuration change it reports pushes a fresh SystemInfo message without a
 * request.
 */
using Google.Protobuf;
using NLog;
using SystemMigrator.Message;
using SystemMigrator.SystemInfo;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace SystemMigrator.Handlers
{
    public class SystemInfoHandler : IMessageHandler
    {
        private static Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Must not be null: the constructor subscribes to its change event, and the connection
        /// callbacks start and stop its watcher.
        /// </summary>
        private ISystemDataService m_systemService;

        /// <summary>
        /// Invoked directly without a null check, so it needs a subscriber, such as the one
        /// MessageDispatcher.AddHandler adds, before any message is generated. The returned byte
        /// count is ignored here.
        /// </summary>
        public event SendMessageEventHandler SendMessage;


        /// <summary>
        /// MessageDispatcher registers this handler for exactly these two ids, so these are the ids
        /// it routes to OnMessageReceived.
        /// </summary>
        public List<MessageId> HandledMessages()
        {
            List<MessageId> messageTypes = new List<MessageId>
            {
                MessageId.SystemInfoRequest,
                MessageId.SystemReport
            };

            return messageTypes;
        }

        public string Name()
        {
            return GetType().Name;
        }

        /// <summary>
        /// When registered with MessageDispatcher, this runs on the handler's Dispatcher, posted on
        /// each client connection.
        /// </summary>
        public void OnClientConnected()
        {
            m_systemService.StartSystemWatcher();
        }

        public void OnClientDisconnected()
        {
            m_systemService.StopSystemWatcher();
        }

        /// <summary>
        /// The reply to a SystemReport request uses the SystemReport id as well. The default branch
        /// only logs.
        /// </summary>
        public void OnMessageReceived(Message.Message message)
        {
            switch (message.Id)
            {
                case MessageId.SystemInfoRequest:
                    logger.Info("SystemInfo request received");
                    GenerateSystemInfoMessage();
                    break;
                case MessageId.SystemReport:
                    logger.Info("SystemSummary request received");
                    GenerateSystemSummaryMessage();
                    break;
                default:
                    logger.Error("Unhandled message type: {0}", message.Id);
                    break;
            }
        }

        public SystemInfoHandler(ISystemDataService systemService)
        {
            m_systemService = systemService;
            m_systemService.SystemConfigChangedEvent += OnSystemDataChanged;
        }

        /// <summary>
        /// Builds one DriveInfo per disk from DiskData and sends the serialized protobuf as the
        /// payload of a SystemInfo message. A ManagementException raised while gathering the data
        /// means that only the AccessDenied Error message is sent.
        /// </summary>
        private void GenerateSystemInfoMessage()
        {
            try
            {
                Dictionary<uint, Disk> disks = m_systemService.DiskData();

                Message.SystemInfo systemInfo = new Message.SystemInfo();

                foreach (Disk disk in disks.Values)
                {
                    Message.SystemInfo.Types.DriveInfo driveInfo = SystemDiskToMessageDisk(disk);
                    systemInfo.Drives.Add(driveInfo);
                }

                Message.Message infoMessage = new Message.Message(MessageId.SystemInfo);
                // WriteTo serializes the protobuf into the stream, and ToArray returns the bytes
                // as an array that stays valid after the stream is disposed.
                using (MemoryStream stream = new MemoryStream())
                {
                    systemInfo.WriteTo(stream);
                    infoMessage.Payload = stream.ToArray();
                }

                SendMessage(infoMessage);
                logger.Info("SystemInfo request has been processed");
            }
            catch (System.Management.ManagementException ex)
            {
                logger.Error("Access denied");
                SendAccessDeniedErrorMessage(ex.Message);
            }
        }


        /// <summary>
        /// Copies the service's report field by field into a protobuf SystemSummary, creating every
        /// nested section here so that each one is set.
        /// </summary>
        private void GenerateSystemSummaryMessage()
        {
            try
            {
                SystemReport systemReport = m_systemService.SystemReport();
                SystemSummary systemSummary = new SystemSummary();

                systemSummary.BaseBoardInfo = new SystemSummary.Types.BaseBoard();
                // Protobuf string setters reject null, so each string that may be null falls back
                // to an empty string. Numeric and bool fields are copied as they are.
                systemSummary.BaseBoardInfo.Manufacturer = systemReport.BaseBoard.Manufacturer ?? string.Empty;
                systemSummary.BaseBoardInfo.Product = systemReport.BaseBoard.Product ?? string.Empty;
                systemSummary.BaseBoardInfo.Version = systemReport.BaseBoard.Version ?? string.Empty;
                systemSummary.BaseBoardInfo.SerialNumber = systemReport.BaseBoard.SerialNumber ?? string.Empty;
                systemSummary.BaseBoardInfo.AhciEnabled = systemReport.BaseBoard.AhciEnabled;
                systemSummary.BaseBoardInfo.TrimEnabled = systemReport.BaseBoard.TrimEnabled;

                systemSummary.BiosInfo = new SystemSummary.Types.BIOS();
                systemSummary.BiosInfo.IsUEFI = systemReport.BIOS.IsUEFI;
                systemSummary.BiosInfo.SerialNumber = systemReport.BIOS.SerialNumber ?? string.Empty;
                systemSummary.BiosInfo.Version = systemReport.BIOS.Version ?? string.Empty;

                systemSummary.MemoryInfo = new SystemSummary.Types.Memory();
                systemSummary.MemoryInfo.TotalMemorySize = systemReport.Memory.TotalMemorySize;
                systemSummary.MemoryInfo.MemoryAvailable = systemReport.Memory.MemoryAvailable;
                systemSummary.MemoryInfo.MemoryUsedByService = systemReport.Memory.MemoryUsedByService;

                systemSummary.OperatingSystemInfo = new SystemSummary.Types.OperatingSystem();
                systemSummary.OperatingSystemInfo.Name = systemReport.OperatingSystem.Name ?? string.Empty;
                systemSummary.OperatingSystemInfo.Architecture = systemReport.OperatingSystem.Architecture ?? string.Empty;
                systemSummary.OperatingSystemInfo.Version = systemReport.OperatingSystem.Version ?? string.Empty;
                systemSummary.OperatingSystemInfo.SerialNumber = systemReport.OperatingSystem.SerialNumber ?? string.Empty;
                systemSummary.OperatingSystemInfo.WindowsDirectory = systemReport.OperatingSystem.WindowsDirectory ?? string.Empty;
                systemSummary.OperatingSystemInfo.User = systemReport.OperatingSystem.User ?? string.Empty;
                systemSummary.OperatingSystemInfo.IsUserAdmin = systemReport.OperatingSystem.IsUserAdmin;

                systemSummary.ProcessorInfo = new SystemSummary.Types.Processor();
                systemSummary.ProcessorInfo.Name = systemReport.Processor.Name ?? string.Empty;
                systemSummary.ProcessorInfo.Architecture = systemReport.Processor.Architecture;
                systemSummary.ProcessorInfo.CoreNumber = systemReport.Processor.CoreNumber;

                systemSummary.ComputerManufacturer = systemReport.ComputerManufacturer ?? string.Empty;
                systemSummary.ComputerModel = systemReport.ComputerModel ?? string.Empty;

                Message.Message summaryMessage = new Message.Message(MessageId.SystemReport);
                using (MemoryStream stream = new MemoryStream())
                {
                    systemSummary.WriteTo(stream);
                    summaryMessage.Payload = stream.ToArray();
                }

                SendMessage(summaryMessage);
                logger.Info("SystemSummary request has been processed");
            }
            catch (System.Management.ManagementException ex)
            {
                logger.Error("Access denied");
                SendAccessDeniedErrorMessage(ex.Message);
            }
        }

        /// <summary>
        /// Maps a service Disk to its protobuf DriveInfo, including every partition in its
        /// PartitionTable. WarrantyInfo is set to the fixed text N/A.
        /// </summary>
        private Message.SystemInfo.Types.DriveInfo SystemDiskToMessageDisk(Disk disk)
        {
            Message.SystemInfo.Types.DriveInfo driveInfo = new Message.SystemInfo.Types.DriveInfo();
            driveInfo.DeviceInstancePath = disk.DeviceInstancePath ?? string.Empty;
            driveInfo.DriveID = disk.Id;
            driveInfo.FirmwareVersion = disk.RevisionId ?? string.Empty;
            driveInfo.Model = disk.Model ?? string.Empty;
            driveInfo.ProductId = disk.ProductId ?? string.Empty;
            driveInfo.RevisionId = disk.RevisionId ?? string.Empty;
            driveInfo.SATACurrentSpeed = (byte)disk.SATACurrentSpeed;
            driveInfo.SATASupportedSpeed = (byte)disk.SATASupportedSpeed;
            driveInfo.Serial = disk.SerialNumber ?? string.Empty;
            driveInfo.Size = disk.Size;
            driveInfo.Type = disk.Type ?? string.Empty;
            driveInfo.VendorId = disk.VendorId ?? string.Empty;
            driveInfo.WarrantyInfo = "N/A";


            // MBR and GPT map directly; RAW and any other style are reported as Raw.
            switch (disk.PartitionFormatStyle)
            {
                case Disk.PartitionStyle.MBR:
                    driveInfo.PartitionFormatStyle = Message.SystemInfo.Types.DriveInfo.Types.PartitionStyle.Mbr;
                    break;
                case Disk.PartitionStyle.GPT:
                    driveInfo.PartitionFormatStyle = Message.SystemInfo.Types.DriveInfo.Types.PartitionStyle.Gpt;
                    break;
                case Disk.PartitionStyle.RAW:
                default:
                    driveInfo.PartitionFormatStyle = Message.SystemInfo.Types.DriveInfo.Types.PartitionStyle.Raw;
                    break;
            }


            foreach (Partition partition in disk.PartitionTable.Values)
            {
                PartitionInfo partitionInfo = SystemPartitionToMessagePartition(partition);
                driveInfo.Partitions.Add(partitionInfo);
            }

            return driveInfo;
        }

        /// <summary>
        /// Copies the fields common to all partitions, then the fields specific to the partition's
        /// Type.
        /// </summary>
        private PartitionInfo SystemPartitionToMessagePartition(Partition partition)
        {
            PartitionInfo partitionInfo = new PartitionInfo();
            partitionInfo.FileSystem = partition.FileSystem ?? string.Empty;
            partitionInfo.Id = partition.Id;
            partitionInfo.IsBootable = partition.IsBootable;
            partitionInfo.Label = partition.Label ?? string.Empty;
            partitionInfo.Letter = partition.Letter ?? string.Empty;
            partitionInfo.Offset = partition.StartOffset;
            partitionInfo.Size = partition.Size;
            partitionInfo.Used = partition.Used;
            partitionInfo.VolumeName = partition.VolumeName ?? string.Empty;

            switch (partition.Type)
            {
                // The casts require a GPT partition to be a PartitionGpt and an MBR partition to
                // be a PartitionMbr; otherwise they throw InvalidCastException. The type-specific
                // fields stay unset for RAW and other types.
                case Partition.PartitionType.GPT:
                    partitionInfo.Type = PartitionInfo.Types.PartitionType.Gpt;
                    partitionInfo.GptAttributes = ((PartitionGpt)partition).GptAttributes;
                    partitionInfo.GptId = ((PartitionGpt)partition).GptId.ToString();
                    partitionInfo.GptName = ((PartitionGpt)partition).GptName;
                    partitionInfo.GptType = ((PartitionGpt)partition).GptType.ToString();
                    break;
                case Partition.PartitionType.MBR:
                    partitionInfo.Type = PartitionInfo.Types.PartitionType.Mbr;
                    partitionInfo.MbrType = ((PartitionMbr)partition).MbrType;
                    partitionInfo.IsLogical = ((PartitionMbr)partition).IsLogical;
                    break;
                case Partition.PartitionType.RAW:
                default:
                    partitionInfo.Type = PartitionInfo.Types.PartitionType.Raw;
                    break;
            }

            return partitionInfo;
        }

        /// <summary>
        /// Reports a failure as an Error message whose description carries the exception text, sent
        /// through the same SendMessage as normal replies.
        /// </summary>
        private void SendAccessDeniedErrorMessage(string description)
        {
            Error error = new Error();
            error.Code = Error.Types.ErrorCode.AccessDenied;
            error.Description = description;

            Message.Message errorMessage = new Message.Message(MessageId.Error);
            using (MemoryStream stream = new MemoryStream())
            {
                error.WriteTo(stream);
                errorMessage.Payload = stream.ToArray();
            }

            SendMessage(errorMessage);
        }

        /// <summary>
        /// Runs on the thread that raised the service event and re-sends the complete SystemInfo
        /// rather than only the change.
        /// </summary>
        private void OnSystemDataChanged(object sender, System.EventArgs e)
        {
            logger.Warn("System configuration changed, refreshing data and notyfing client");
            GenerateSystemInfoMessage();
        }
    }
}
