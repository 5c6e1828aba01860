using NLog;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Management;
using System.Runtime.InteropServices;
using Microsoft.Win32.SafeHandles;
using SystemMigrator.Smart.NVME;
using SystemMigrator.Utils.WinApi;

namespace SystemMigrator.Smart
{
    /// <summary>
    /// Reads SMART attributes: ATA drives' attributes and thresholds through WMI
    /// (MSStorageDriver_FailurePredictData / FailurePredictThresholds), NVMe drives' health log
    /// through DeviceIoControl, converted into attributes by NvmeSmartConverter.
    /// </summary>
    public class SmartDataService : ISmartDataService
    {
        private static Logger logger = LogManager.GetCurrentClassLogger();

        private const string StorageScope = @"root\Microsoft\Windows\Storage";
        private const string WmiScope = @"root\WMI";

        /// <summary>
        /// MSFT_PhysicalDisk.BusType of an NVMe drive.
        /// </summary>
        private const ushort BusTypeNvme = 17;

        /// <summary>
        /// The SMART tables are 30 entries of 12 bytes after a 2-byte revision.
        /// </summary>
        private const int SmartTableOffset = 2;
        private const int SmartEntrySize = 12;
        private const int SmartEntryCount = 30;

        /// <summary>
        /// STORAGE_PROPERTY_QUERY up to its AdditionalParameters, STORAGE_PROTOCOL_SPECIFIC_DATA
        /// and STORAGE_PROTOCOL_DATA_DESCRIPTOR up to its ProtocolSpecificData.
        /// </summary>
        private const int PropertyQueryHeaderSize = 8;
        private const int ProtocolSpecificDataSize = 40;
        private const int ProtocolDataDescriptorSize = 48;

        public bool ExecuteSmartShortSelfTest(uint driveId, string targetDiskInstanceName)
        {
            using (var searcher = new ManagementObjectSearcher(WmiScope, "SELECT * FROM MSStorageDriver_FailurePredictFunction"))
            {
                foreach (ManagementObject function in searcher.Get())
                {
                    if (IsInstanceOf(function, targetDiskInstanceName))
                    {
                        ManagementBaseObject inParams = function.GetMethodParameters("ExecuteSelfTest");
                        inParams["SubCommand"] = (byte)1;
                        ManagementBaseObject outParams = function.InvokeMethod("ExecuteSelfTest", inParams, null);
                        return Convert.ToUInt32(outParams["ReturnCode"]) == 0;
                    }
                }
            }
            throw new SystemException("Drive not found: " + driveId);
        }

        /// <summary>
        /// One attribute; a KeyNotFoundException when the drive does not report it.
        /// </summary>
        public SmartAttribute GetSmartAttribute(uint driveId, string requestedDiskInstanceName, byte attributeId)
        {
            return GetSmartData(driveId, requestedDiskInstanceName)[attributeId];
        }

        /// <summary>
        /// All attributes of the drive, keyed by attribute id. A drive that does not exist, or
        /// reports no SMART data, throws SystemException; denied WMI access ManagementException.
        /// </summary>
        public Dictionary<int, SmartAttribute> GetSmartData(uint driveId, string requestedDiskInstanceName)
        {
            ManagementObject physicalDisk;
            using (var searcher = new ManagementObjectSearcher(StorageScope, string.Format("SELECT * FROM MSFT_PhysicalDisk WHERE DeviceId = '{0}'", driveId)))
            {
                physicalDisk = searcher.Get().Cast<ManagementObject>().FirstOrDefault();
            }
            if (physicalDisk == null)
            {
                throw new SystemException("Drive not found: " + driveId);
            }

            return Convert.ToUInt16(physicalDisk["BusType"]) == BusTypeNvme
                ? ReadNvmeAttributes(driveId)
                : ReadAtaAttributes(requestedDiskInstanceName);
        }

        private static bool IsInstanceOf(ManagementBaseObject wmiObject, string diskInstanceName)
        {
            // WMI names the instance after the device instance path with an "_0" suffix, in its own
            // letter case.
            return !string.IsNullOrEmpty(diskInstanceName) &&
                ((string)wmiObject["InstanceName"]).StartsWith(diskInstanceName, StringComparison.OrdinalIgnoreCase);
        }

        private static byte[] ReadSmartTable(string className, string diskInstanceName)
        {
            using (var searcher = new ManagementObjectSearcher(WmiScope, "SELECT * FROM " + className))
            {
                ManagementObject table = searcher.Get().Cast<ManagementObject>().FirstOrDefault(o => IsInstanceOf(o, diskInstanceName));
                return table == null ? null : (byte[])table["VendorSpecific"];
            }
        }

