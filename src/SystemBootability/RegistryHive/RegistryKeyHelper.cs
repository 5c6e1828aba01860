/*
 * Converts the raw bytes of a registry value into a .NET object chosen by its value type: strings
 * from UTF-16, integers from four or eight bytes, and string arrays from double-null-terminated
 * lists. Binary and resource types are returned as raw bytes. The method reports success through
 * its return value and always sets the out argument, falling back to the original byte array when
 * a type is rejected or its bytes have the wrong shape.
 */
using System;
using SystemMigrator.Utils.OffregApi;

namespace SystemMigrator.SystemBootability.RegistryHive
{
    class RegistryKeyHelper
    {
        public const int SingleCharBytes = sizeof(char);
        public static System.Text.Encoding StringEncoding
        {
            get { return System.Text.Encoding.Unicode; }
        }

        public static bool TryConvertValueDataToObject(RegValueType type, byte[] data, out object parsedData)
        {
            bool parsedOk = false;
            // The input array itself is the default result, which binary, resource and every
            // failing case hand back.
            parsedData = data;

            switch (type)
            {
                case RegValueType.REG_NONE:
                {
                    parsedOk = false;
                    break;
                }
                case RegValueType.REG_SZ:
                case RegValueType.REG_EXPAND_SZ:
                case RegValueType.REG_LINK:
                {
                    // UTF-16 needs whole two-byte units, so an odd length such as 5 bytes is
                    // rejected.
                    if (0 != data.Length%sizeof (char))
                        parsedOk = false;
                    else
                    {
                        // eos counts bytes up to the first two-byte zero char, or to the end when
                        // there is none. For bytes 41 00 42 00 00 00, eos ends at 4 and decodes to
                        // "AB"; 41 00 42 00 decodes to "AB" as well.
                        int eos = 0;
                        // The length test runs first so data[eos + 1] is only read when a full
                        // unit remains.
                        while (data.Length >= eos + sizeof (char) && (0 != data[eos] || 0 != data[eos + 1]))
                            eos += sizeof (char); // Strings may lack the null terminator
                        parsedData = StringEncoding.GetString(data, 0, eos);
                        parsedOk = true;
                    }
                    break;
                }
                case RegValueType.REG_BINARY:
                {
                    parsedOk = true;
                    break;
                }
                case RegValueType.REG_DWORD:
                {
                    if (4 != data.Length)
                        parsedOk = false;
                    else
                    {
                        // BitConverter uses the machine's byte order; on a little-endian machine
                        // bytes 01 00 00 00 give 1.
                        parsedData = BitConverter.ToInt32(data, 0);
                        parsedOk = true;
                    }
                    break;
                }
                case RegValueType.REG_DWORD_BIG_ENDIAN:
                {
                    if (4 != data.Length)
                        parsedOk = false;
                    else
                    {
                        // Reverses the caller's array in place, so bytes 00 00 00 01 become 01 00
                        // 00 00 and read as 1 on a little-endian machine. The caller sees the
                        // reversed bytes afterwards.
                        Array.Reverse(data);
                        parsedData = BitConverter.ToInt32(data, 0);
                        parsedOk = true;
                    }
                    break;
                }
                case RegValueType.REG_MULTI_SZ:
                {
                    // Odd or empty lengths fail, and a single zero unit is the empty list.
                    // Anything else needs at least four bytes ending in four zeros, with the
                    // length test placed first so the trailing reads stay inside the array.
                    if (0 != data.Length%sizeof (char))
                        parsedOk = false;
                    else if (0 == data.Length)
                        parsedOk = false;
                    else if (data.Length == (sizeof (char)) && (0 == data[0] && 0 == data[1]))
                    {
                        // An empty multi sz value is an empty null terminated string
                        parsedData = new string[]{};
                        parsedOk = true;
                    }
                    else if (data.Length < 2 * sizeof (char) || 0 != data[data.Length - 4] || 0 != data[data.Length - 3] ||
                             0 != data[data.Length - 2] || 0 != data[data.Length - 1]) // Strings must be double null terminated
                        parsedOk = false;
                    else
                    {
                        // Cutting the final four zero bytes leaves strings joined by single nulls:
                        // 41 00 00 00 42 00 00 00 00 00 decodes as A, null, B and splits into A
                        // and B.
                        var str = StringEncoding.GetString(data, 0, data.Length - 4);
                        parsedData = str.Split('\0');
                        parsedOk = true;
                    }
                    break;
                }
                case RegValueType.REG_RESOURCE_LIST:
                case RegValueType.REG_FULL_RESOURCE_DESCRIPTOR:
                case RegValueType.REG_RESOURCE_REQUIREMENTS_LIST:
                {
                    parsedOk = true;
                    break;
                }
                case RegValueType.REG_QWORD:
                {
                    if (8 != data.Length)
                        parsedOk = false;
                    else
                    {
                        parsedData = BitConverter.ToInt64(data, 0);
                        parsedOk = true;
                    }
                    break;
                }
                default:
                {
                    // Types outside the listed cases fail but still return the raw bytes.
                    parsedOk = false;
                    break;
                }
            }

            return parsedOk;
        }
    }
}
