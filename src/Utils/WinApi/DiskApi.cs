/*
 * Gathers Win32 declarations for several low-level jobs: opening files, volumes and disks with
 * CreateFile, positioning and reading or writing through unmanaged buffers, mounting volumes at
 * folders, and querying a storage device with DeviceIoControl. The flag enums carry only the
 * values these calls take, and are passed as uint. IoctlStorageQueryProperty and the four query
 * values describe the NVMe health-log request. NVME_HEALTH_INFO_LOG gives the fixed 512-byte
 * layout of the page that request returns, so the raw bytes can be marshalled straight onto the
 * struct.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.Win32.SafeHandles;

namespace SystemMigrator.Utils.WinApi
{
    /**
     * <summary>
     * Access rights requested from CreateFile.
     * </summary>
     */
    [FlagsAttribute]
    public enum EFileAccess : uint
    {
        /// <summary>
        /// The two rights are separate bits, so GenericRead | GenericWrite (0xC0000000) asks for
        /// both.
        /// </summary>
        GenericRead = 0x80000000,
        GenericWrite = 0x40000000,
    }

    /**
     * <summary>
     * Sharing allowed to other handles of the same file.
     * </summary>
     */
    [FlagsAttribute]
    public enum EFileShare : uint
    {
        /// <summary>
        /// None refuses any other open of the file while this handle lives. Read | Write lets other
        /// handles read and write alongside it.
        /// </summary>
        None = 0x00000000,
        Read = 0x00000001,
        Write = 0x00000002,
    }

    /**
     * <summary>
     * What CreateFile does when the file exists or not.
     * </summary>
     */
    public enum ECreationDisposition : uint
    {
        /// <summary>
        /// CreateAlways replaces an existing file with an empty one. OpenExisting fails when the
        /// path does not exist, and is the one used for devices and volumes.
        /// </summary>
        CreateAlways = 2,
        OpenExisting = 3,
    }

    /**
     * <summary>
     * Class containing .Net dll import commands with WIN API
     * to read and write files and devices directly.
     * </summary>
     */
    public class DiskApi
    {
        /**
         * <summary>
         * Starting point of SetFilePointerEx.
         * </summary>
         */
        public enum EMoveMethod : uint
        {
            /// <summary>
            /// With End, a distance of 0 lands at the file size and a negative distance counts back
            /// from there.
            /// </summary>
            Begin = 0,
            Current = 1,
            End = 2,
        }

        /// <summary>
        /// IOCTL_STORAGE_QUERY_PROPERTY control code.
        /// </summary>
        public const uint IoctlStorageQueryProperty = 0x002D1400;

        /// <summary>
        /// StorageDeviceProtocolSpecificProperty, ProtocolTypeNvme, NVMeDataTypeLogPage and the
        /// health information log page (NVME_LOG_PAGE_HEALTH_INFO).
        /// </summary>
        public const uint StorageDeviceProtocolSpecificProperty = 50;
        public const uint ProtocolTypeNvme = 3;
        public const uint NvmeDataTypeLogPage = 2;
        public const uint NvmeLogPageHealthInfo = 2;

        /**
         * <summary>
         * SMART / Health Information log page of an NVMe controller (nvme.h), 512 bytes.
         * Multi-byte counters are little-endian.
         * </summary>
         */
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct NVME_HEALTH_INFO_LOG
        {
            /// <summary>
            /// Pack = 1 leaves no padding, so the offsets match the NVMe layout: counters start at
            /// byte 32, the two uint times at 192, the sensors at 200 and Reserved1 at 216, for 512
            /// bytes in all.
            /// </summary>
            public byte CriticalWarning;
            /// <summary>
            /// Composite temperature in kelvins, little-endian: the bytes 0x41 0x01 give 0x0141 =
            /// 321 K, about 48 °C.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public byte[] Temperature;
            public byte AvailableSpare;
            public byte AvailableSpareThreshold;
            /// <summary>
            /// An estimate of device life used, which may exceed 100 and saturates at 255.
            /// </summary>
            public byte PercentageUsed;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 26)]
            public byte[] Reserved0;
            /// <summary>
            /// Each 16-byte counter is a little-endian 128-bit integer, so on a little-endian host
            /// BitConverter.ToUInt64(field, 0) reads its low half. Data units are thousands of
            /// 512-byte blocks, so a value of 2 means 1,024,000 bytes.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] DataUnitRead;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] DataUnitWritten;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] HostReadCommands;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] HostWrittenCommands;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] ControllerBusyTime;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] PowerCycle;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] PowerOnHours;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] UnsafeShutdowns;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] MediaErrors;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] ErrorInfoLogEntryCount;
            /// <summary>
            /// Minutes spent above the warning and the critical composite temperature thresholds.
            /// </summary>
            public uint WarningCompositeTemperatureTime;
            public uint CriticalCompositeTemperatureTime;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            public ushort[] TemperatureSensor;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 296)]
            public byte[] Reserved1;
        }

        /// <summary>
        /// Failure returns an invalid handle, not null, so check IsInvalid and then
        /// Marshal.GetLastWin32Error. On a disk or volume handle, reads and writes must start and
        /// end on sector boundaries.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true, EntryPoint = "CreateFileW")]
        public static extern SafeFileHandle CreateFile(string lpFileName, uint dwDesiredAccess, uint dwShareMode, IntPtr lpSecurityAttributes,
            uint dwCreationDisposition, uint dwFlagsAndAttributes, IntPtr hTemplateFile);

        /// <summary>
        /// lpNewFilePointer may be IntPtr.Zero when the resulting position is not needed.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern bool SetFilePointerEx(SafeFileHandle hFile, long liDistanceToMove, IntPtr lpNewFilePointer, EMoveMethod dwMoveMethod);

        /// <summary>
        /// lpBuffer must point to at least nNumberOfBytesToRead bytes of unmanaged memory. A read
        /// at end of file returns true with 0 bytes read.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern bool ReadFile(SafeFileHandle hFile, IntPtr lpBuffer, uint nNumberOfBytesToRead, out uint lpNumberOfBytesRead, IntPtr lpOverlapped);

        /// <summary>
        /// lpBuffer must hold nNumberOfBytesToWrite bytes. lpNumberOfBytesWritten can come back
        /// smaller than asked, so compare it before moving on.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern bool WriteFile(SafeFileHandle hFile, IntPtr lpBuffer, uint nNumberOfBytesToWrite, out uint lpNumberOfBytesWritten, IntPtr lpOverlapped);

        /// <summary>
        /// Mounts a volume (\\?\Volume{...}\) at an empty folder; both paths end with a backslash.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true, EntryPoint = "SetVolumeMountPointW")]
        public static extern bool SetVolumeMountPoint(string lpszVolumeMountPoint, string lpszVolumeName);

        /// <summary>
        /// Removes only the mount; the folder and the volume's data stay. The path ends with a
        /// backslash.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true, EntryPoint = "DeleteVolumeMountPointW")]
        public static extern bool DeleteVolumeMountPoint(string lpszVolumeMountPoint);

        /// <summary>
        /// lpBytesReturned tells how much of the output buffer was filled. A false result means
        /// failure, with the code in Marshal.GetLastWin32Error.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern bool DeviceIoControl(SafeFileHandle hDevice, uint dwIoControlCode, IntPtr lpInBuffer, uint nInBufferSize,
            IntPtr lpOutBuffer, uint nOutBufferSize, out uint lpBytesReturned, IntPtr lpOverlapped);
    };
}
