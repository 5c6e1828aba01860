using System;

namespace SystemMigrator.SystemSetup
{
    /**
     * <summary>
     * Class encapsulating various enumerations possibilities
     * used by DiskPart function.
     * </summary>
     */
    public class DiskPartData
    {
        /**
         * <summary>
         * List of file systems supported by DiskPart.
         * MBR type limits options to NTFS, FAT32, EFI, FAT types,
         * GPT all but FAT.
         * </summary>
         * <see href="http://neosmart.net/wiki/diskpart/#create-partition">DISKPART REFERENCE (NeoSmart)</see>
         */
        public enum FileSystemType
        {
            /// <summary>
            /// Numbering starts at zero, so the order of these members fixes their underlying
            /// values; reordering changes any stored or compared integer.
            /// </summary>
            FAT = 0,
            FAT32,
            NTFS
        }

        /**
         * <summary>
         * List of disk format types.
         * </summary>
         */
        public enum DiskType
        {
            /// <summary>
            /// MBR is zero, so a default-initialised DiskType field or variable means MBR unless it
            /// is set.
            /// </summary>
            MBR = 0,
            GPT
        }

        /**
         * <summary>
         * List of MBR disk partition types.
         * This is where the type is set if not specified by the end user.
         * </summary>
         * <see href="http://technet.microsoft.com/en-us/library/cc938438.aspx">DiskPart Command-Line Options (MSDN)</see>
         */
        public enum MbrPartitionType : byte
        {
            /**
             * <summary>NTFS partition</summary>
             */
            NTFS = 7,

            /**
             * <summary>FAT32 partition</summary>
             */
            FAT32 = 11,

            /**
             * <summary>EFI partition</summary>
             * <notes>Type has to be explicitly set when creating partition in MBR style</notes>
             */
            EFI = 239
        }

        /**
         * <summary>
         * List of GPT disk partition types.
         * </summary>
         */
        public enum GptPartitionType
        {
            /// <summary>
            /// Members take consecutive values from zero; keep the order if these values are stored
            /// or passed on as integers.
            /// </summary>
            EFI = 0,
            MicrosoftReserved,
            BasicData,
            LDMMetadata,
            LDMData,
            Recovery,
            OEM
        }
    };
}
