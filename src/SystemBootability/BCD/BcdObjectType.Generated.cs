namespace SystemMigrator.SystemBootability.BCD
{
    /// <summary>
    /// Device element kinds used in boot configuration data; values are fixed by the BCD format and
    /// must not be renumbered.
    /// </summary>
    public enum BcdDeviceType : uint
    {
        BootDevice = 0x00000001,
        PartitionDevice = 0x00000002,
        FileDevice = 0x00000003,
        RamdiskDevice = 0x00000004,
        UnknownDevice = 0x00000005,
        QualifiedPartition = 0x00000006,
        LocateDevice = 0x00000007,
        LocateExDevice = 0x00000008
    }

    /// <summary>
    /// BCD object type codes; the high nibble separates applications, inheritable settings and
    /// devices.
    /// </summary>
    public enum BcdObjectType : uint
    {
        /// <summary>
        ///  BOOTMGR object
        /// </summary>
        BCDAPPLICATION_BOOTMGR = 0x10100002,

        /// <summary>
        ///  OSLOADER object
        /// </summary>
        BCDAPPLICATION_OSLOADER = 0x10200003,

        /// <summary>
        ///  RESUME object
        /// </summary>
        BCDAPPLICATION_HIBERNATERESUME = 0x10200004,

        BCDAPPLICATION_MEMDIAG = 0x10200005,

        /// <summary>
        /// Inheritable global settings
        /// </summary>
        BOOTLOADERSETTINGS = 0x20200003,

        /// <summary>
        /// Inheritable device setting
        /// </summary>
        BCDDEVICE = 0x30000000
    }
}
