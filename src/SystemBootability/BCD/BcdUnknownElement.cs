/*
 * Extends BcdElement with an ActualType number, which is either read from the WMI object's
 * ActualType property or supplied directly, and appends it to the base text form.
 */
using System;
using System.Management;

namespace SystemMigrator.SystemBootability.BCD
{
    internal class BcdUnknownElement : BcdElement
    {
        public ulong ActualType { get; private set; }

        public BcdUnknownElement(ManagementBaseObject wmiObject) : base(wmiObject)
        {
            // Convert.ToUInt64 turns a null property value into 0.
            ActualType = Convert.ToUInt64(wmiObject.Properties["ActualType"].Value);
        }

        public BcdUnknownElement(string objectId, uint typeId, ulong actualType) : base(objectId, typeId)
        {
            ActualType = actualType;
        }

        public override string ToString()
        {
            // No separator is inserted: a base text ending in "x" with ActualType 7 gives "x7".
            return base.ToString() + ActualType.ToString();
        }
    }
}
