/*
 * Holds firmware details: version, serial number and whether the firmware is UEFI. Strings start
 * empty rather than null, and a copy constructor duplicates another instance.
 */
namespace SystemMigrator.SystemInfo
{
    public class BIOS
    {
        public BIOS()
        {
            Version = string.Empty;
            SerialNumber = string.Empty;
            IsUEFI = false;
        }

        public BIOS(BIOS other)
        {
            Version = string.Copy(other.Version);
            SerialNumber = string.Copy(other.SerialNumber);
            IsUEFI = other.IsUEFI;
        }

        public string Version { get; set; }
        public string SerialNumber { get; set; }
        public bool IsUEFI { get; set; }
    }
}
