using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices.ComTypes;
using System.Text;
using NLog;
using SystemMigrator.Utils.OffregApi;

namespace SystemMigrator.SystemBootability.RegistryHive
{
    /// <summary>
    /// One key of an offline registry hive. The root key uses the hive's own handle and is closed
    /// with the hive; every other key closes its handle on Dispose.
    /// </summary>
    class RegistryKey : IDisposable
    {
        static Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// The longest key or value name the registry allows, with its terminating null.
        /// </summary>
        private const int MaxNameLength = 16384;
        private const int ErrorNoMoreItems = 259;
        private const int ErrorMoreData = 234;

        private IntPtr m_keyHandle;

        public RegistryKey(RegistryKey parent, IntPtr keyHandle, string name)
        {
            Parent = parent;
            m_keyHandle = keyHandle;
            Name = name;
        }

        public RegistryKey Parent { get; private set; }

        /// <summary>
        /// Null for the root key.
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// Opens a subkey; a key that cannot be opened throws Win32Exception.
        /// </summary>
        public RegistryKey OpenSubKey(string name)
        {
            IntPtr subKeyHandle;
            int status = OffregApi.OpenKey(m_keyHandle, name, out subKeyHandle);
            if (status != 0)
            {
                throw new Win32Exception(status, "Unable to open registry key " + name);
            }
            return new RegistryKey(this, subKeyHandle, name);
        }

        public RegistryKeyDescriptor[] EnumerateSubKeys()
        {
            var keys = new List<RegistryKeyDescriptor>();
            for (uint index = 0; ; index++)
            {
                var name = new StringBuilder(MaxNameLength);
                var className = new StringBuilder(MaxNameLength);
                uint nameLength = (uint)name.Capacity;
                uint classNameLength = (uint)className.Capacity;
                FILETIME lastWriteTime;
                int status = OffregApi.EnumKey(m_keyHandle, index, name, ref nameLength, className, ref classNameLength, out lastWriteTime);
                if (status == ErrorNoMoreItems)
                {
                    break;
                }
                if (status != 0)
                {
                    throw new Win32Exception(status, "Unable to enumerate subkeys of " + Name);
                }
                keys.Add(new RegistryKeyDescriptor { Name = name.ToString(), Class = className.ToString(), LastWriteTime = lastWriteTime });
            }
            return keys.ToArray();
        }

        /// <summary>
        /// Every value of the key, with its data converted by type where the data is valid.
        /// </summary>
        public RegistryKeyValueDescriptor[] EnumerateValues()
        {
            var values = new List<RegistryKeyValueDescriptor>();
            byte[] data = new byte[1024];
            for (uint index = 0; ; index++)
            {
                var name = new StringBuilder(MaxNameLength);
                uint nameLength = (uint)name.Capacity;
                uint dataLength = (uint)data.Length;
                RegValueType type;
                int status = OffregApi.EnumValue(m_keyHandle, index, name, ref nameLength, out type, data, ref dataLength);
                if (status == ErrorMoreData)
                {
                    // The value is larger than the buffer: read it again into one that fits.
                    data = new byte[dataLength];
                    index--;
                    continue;
                }
                if (status == ErrorNoMoreItems)
                {
                    break;
                }
                if (status != 0)
                {
                    throw new Win32Exception(status, "Unable to enumerate values of " + Name);
                }
                byte[] valueData = new byte[dataLength];
                Array.Copy(data, valueData, dataLength);
                object parsedData;
                bool valid = RegistryKeyHelper.TryConvertValueDataToObject(type, valueData, out parsedData);
                values.Add(new RegistryKeyValueDescriptor { Name = name.ToString(), Type = type, Data = parsedData, DataValid = valid });
            }
            return values.ToArray();
        }

        public bool DeleteValue(string name)
        {
            int status = OffregApi.DeleteValue(m_keyHandle, name);
            if (status != 0)
            {
                logger.Error("Unable to delete registry value {0}: {1}", name, status);
            }
            return status == 0;
        }

        public bool SetValue(string name, byte[] data, RegValueType type)
        {
            int status = OffregApi.SetValue(m_keyHandle, name, type, data, (uint)data.Length);
            if (status != 0)
            {
                logger.Error("Unable to set registry value {0}: {1}", name, status);
            }
            return status == 0;
        }

        public void Dispose()
        {
            // The root key's handle is the hive's, which RegistryHive closes.
            if (Parent != null && m_keyHandle != IntPtr.Zero)
            {
                OffregApi.CloseKey(m_keyHandle);
                m_keyHandle = IntPtr.Zero;
            }
        }
    }
}
