using System;
using System.Management;

namespace SystemMigrator.SystemBootability.BCD
{
    // The object classes in this file wrap the BCD WMI API's to make it simple to work with BCD level data structures.
    // For more information on the WMI BCD API's go to http://msdn.microsoft.com/en-us/library/windows/desktop/hh829196(v=vs.85).aspx
    // For more information on BCD Device elements go to http://msdn.microsoft.com/en-us/library/windows/desktop/hh829322(v=vs.85).aspx

    /// <summary>
    /// BCD device data
    /// </summary>
    public class BcdDeviceData
    {
        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="wmiObject">ManagementBaseObject</param>
        public BcdDeviceData(ManagementBaseObject wmiObject)
        {
            // The value goes through a string before conversion; a missing property throws a
            // NullReferenceException.
            this.DeviceType = Convert.ToUInt32(wmiObject.Properties["DeviceType"].Value.ToString());
            this.AdditionalOptions = wmiObject.Properties["AdditionalOptions"].Value.ToString();
        }
        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="deviceType">uint32</param>
        /// <param name="additionalOptions">string</param>
        public BcdDeviceData(uint deviceType, string additionalOptions)
        {
            // No type check is done here, so the caller is responsible for matching deviceType to
            // the data.
            this.DeviceType = deviceType;
            this.AdditionalOptions = additionalOptions;
        }

        /// <summary>
        /// AdditionalOptions
        /// </summary>
        public string AdditionalOptions
        {
            get;
            private set;
        }

        /// <summary>
        /// DeviceType
        /// </summary>
        public UInt32 DeviceType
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
            return "DeviceType : " + this.DeviceType.ToString() + " AdditionalOptions : " + this.AdditionalOptions;
        }
    }
}