        private static Dictionary<int, SmartAttribute> ReadAtaAttributes(string diskInstanceName)
        {
            byte[] data = ReadSmartTable("MSStorageDriver_FailurePredictData", diskInstanceName);
            if (data == null)
            {
                throw new SystemException("No SMART data for " + diskInstanceName);
            }
            byte[] thresholds = ReadSmartTable("MSStorageDriver_FailurePredictThresholds", diskInstanceName);

            var attributes = new Dictionary<int, SmartAttribute>();
            for (int i = 0; i < SmartEntryCount; i++)
            {
                int offset = SmartTableOffset + i * SmartEntrySize;
                if (data[offset] == 0)
                {
                    continue;
                }
                SmartAttribute attribute = new SmartAttribute();
                attribute.Id = data[offset];
                attribute.Status = BitConverter.ToUInt16(data, offset + 1);
                attribute.Value = data[offset + 3];
                attribute.Worst = data[offset + 4];
                Array.Copy(data, offset + 5, attribute.VendorData, 0, attribute.VendorData.Length);
                // The thresholds table lists the same ids, each followed by its threshold.
                for (int t = 0; thresholds != null && t < SmartEntryCount; t++)
                {
                    if (thresholds[SmartTableOffset + t * SmartEntrySize] == attribute.Id)
                    {
                        attribute.Threshold = thresholds[SmartTableOffset + t * SmartEntrySize + 1];
                    }
                }
                attributes[attribute.Id] = attribute;
            }
            return attributes;
        }

        private static Dictionary<int, SmartAttribute> ReadNvmeAttributes(uint driveId)
        {
            DiskApi.NVME_HEALTH_INFO_LOG log = ReadNvmeHealthLog(driveId);
            var attributes = new Dictionary<int, SmartAttribute>();
            foreach (SmartAttribute attribute in new[] {
                NvmeSmartConverter.Temperature(log), NvmeSmartConverter.LifeRemaining(log), NvmeSmartConverter.PowerOnHours(log),
                NvmeSmartConverter.PowerOnCycles(log), NvmeSmartConverter.BadSectors(log), NvmeSmartConverter.TotalLBAWritten(log) })
            {
                attributes[attribute.Id] = attribute;
            }
            return attributes;
        }

        /// <summary>
        /// Asks the drive for its health information log page with IOCTL_STORAGE_QUERY_PROPERTY.
        /// </summary>
        private static DiskApi.NVME_HEALTH_INFO_LOG ReadNvmeHealthLog(uint driveId)
        {
            int logSize = Marshal.SizeOf(typeof(DiskApi.NVME_HEALTH_INFO_LOG));
            int bufferSize = PropertyQueryHeaderSize + ProtocolSpecificDataSize + logSize;
            IntPtr buffer = Marshal.AllocHGlobal(bufferSize);
            try
            {
                using (SafeFileHandle drive = DiskApi.CreateFile(@"\\.\PhysicalDrive" + driveId, (uint)(EFileAccess.GenericRead | EFileAccess.GenericWrite),
                    (uint)(EFileShare.Read | EFileShare.Write), IntPtr.Zero, (uint)ECreationDisposition.OpenExisting, 0, IntPtr.Zero))
                {
                    if (drive.IsInvalid)
                    {
                        throw new Win32Exception(Marshal.GetLastWin32Error());
                    }

                    for (int i = 0; i < bufferSize; i++)
                    {
                        Marshal.WriteByte(buffer, i, 0);
                    }
                    // STORAGE_PROPERTY_QUERY { PropertyId, QueryType = PropertyStandardQuery } and
                    // STORAGE_PROTOCOL_SPECIFIC_DATA { ProtocolType, DataType, RequestValue,
                    // RequestSubValue, ProtocolDataOffset, ProtocolDataLength, ... }.
                    Marshal.WriteInt32(buffer, 0, (int)DiskApi.StorageDeviceProtocolSpecificProperty);
                    Marshal.WriteInt32(buffer, 8, (int)DiskApi.ProtocolTypeNvme);
                    Marshal.WriteInt32(buffer, 12, (int)DiskApi.NvmeDataTypeLogPage);
                    Marshal.WriteInt32(buffer, 16, (int)DiskApi.NvmeLogPageHealthInfo);
                    Marshal.WriteInt32(buffer, 24, ProtocolSpecificDataSize);
                    Marshal.WriteInt32(buffer, 28, logSize);

                    uint returned;
                    if (!DiskApi.DeviceIoControl(drive, DiskApi.IoctlStorageQueryProperty, buffer, (uint)bufferSize, buffer, (uint)bufferSize, out returned, IntPtr.Zero))
                    {
                        throw new Win32Exception(Marshal.GetLastWin32Error());
                    }
                }

                // STORAGE_PROTOCOL_DATA_DESCRIPTOR { Version, Size, ProtocolSpecificData }; the log
                // follows the protocol data at its ProtocolDataOffset.
                int dataOffset = Marshal.ReadInt32(buffer, 24);
                if (Marshal.ReadInt32(buffer, 0) != ProtocolDataDescriptorSize || Marshal.ReadInt32(buffer, 28) < logSize)
                {
                    throw new SystemException("Invalid NVMe health log of drive " + driveId);
                }
                logger.Debug("NVMe health log read from drive {0}", driveId);
                return (DiskApi.NVME_HEALTH_INFO_LOG)Marshal.PtrToStructure(buffer + PropertyQueryHeaderSize + dataOffset, typeof(DiskApi.NVME_HEALTH_INFO_LOG));
            }
            finally
            {
                Marshal.FreeHGlobal(buffer);
            }
        }
    }
}
