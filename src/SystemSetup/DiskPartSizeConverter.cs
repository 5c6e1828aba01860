/*
 * Converts diskpart size text such as "100 MB" into bytes: the number before the first space is
 * parsed and multiplied by the unit's power of 1024, so "100 MB" gives 104,857,600. A missing
 * space, a non-numeric value or a unit not in the table throws, which the parser turns into
 * FormatException.
 */
using System;
using System.Collections.Generic;

namespace SystemMigrator.SystemSetup
{
    internal static class DiskPartSizeConverter
    {
        static Dictionary<string, ulong> m_multipliers = new Dictionary<string, ulong> {
            { "B",  1L },
            { "KB", 1024L },
            { "MB", 1048576L },
            { "GB", 1073741824L },
            { "TB", 1099511627776L },
            { "PB", 1125899906842624L },
            { "EB", 1152921504606846976L }
        };

        public static ulong Convert(string data)
        {
            ulong retval = UInt64.Parse(data.Split(' ')[0]);
            string multiplier = data.Split(' ')[1];
            retval *= m_multipliers[multiplier];
            return retval;
        }
    }
}
