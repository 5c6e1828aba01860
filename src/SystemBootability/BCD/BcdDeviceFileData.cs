using System.Management;

namespace SystemMigrator.SystemBootability.BCD
{
    /// <summary>
    /// BCD File device data.
    /// </summary>
    public class BcdDeviceFileData : BcdDeviceData
    {
        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="wmiObject">ManagementBaseObject</param>
        public BcdDeviceFileData(ManagementBaseObject wmiObject)
            : base(wmiObject)
        {
            this.Path = wmiObject.Properties["Path"].Value.ToString();
            // The parent is built through the same factory, so nested file-on-file devices recurse
            // until a non-file device is reached.
            this.Parent = BcdDeviceDataFactory.CreateBcdDeviceData((ManagementBaseObject)wmiObject.Properties["Parent"].Value);
        }

        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="deviceType">uint32</param>
        /// <param name="additionalOptions">string</param>
        /// <param name="path">string</param>
        /// <param name="parent"></param>
        public BcdDeviceFileData(uint deviceType, string additionalOptions, string path, BcdDeviceData parent)
            : base(deviceType, additionalOptions)
        {
            this.Path = path;
            this.Parent = parent;
        }

        /// <summary>
        /// Parent
        /// </summary>
        public BcdDeviceData Parent
        {
            get;
            private set;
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
        /// ToString override.
        /// </summary>
        /// <returns>string</returns>
        public override string ToString()
        {
            // This throws if Parent is null, which the second constructor allows.
            return base.ToString() + " Path : " + this.Path + " Parent : " + this.Parent.ToString();
        }
    }
}
