/*
 * Holds motherboard identity strings and two storage-controller flags (AHCI and TRIM enabled).
 * Strings start empty rather than null, and a copy constructor duplicates another instance.
 */
namespace SystemMigrator.SystemInfo
{
    public class BaseBoard
    {
        public BaseBoard()
        {
            Manufacturer = string.Empty;
            Product = string.Empty;
            Version = string.Empty;
            SerialNumber = string.Empty;
            AhciEnabled = false;
            TrimEnabled = false;
        }

        /// <summary>
        /// `other` must not be null. Its strings must also be non-null, because `string.Copy`
        /// throws `ArgumentNullException` on null.
        /// </summary>
        public BaseBoard(BaseBoard other)
        {
            Manufacturer = string.Copy(other.Manufacturer);
            Product = string.Copy(other.Product);
            Version = string.Copy(other.Version);
            SerialNumber = string.Copy(other.SerialNumber);
            AhciEnabled = other.AhciEnabled;
            TrimEnabled = other.TrimEnabled;
        }

        public string Manufacturer { get; set; }
        public string Product { get; set; }
        public string Version { get; set; }
        public string SerialNumber { get; set; }
        public bool AhciEnabled { get; set; }
        public bool TrimEnabled { get; set; }
    }
}
