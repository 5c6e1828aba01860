/*
 * Models a disk partition for data-contract serialization. An abstract base holds the fields
 * common to every partition table, and one subclass each for GPT, MBR and raw partitions adds its
 * own fields. Each subclass constructor sets Type, whose setter is protected, so Type matches the
 * subclass for objects built through these constructors. Copy constructors chain to the base copy.
 * Each GPT and MBR ToString appends its own lines to the base text and ends with a separator line.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Runtime.Serialization;

namespace SystemMigrator.SystemInfo
{
    [DataContract(Name = "Partition")]
    public abstract class Partition
    {
        public enum PartitionType
        {
            MBR,
            GPT,
            RAW,
        }

        /// <summary>
        /// Sets every string to empty and MountPoints to an empty list, so a fresh instance gives
        /// ToString and the copy constructor no nulls. Type keeps the enum default, MBR, until a
        /// subclass constructor sets it.
        /// </summary>
        public Partition(UInt32 id)
        {
            Id = id;
            Letter = string.Empty;
            Label = string.Empty;
            VolumeName = string.Empty;
            FileSystem = string.Empty;
            MountPoints = new List<String>(); 
        }

        public Partition(Partition other)
        {
            this.Id = other.Id;
            this.StartOffset = other.StartOffset;
            this.Size = other.Size;
            this.Used = other.Used;
            this.Type = other.Type;
            this.Letter = other.Letter;
            this.Label = other.Label;
            this.VolumeName = other.VolumeName;
            this.FileSystem = other.FileSystem;
            this.IsBootable = other.IsBootable;
            // MountPoints gets a new list, so later changes to one partition's list leave the
            // other's alone. The strings inside it are shared references.
            this.MountPoints = new List<string>(other.MountPoints.Count);
            foreach (string mountPoint in other.MountPoints)
            {
                this.MountPoints.Add(mountPoint);
            }
        }



        /// <summary>
        /// The private setter fixes Id after construction in code, while DataContractSerializer can
        /// still fill it when reading.
        /// </summary>
        [DataMember]
        public UInt32 Id { get; private set; }

        [DataMember]
        public UInt64 StartOffset { get; set; }
        /// <summary>
        /// Size in bytes
        /// </summary>
        [DataMember]
        public UInt64 Size { get; set; }

        /// <summary>
        /// Used space in bytes
        /// </summary>
        [DataMember]
        public UInt64 Used { get; set; }

        /// <summary>
        /// Partition table type (MBR, GPT)
        /// </summary>
        [DataMember]
        public PartitionType Type { get; protected set; }

        /// <summary>
        /// Drive letter (C, D, F, ...)
        /// </summary>
        [DataMember]
        public String Letter { get; set; }

        /// <summary>
        /// Mount point (if any)
        /// </summary>
        [DataMember]
        public List<String> MountPoints { get; set; }

        /// <summary>
        /// Drive label (e.g. Boot, Recovery, etc)
        /// This field is important in case we need to create partition without drive letter assigned
        /// </summary>
        [DataMember]
        public String Label { get; set; }

        /// <summary>
        /// Unique volume name GUID (e.g. \\?\Volume{3adf46cf-67c4-11e6-895d-806e6f6e6963})
        /// Use to identify what partition the volume belongs to
        /// </summary>
        [DataMember]
        public String VolumeName { get; set; }

        /// <summary>
        /// Partition file system type in string, e.g. NTFS, FAT32, etc.
        /// </summary>
        [DataMember]
        public String FileSystem { get; set; }

        [DataMember]
        public Boolean IsBootable { get; set; }


        /// <summary>
        /// Overrides object.ToString, so string interpolation and NLog calls on a partition give
        /// these details; the derived classes override it again.
        /// </summary>
        public override String ToString()
        {
            // Each line starts with two tabs and ends with a newline. Numbers print in decimal, so
            // a 1 MiB partition gives the line Size: 1048576.
            var str = new StringBuilder();
            str.AppendFormat("\t\tId: {0}\n", Id);
            str.AppendFormat("\t\tSize: {0}\n", Size);
            str.AppendFormat("\t\tUsed: {0}\n", Used);
            str.AppendFormat("\t\tOffset: {0}\n", StartOffset);
            str.AppendFormat("\t\tType: {0}\n", Type.ToString());
            str.AppendFormat("\t\tVolume: {0}\n", VolumeName);
            str.AppendFormat("\t\tLetter: {0}\n", Letter);
            // Mount points are joined with a comma and a space, so A and B print as "A, B", and an
            // empty list prints nothing after the colon.
            str.AppendFormat("\t\tMount points: {0}\n", String.Join(", ", MountPoints));
            str.AppendFormat("\t\tLabel: {0}\n", Label);
            str.AppendFormat("\t\tFile system: {0}\n", FileSystem);
            str.AppendFormat("\t\tBootable: {0}\n", IsBootable);
 
            return str.ToString();
        }
    }


    [DataContract(Name = "PartitionGpt")]
    public class PartitionGpt : Partition
    {
        /// <summary>
        /// Bit values for GptAttributes: Required is bit 0 and the others are the top four bits, 63
        /// down to 60. Test one with a mask, as in (GptAttributes &amp;
        /// (UInt64)GptAttributesFlags.Hidden) != 0. The enum has no [Flags] attribute, so its
        /// ToString shows combined values as plain numbers.
        /// </summary>
        public enum GptAttributesFlags : UInt64
        {
            Required        = 0x0000000000000001,
            NoDriveLetter    = 0x8000000000000000,
            Hidden          = 0x4000000000000000,
            ShadowCopy      = 0x2000000000000000,
            ReadOnly        = 0x1000000000000000,
        };

        public PartitionGpt(UInt32 id) : base(id)
        {
            this.Type = Partition.PartitionType.GPT;
        }

        /// <summary>
        /// The Guid fields are copied by value, and GptName becomes a shared string reference.
        /// </summary>
        public PartitionGpt(PartitionGpt other) : base(other)
        {
            this.GptType = other.GptType;
            this.GptName = other.GptName;
            this.GptId = other.GptId;
            this.GptAttributes = other.GptAttributes;
        }


        [DataMember]
        public Guid GptType { get; set; }
        [DataMember]
        public Guid GptId { get; set; }
        [DataMember]
        public UInt64 GptAttributes { get; set; }
        [DataMember]
        public string GptName { get; set; }

        public override string ToString()
        {
            var str = new StringBuilder();
            str.Append(base.ToString());
            str.AppendFormat("\t\tGPT Name: {0}\n", GptName);
            str.AppendFormat("\t\tGPT Type: {0}\n", GptType);
            str.AppendFormat("\t\tGPT ID: {0}\n", GptId);
            // X16 pads to sixteen uppercase hex digits, so Required combined with NoDriveLetter
            // prints as 0x8000000000000001.
            str.AppendFormat("\t\tGPT Attributes:  0x{0:X16}\n", GptAttributes);
            str.Append("\t\t-------------------------\n");
            return str.ToString();
        }
    };



    [DataContract(Name = "PartitionMbr")]
    public class PartitionMbr : Partition
    {
        /// <summary>
        /// Type bytes that IsExtended treats as extended. The list is static, so all instances
        /// share it.
        /// </summary>
        private static List<byte> extendedPartitionsMbr = new List<byte>
            {
                0x05,
                0x0F,
                0x1F,
                0x3B,
                0x85,
                0x91,
                0x9B,
                0xC5,
                0xCF,
                0xD5,
                0xE1,
                0xE4
            };

        public PartitionMbr(UInt32 id) : base(id)
        {
            this.Type = Partition.PartitionType.MBR;
        }

        public PartitionMbr(PartitionMbr other) : base(other)
        {
            this.MbrType = other.MbrType;
            this.IsLogical = other.IsLogical;
        }

        [DataMember]
        public byte MbrType { get; set; }

        [DataMember]
        public Boolean IsLogical { get; set; }


        /// <summary>
        /// Returns true when MbrType is one of the bytes in extendedPartitionsMbr, found by a
        /// linear search over its twelve entries.
        /// </summary>
        public Boolean IsExtended()
        {
            return extendedPartitionsMbr.Contains(MbrType);
        }

        public override string ToString()
        {
            var str = new StringBuilder();
            str.Append(base.ToString());
            // MbrType prints in decimal, so a type byte of 0x0F shows as 15.
            str.AppendFormat("\t\tMBR Type: {0}\n", this.MbrType);
            str.AppendFormat("\t\tLogical: {0}\n", this.IsLogical);
            str.AppendFormat("\t\tExtended: {0}\n", this.IsExtended());
            str.Append("\t\t-------------------------\n");
            return str.ToString();
        }
    };


    
    
    /// <summary>
    /// Adds no fields and keeps the base ToString, so its output ends without the separator line
    /// that the GPT and MBR texts add.
    /// </summary>
    [DataContract(Name = "PartitionRaw")]
    public class PartitionRaw : Partition
    {
        public PartitionRaw(UInt32 id) : base(id)
        {
            this.Type = Partition.PartitionType.RAW;
        }

        public PartitionRaw(PartitionRaw other) : base(other)
        {
        }
    };
}
