using System.Management;

namespace SystemMigrator.SystemBootability.BCD
{
    /// <summary>
    /// Class to represent a BCD Element that is a device.
    /// </summary>
    public class BcdDeviceElement : BcdElement
    {
        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="wmiObject">ManagementBaseObject</param>
        public BcdDeviceElement(ManagementBaseObject wmiObject)
            : base(wmiObject)
        {
            // The nested WMI device object is turned into a typed device through the factory; it
            // throws if Device is null.
            this.Device = BcdDeviceDataFactory.CreateBcdDeviceData((ManagementBaseObject)wmiObject.Properties["Device"].Value);
        }
        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="objectId">string</param>
        /// <param name="typeId">uint32</param>
        /// <param name="device">BcdDeviceData</param>
        public BcdDeviceElement(string objectId, uint typeId, BcdDeviceData device)
            : base(objectId, typeId)
        {
            this.Device = device;
        }

        /// <summary>
        /// Device
        /// </summary>
        public BcdDeviceData Device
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
            // Device must not be null, or this throws.
            return base.ToString() + this.Device.ToString();
        }
    }
}
