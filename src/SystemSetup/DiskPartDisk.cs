namespace SystemMigrator.SystemSetup
{
    /**
     * <summary>
     * Class encapsulating disk data taken from list
     * </summary>
     */
    public class DiskPartDisk
    {
        // Encapsulated DISK information OUTPUT
        public string Name { get; private set; }
        public uint Id { get; private set; }
        public string Status { get; private set; }
        public ulong Size { get; private set; }
        public ulong Free { get; private set; }
        public bool IsSelected { get; private set; }
        public bool IsDynamic { get; private set; }
        public bool IsGpt { get; private set; }

        /**
         * <summary>
         * Parse disk from string input and create disk.
         * Each disk in input represented by single line.
         * </summary>
         * <param name="data">One line of input data</param>
         * <returns>Parsed disk as object</returns>
         */
        public static DiskPartDisk ParseFromString(string data)
        {
            // Expects one fixed-width row of the disk list; column offsets below follow the header
            // layout.
            DiskPartDisk disk = new DiskPartDisk();

            try
            {
                // Each column has fixed width, only star (*) is marker
                //   Disk ###  Status         Size     Free     Dyn  Gpt
                //   --------  -------------  -------  -------  ---  ---

                // (*) Is disk currently selected by focus ?
                disk.IsSelected = data[0] == '*';

                // Disk name and ID
                string nameAndId = data.Substring(2, 8);
                // Splitting on a single space works only if the name and number are one space
                // apart in the 8-character field.
                disk.Name = nameAndId.Split(' ')[0];
                // For a row such as "  Disk 1  ...", the field at 2..9 gives name "Disk" and id 1.
                disk.Id = uint.Parse(nameAndId.Split(' ')[1]);

                // Disk status as text
                disk.Status = data.Substring(12, 13).Trim();

                // Disk size
                string sizeStr = data.Substring(27, 7).Trim();
                disk.Size = DiskPartSizeConverter.Convert(sizeStr);

                // Available free size
                string freeStr = data.Substring(36, 7).Trim();
                disk.Free = DiskPartSizeConverter.Convert(freeStr);

                // Flags Dyn and GPT (read when * otherwise not defined!)
                // Sometimes they are empty! even when * ....
                if (data.Length > 46)
                {
                    // Any non-blank character in the Dyn column counts as set; a short line leaves
                    // the flag false.
                    disk.IsDynamic = data[46] != ' ';
                }
                else
                {
                    disk.IsDynamic = false;
                }

                if (data.Length > 51)
                {
                    disk.IsGpt = data[51] != ' ';
                }
                else
                {
                    disk.IsGpt = false;
                }
            }
            catch (System.Exception)
            {
                // Any index, parse or size error is reported as a FormatException and the original
                // exception is dropped.
                throw new System.FormatException("Unable to parse input data into valid Disk");
            }

            return disk;
        }
    }
}
