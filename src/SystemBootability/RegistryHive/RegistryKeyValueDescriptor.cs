/*
 * Holds a registry value's name, type and data object, plus a flag marking the data valid.
 */
using SystemMigrator.Utils.OffregApi;

namespace SystemMigrator.SystemBootability.RegistryHive
{
    public class RegistryKeyValueDescriptor
    {
        public string Name { get; set; }
        public object Data { get; set; }
        public RegValueType Type { get; set; }

        public bool DataValid { get; set; }
    }
}
