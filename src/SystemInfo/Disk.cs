/*
 * Describes one physical disk and its partitions as a serializable data contract. Partitions sit
 * in a dictionary keyed by partition Id and may be any of three Partition subtypes, which the
 * `KnownType` attributes register so the serializer can round-trip them. The copy constructor
 * rebuilds that dictionary with new partition objects. `Used` totals space on lettered partitions
 * only, and `GetPartitionByOffset` maps a byte offset back to the partition that contains it.
 */
using System;
using System.Runtime.Serialization;
using System.Collections.Generic;
using System.Linq;

namespace SystemMigrator.SystemInfo
{
    /// <summary>
    /// `DataContractSerializer` does not run constructors, so after deserialization any property
    /// missing from the data stays null or zero instead of taking the empty defaults set below.
    /// </summary>
    [KnownType(typeof(PartitionMbr))]
    [KnownType(typeof(PartitionGpt))]
    [KnownType(typeof(PartitionRaw))]
    [DataContract(Name = "Disk")]
    public class Disk
    {
        public Disk(uint id)
        {
            Id = id;
            Model = string.Empty;
            SerialNumber = string.Empty;
            DeviceInstancePath = string.Empty;
            Type = string.Empty;
            VendorId = string.Empty;
            ProductId = string.Empty;
            RevisionId = string.Empty;
            PartitionTable = new Dictionary<uint, Partition>();
        }

        /// <summary>
        /// Strings are shared as-is because they are immutable. Each partition is duplicated, so
        /// changing a partition of the copy leaves `other`'s partitions untouched.
        /// </summary>
        public Disk(Disk other)
        {
            Id = other.Id;
            Model = other.Model;
            SerialNumber = other.SerialNumber;
            DeviceInstancePath = other.DeviceInstancePath;
            Type = other.Type;
            Size = other.Size;
            VendorId = other.VendorId;
            ProductId = other.ProductId;
            RevisionId = other.RevisionId;
            SectorSize = other.SectorSize;
            SATASupportedSpeed = other.SATASupportedSpeed;
            SATACurrentSpeed = other.SATACurrentSpeed;
            PartitionFormatStyle = other.PartitionFormatStyle;

            PartitionTable = new Dictionary<uint, Partition>();

            foreach (Partition partition in other.PartitionTable.Values)
            {
                Partition newPartition = null;

                // The subtype constructor is chosen from the Type tag, and the cast follows that
                // tag. Any Type other than GPT or MBR is handled as `PartitionRaw`.
                if (partition.Type == Partition.PartitionType.GPT)
                {
                    newPartition = new PartitionGpt((PartitionGpt)partition);
                }
                else if (partition.Type == Partition.PartitionType.MBR)
                {
                    newPartition = new PartitionMbr((PartitionMbr)partition);
                }
                else
                {
                    newPartition = new PartitionRaw((PartitionRaw)partition);
                }

                // Entries are keyed by `partition.Id`, not by the source dictionary's key. `Add`
                // throws `ArgumentException` if two partitions share an Id.
                this.PartitionTable.Add(partition.Id, newPartition);
            }
        }


        /// <summary>
        /// These are bit flags, so one value can hold several generations. For example, 0x3 prints
        /// as "Gen1_150MB, Gen2_300MB" in `ToString`.
        /// </summary>
        [Flags]
        public enum SATASpeed : byte
        {
            NotAvailable = 0,
            Gen1_150MB = 0x1,
            Gen2_300MB = 0x2,
            Gen3_600MB = 0x4
        };

        public enum PartitionStyle
        {
            MBR,
            GPT,
            RAW
        }

        [DataMember()]
        public uint Id { get; private set; }
        [DataMember()]
        public string Model { get; set; }
        [DataMember()]
        public string SerialNumber { get; set; }
        [DataMember()]
        public string DeviceInstancePath { get; set; }
        [DataMember()]
        public string Type { get; set; }
        [DataMember()]
        public ulong Size { get; set; }
        [DataMember()]
        public string VendorId { get; set; }
        [DataMember()]
        public string ProductId { get; set; }
        [DataMember()]
        public string RevisionId { get; set; }
        [DataMember()]
        public uint SectorSize { get; set; }
        [DataMember()]
        public SATASpeed SATASupportedSpeed { get; set; }
        [DataMember()]
        public SATASpeed SATACurrentSpeed { get; set; }
        [DataMember()]
        public PartitionStyle PartitionFormatStyle { get; set; }
        [DataMember()]
        public Dictionary<uint, Partition> PartitionTable { get; set; }

        /// <summary>
        /// Sums `Used` over partitions with a non-empty `Letter`, starting from 0. Lettered
        /// partitions using 10 and 5 plus an unlettered one using 3 give 15. This property is not a
        /// `DataMember`, so it is never serialized.
        /// </summary>
        public ulong Used => PartitionTable.Values.Where(x => !string.IsNullOrEmpty(x.Letter)).Aggregate<Partition, ulong>(0, (current, partition) => current + partition.Used);

        /// <summary>
        /// Returns the first partition, in dictionary order, whose range [`StartOffset`,
        /// `StartOffset` + `Size`) contains `addressOffset`, or null if none does. MBR partitions
        /// whose `IsExtended()` returns true are skipped. Example: `StartOffset` 1048576 with
        /// `Size` 2048 matches offsets 1048576 through 1050623, but not 1050624.
        /// </summary>
        public Partition GetPartitionByOffset(ulong addressOffset)
        {
            Partition result = null;

            foreach (var partition in PartitionTable.Values)
            {
                if (partition.Type == Partition.PartitionType.MBR && ((PartitionMbr)partition).IsExtended())
                {
                    continue;
                }

                if (addressOffset >= partition.StartOffset &&
                    addressOffset < (partition.StartOffset + partition.Size))
                {
                    result = partition;
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Builds a multi-line dump in which each line ends with \n, followed by each partition's
        /// own `ToString` text.
        /// </summary>
        public override string ToString()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.AppendFormat("Disk {0} details:\n", Id);
            sb.AppendFormat("\tModel: {0}\n", Model);
            sb.AppendFormat("\tSerial: {0}\n", SerialNumber);
            sb.AppendFormat("\tFirmware: {0}\n", RevisionId);
            sb.AppendFormat("\tType: {0}\n", Type);
            sb.AppendFormat("\tSize: {0}\n", Size);
            sb.AppendFormat("\tSpeed: {0} [Supported {1}]\n", SATACurrentSpeed, SATASupportedSpeed);
            sb.AppendFormat("\tInstancePath: {0}\n", DeviceInstancePath);
            sb.AppendFormat("\tFormat style: {0}\n", PartitionFormatStyle);
            sb.Append("\tPartition table:\n");
            foreach (Partition partition in PartitionTable.Values)
            {
                sb.Append(partition.ToString());
            }

            return sb.ToString();
        }
    }
}
