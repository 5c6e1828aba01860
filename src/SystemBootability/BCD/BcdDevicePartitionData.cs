using System.Management;

namespace SystemMigrator.SystemBootability.BCD
{
    /// <summary>
    /// BCD physical partition device data
    /// </summary>
    public class BcdDevicePartitionData : BcdDeviceData
    {
        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="wmiObject">ManagementBaseObject</param>
        public BcdDevicePartitionData(ManagementBaseObject wmiObject)
            : base(wmiObject)
        {
            // Path is read as text; a missing Path value throws on ToString.
            this.Path = wmiObject.Properties["Path"].Value.ToString();
        }

        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="deviceType">uint32</param>
        /// <param name="additionalOptions">string</param>
        /// <param name="path">string</param>
        public BcdDevicePartitionData(uint deviceType, string additionalOptions, string path)
            : base(deviceType, additionalOptions)
        {
            // BcdDriver uses this constructor to keep type and options while pointing the device
            // at a new NT partition path.
            this.Path = path;
        }

        /// <summary>
        /// Path
        /// </summary>
        public string Path
        {
            get;
            private set;
        }

        /// <summary>
        /// ToString override
        /// </summary>
        /// <returns>string</returns>
        public override string ToString()
        {
            return base.ToString() + " Path : " + this.Path;
        }
    }
}
