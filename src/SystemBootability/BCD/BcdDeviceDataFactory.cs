using System;
using System.Management;

namespace SystemMigrator.SystemBootability.BCD
{
    /// <summary>
    ///  BCD device data factory
    /// </summary>
    internal static class BcdDeviceDataFactory
    {
        /// <summary>
        /// Creates bcd device data from a WMI store
        /// </summary>
        /// <param name="obj">ManagementBaseObject</param>
        /// <returns>Bcd device data</returns>
        public static BcdDeviceData CreateBcdDeviceData(ManagementBaseObject obj)
        {
            BcdDeviceData deviceData = null;

            // The device type selects the subclass. Only partition and ramdisk devices carry a
            // Path that is read.
            UInt32 type = Convert.ToUInt32(obj.Properties["DeviceType"].Value.ToString());

            if (type == (uint)BcdDeviceType.PartitionDevice)
            {
                // Device is a partition.
                deviceData = new BcdDevicePartitionData(obj);
            }
            else if (type == (uint)BcdDeviceType.RamdiskDevice)
            {
                // Device is a File on some other device. i.e. the source of the iso if booting an iso.
                deviceData = new BcdDeviceFileData(obj);
            }
            else
            {
                // NOTE: We don't currently support any of the other device types. They aren't documented in the API so unclear what their type of data they hold is.
                deviceData = new BcdDeviceData(obj);
            }

            return deviceData;
        }
    }
}
