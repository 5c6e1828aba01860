/*
 * Declares entry points into offreg.dll for working on registry hive files through raw handles.
 * With these a caller can create or open a hive, walk its keys and values, change values, and save
 * the hive. A typical sequence opens or creates a hive and opens subkeys from the root handle. It
 * then enumerates keys or values by index from 0 until a non-zero code, and closes each subkey
 * before saving and closing the hive.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace SystemMigrator.Utils.OffregApi
{
    /**
     * <summary>
     * Class containing .Net dll import commands of the Offline Registry Library (offreg.dll),
     * which edits registry hive files without loading them. Every call returns a Win32 error
     * code, 0 on success.
     * </summary>
     */
    public static class OffregApi
    {
        private const string OffregDll = "offreg.dll";

        [DllImport(OffregDll, EntryPoint = "ORCreateHive")]
        public static extern int CreateHive(out IntPtr rootKeyHandle);

        [DllImport(OffregDll, EntryPoint = "OROpenHive", CharSet = CharSet.Unicode)]
        public static extern int OpenHive(string path, out IntPtr rootKeyHandle);

        /// <summary>
        /// The version pair picks the Windows version whose hive format is written. Saving leaves
        /// the hive open, so CloseHive is still needed afterwards.
        /// </summary>
        [DllImport(OffregDll, EntryPoint = "ORSaveHive", CharSet = CharSet.Unicode)]
        public static extern int SaveHive(IntPtr rootKeyHandle, string path, uint osMajorVersion, uint osMinorVersion);

        [DllImport(OffregDll, EntryPoint = "ORCloseHive")]
        public static extern int CloseHive(IntPtr rootKeyHandle);

        [DllImport(OffregDll, EntryPoint = "OROpenKey", CharSet = CharSet.Unicode)]
        public static extern int OpenKey(IntPtr keyHandle, string subKeyName, out IntPtr subKeyHandle);

        [DllImport(OffregDll, EntryPoint = "ORCloseKey")]
        public static extern int CloseKey(IntPtr keyHandle);

        /// <summary>
        /// Both lengths are in characters: on input they give the buffer capacities, and on output
        /// the lengths written. A buffer that is too short returns ERROR_MORE_DATA, and an index
        /// past the last subkey returns ERROR_NO_MORE_ITEMS.
        /// </summary>
        [DllImport(OffregDll, EntryPoint = "OREnumKey", CharSet = CharSet.Unicode)]
        public static extern int EnumKey(IntPtr keyHandle, uint index, StringBuilder name, ref uint nameLength,
            StringBuilder className, ref uint classNameLength, out System.Runtime.InteropServices.ComTypes.FILETIME lastWriteTime);

        /// <summary>
        /// dataLength is in bytes, as is the size the call reports back.
        /// </summary>
        [DllImport(OffregDll, EntryPoint = "OREnumValue", CharSet = CharSet.Unicode)]
        public static extern int EnumValue(IntPtr keyHandle, uint index, StringBuilder valueName, ref uint valueNameLength,
            out RegValueType type, byte[] data, ref uint dataLength);

        [DllImport(OffregDll, EntryPoint = "ORSetValue", CharSet = CharSet.Unicode)]
        public static extern int SetValue(IntPtr keyHandle, string valueName, RegValueType type, byte[] data, uint dataLength);

        [DllImport(OffregDll, EntryPoint = "ORDeleteValue", CharSet = CharSet.Unicode)]
        public static extern int DeleteValue(IntPtr keyHandle, string valueName);
    }
}
