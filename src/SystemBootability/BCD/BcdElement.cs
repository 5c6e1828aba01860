using System;
using System.Management;

namespace SystemMigrator.SystemBootability.BCD
{
    /// <summary>
    /// Represents the basic BCD Element class that all other elements are derived from.
    /// </summary>
    public class BcdElement
    {
        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="wmiObject">ManagementBaseObject</param>
        public BcdElement(ManagementBaseObject wmiObject)
        {
            // ObjectId is taken by cast, so it can be null, while TypeId goes through a string
            // conversion and throws on a missing value.
            this.ObjectId = (string)wmiObject.Properties["ObjectId"].Value;
            this.TypeId = Convert.ToUInt32(wmiObject.Properties["Type"].Value.ToString());
        }

        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="objectId">string</param>
        /// <param name="typeId">uint32</param>
        public BcdElement(string objectId, uint typeId)
        {
            ObjectId = objectId;
            TypeId = typeId;
        }

        /// <summary>
        /// ObjectId
        /// </summary>
        public string ObjectId
        {
            get;
            private set;
        }

        /// <summary>
        /// TypeId
        /// </summary>
        public UInt32 TypeId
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
            // The trailing ", " lets subclasses append their value directly.
            return "ObjectId: " + this.ObjectId + ", TypeId: " + this.TypeId.ToString() + ", ";

        }
    }
}
