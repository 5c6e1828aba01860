using System;
using System.Management;
using NLog;

namespace SystemMigrator.SystemBootability.BCD
{
    /// <summary>
    /// Factory for returning BCD Elements
    /// </summary>
    internal static class BcdElementFactory
    {
        /// <summary>
        /// Creates a BcdElement from an element store in WMI
        /// </summary>
        /// <param name="obj">ManagementBaseObject</param>
        /// <returns>BCD Element</returns>
        public static BcdElement CreateBcdElement(ManagementBaseObject obj)
        {
            BcdElement element = null;

            // Determine the type of element based on the properties that it has.
            foreach (PropertyData property in obj.Properties)
            {
                // The first property matching one of these names decides the element class. The
                // order of the checks matters only if a WMI object carries more than one of these
                // names.
                if (property.Name.Equals("String", StringComparison.CurrentCulture))
                {
                    // OS Loader drive location
                    element = new BcdStringElement(obj);
                    break;
                }
                if (property.Name.Equals("Id", StringComparison.CurrentCulture))
                {
                    // Object to Object linkage. i.e. Boot Menu
                    element = new BcdObjectElement(obj);
                    break;
                }
                if (property.Name.Equals("Boolean", StringComparison.CurrentCulture))
                {
                    // Boolean value. i.e. Integrity checks disabled
                    element = new BcdBooleanElement(obj);
                    break;
                }
                if (property.Name.Equals("Integer", StringComparison.CurrentCulture))
                {
                    // Single Integer val. i.e. boot device type
                    element = new BcdIntegerElement(obj);
                    break;
                }
                if (property.Name.Equals("Integers", StringComparison.CurrentCulture))
                {
                    // Multiple integer bitfield. i.e. Hyper V hypervisor debug port type and port num user config. 
                    element = new BcdIntegerListElement(obj);
                    break;
                }
                if (property.Name.Equals("Device", StringComparison.CurrentCulture))
                {
                    // Physical Hdd
                    element = new BcdDeviceElement(obj);
                    break;
                }
                if (property.Name.Equals("Ids", StringComparison.CurrentCulture))
                {
                    // list of object references to other objects
                    element = new BcdObjectListElement(obj);
                    break;
                }
                // ActualType marks an element that WMI could not map to a known type.
                if (property.Name.Equals("ActualType", StringComparison.CurrentCulture))
                {
                    // element of unknown type
                    element = new BcdUnknownElement(obj);
                    break;
                }
            }

            // Always return a base element type just in case we haven't found a specialized type.
            if (element == null)
            {
                // When no property name matches, a base element is still returned, so callers
                // always get a non-null element carrying only its identifier and type.
                element = new BcdElement(obj);
                logger.Warn("Unable to detect BCD element type based on its properties");

            }

            return element;
        }

        //logger
        private static NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();
    }
}
