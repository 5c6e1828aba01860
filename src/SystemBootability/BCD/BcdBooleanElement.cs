using System;
using System.Management;

namespace SystemMigrator.SystemBootability.BCD
{
    /// <summary>
    /// Class to represent a BCD Element that has a Boolean as its value
    /// </summary>
    public class BcdBooleanElement : BcdElement
    {
        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="wmiObject">ManagementBaseObject</param>
        public BcdBooleanElement(ManagementBaseObject wmiObject)
            : base(wmiObject)
        {
            // This is a direct unboxing cast, so the WMI value must be a boolean and must not be
            // null.
            this.BooleanValue = (bool)wmiObject.Properties["Boolean"].Value;
        }
        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="objectId">string</param>
        /// <param name="typeId">uint32</param>
        /// <param name="booleanValue">bool</param>
        public BcdBooleanElement(string objectId, uint typeId, bool booleanValue)
            : base(objectId, typeId)
        {
            this.BooleanValue = booleanValue;
        }
        /// <summary>
        /// Boolean property
        /// </summary>
        public bool BooleanValue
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
            return base.ToString() + this.BooleanValue.ToString();
        }
    }
}
