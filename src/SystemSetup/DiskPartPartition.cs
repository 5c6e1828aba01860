/*
 * Turns one row of diskpart's partition table into an object by reading fixed character columns.
 * ParseFromString is the only place the properties are set. Every failure, whether a short line, a
 * bad number or an unknown size unit, is rethrown as FormatException, which ListPartition catches
 * to skip the row.
 */
using System;

namespace SystemMigrator.SystemSetup
{
    public class DiskPartPartition
    {
        public string Name { get; private set; }
        public uint Id { get; private set; }
        public string Type { get; private set; }
        public ulong Size { get; private set; }
        public ulong Offset { get; private set; }
        public bool IsSelected { get; private set; }

        public static DiskPartPartition ParseFromString(string data)
        {
            DiskPartPartition retval = new DiskPartPartition();
            try
            {
                retval.IsSelected = (data[0] == '*');

                // Columns 2 to 14 hold name and number. "Partition 1  " splits on spaces into
                // "Partition" and "1", giving Id 1.
                string partitionName = data.Substring(2, 13);
                retval.Name = partitionName.Split(' ')[0];
                retval.Id = UInt32.Parse(partitionName.Split(' ')[1]);

                retval.Type = data.Substring(17, 16).Trim();

                string size = data.Substring(35, 7).Trim();
                retval.Size = DiskPartSizeConverter.Convert(size);
                string offset = data.Substring(44, 7).Trim();
                retval.Offset = DiskPartSizeConverter.Convert(offset);
            }
            catch (Exception)
            {
                throw new FormatException("Unable to parse input data into valid Partition");
            }
            return retval;
        }
    }
}
