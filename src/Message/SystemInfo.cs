/*
 * SystemInfo carries a list of drives, and each DriveInfo describes one drive through identity
 * strings, a byte size, two SATA speed numbers, a partition-style enum and its own list of
 * PartitionInfo messages. Both classes follow one pattern: properties hold field values with "" or
 * 0 as the unset state, WriteTo emits only non-default fields in field-number order, CalculateSize
 * predicts exactly those bytes, and MergeFrom(CodedInputStream) reads them back by tag. A parse
 * goes through the static Parser, which creates an empty instance and lets MergeFrom fill it.
 * Descriptors come from SystemInfoReflection, with DriveInfo found by index under SystemInfo's
 * descriptor.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace SystemMigrator.Message {

  #pragma warning disable 1591, 0612, 3021
  #region Messages
  public sealed partial class SystemInfo : pb::IMessage<SystemInfo> {
    /// <summary>
    /// One parser is shared by every caller. Its factory makes a fresh empty SystemInfo for each
    /// parse, so two parsed messages never share a drive list.
    /// </summary>
    private static readonly pb::MessageParser<SystemInfo> _parser = new pb::MessageParser<SystemInfo>(() => new SystemInfo());

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<SystemInfo> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // MessageTypes[0] ties SystemInfo to the first message in the SystemInfoReflection
      // descriptor. DriveInfo.Descriptor reads NestedTypes[0] from this result, so reordering the
      // declared messages or nested types there changes what both properties return.
      get { return global::SystemMigrator.Message.SystemInfoReflection.Descriptor.MessageTypes[0]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      // Lets code that holds only an IMessage, such as JsonFormatter in ToString, reach the same
      // static descriptor.
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SystemInfo() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SystemInfo(SystemInfo other) : this() {
      // Only the list needs handling. RepeatedField.Clone gives the copy a list of its own, so
      // adding or removing drives on the copy leaves this message's list unchanged.
      drives_ = other.drives_.Clone();
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SystemInfo Clone() {
      return new SystemInfo(this);
    }

    /// <summary>Field number for the "Drives" field.</summary>
    public const int DrivesFieldNumber = 1;
    /// <summary>
    /// Tag 10 is field 1 with wire type 2, that is 1 &lt;&lt; 3 | 2. Drives are written one record
    /// each, as tag, length and body, so three drives give three tag-10 records and an empty list
    /// writes nothing at all.
    /// </summary>
    private static readonly pb::FieldCodec<global::SystemMigrator.Message.SystemInfo.Types.DriveInfo> _repeated_drives_codec
        = pb::FieldCodec.ForMessage(10, global::SystemMigrator.Message.SystemInfo.Types.DriveInfo.Parser);
    /// <summary>
    /// Readonly and created with the message, so Drives is never null. Callers change its contents
    /// through the returned list but cannot swap in another list.
    /// </summary>
    private readonly pbc::RepeatedField<global::SystemMigrator.Message.SystemInfo.Types.DriveInfo> drives_ = new pbc::RepeatedField<global::SystemMigrator.Message.SystemInfo.Types.DriveInfo>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::SystemMigrator.Message.SystemInfo.Types.DriveInfo> Drives {
      get { return drives_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      // Any argument that is not a SystemInfo becomes null through "as" and so compares unequal.
      return Equals(other as SystemInfo);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(SystemInfo other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // RepeatedField equality needs the same count and equal drives position by position, so the
      // same drives in a different order compare unequal.
      if(!drives_.Equals(other.drives_)) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // The list hash is built from the drives, so two messages that Equals treats as equal get
      // the same hash.
      hash ^= drives_.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      // Gives a JSON rendering of every drive for logs and debugging. It is not meant to be parsed
      // back.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      drives_.WriteTo(output, _repeated_drives_codec);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      // For each drive the total adds one tag byte, the length varint and that drive's
      // CalculateSize. An empty list adds 0, so a SystemInfo with no drives serialises to zero
      // bytes.
      size += drives_.CalculateSize(_repeated_drives_codec);
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(SystemInfo other) {
      // A null source is ignored rather than throwing.
      if (other == null) {
        return;
      }
      // Drives from other are appended after the existing ones. Nothing is replaced or
      // de-duplicated, so merging two equal messages lists every drive twice.
      drives_.Add(other.drives_);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of the input or of the enclosing length limit, and that ends
      // the loop.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Tags other than 10 are skipped and not stored anywhere, so a field this class does
            // not know is lost when a message is parsed and written again.
            input.SkipLastField();
            break;
          case 10: {
            // Each tag-10 record appends one drive, so drives come back in the order written.
            // Parsing into a message that already has drives extends its list.
            drives_.AddEntriesFrom(input, _repeated_drives_codec);
            break;
          }
        }
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static partial class Types {
      public sealed partial class DriveInfo : pb::IMessage<DriveInfo> {
        /// <summary>
        /// As for SystemInfo, one shared parser whose factory yields a new empty DriveInfo per
        /// parse. The drives codec in SystemInfo uses this parser for each element.
        /// </summary>
        private static readonly pb::MessageParser<DriveInfo> _parser = new pb::MessageParser<DriveInfo>(() => new DriveInfo());

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static pb::MessageParser<DriveInfo> Parser { get { return _parser; } }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static pbr::MessageDescriptor Descriptor {
          // NestedTypes[0] makes DriveInfo the first type nested in SystemInfo's descriptor.
          // Resolving it goes through SystemInfo.Descriptor and so through SystemInfoReflection.
          get { return global::SystemMigrator.Message.SystemInfo.Descriptor.NestedTypes[0]; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        pbr::MessageDescriptor pb::IMessage.Descriptor {
          get { return Descriptor; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public DriveInfo() {
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public DriveInfo(DriveInfo other) : this() {
          // C# strings are immutable, so copying the string references is enough for the scalar
          // fields. partitions_ is the one field that needs its own cloned list.
          driveID_ = other.driveID_;
          model_ = other.model_;
          serial_ = other.serial_;
          deviceInstancePath_ = other.deviceInstancePath_;
          type_ = other.type_;
          size_ = other.size_;
          vendorId_ = other.vendorId_;
          productId_ = other.productId_;
          revisionId_ = other.revisionId_;
          partitions_ = other.partitions_.Clone();
          firmwareVersion_ = other.firmwareVersion_;
          warrantyInfo_ = other.warrantyInfo_;
          sATASupportedSpeed_ = other.sATASupportedSpeed_;
          sATACurrentSpeed_ = other.sATACurrentSpeed_;
          partitionFormatStyle_ = other.partitionFormatStyle_;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public DriveInfo Clone() {
          return new DriveInfo(this);
        }

        /// <summary>Field number for the "DriveID" field.</summary>
        public const int DriveIDFieldNumber = 1;
        private uint driveID_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public uint DriveID {
          get { return driveID_; }
          set {
            driveID_ = value;
          }
        }

        /// <summary>Field number for the "Model" field.</summary>
        public const int ModelFieldNumber = 2;
        /// <summary>
        /// Starts as "", and the setter's CheckNotNull rejects null with ArgumentNullException, so
        /// every string field here is non-null. WriteTo, CalculateSize, GetHashCode and MergeFrom
        /// rely on that when they read Length without a check. Assign "" to clear a string field.
        /// </summary>
        private string model_ = "";
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public string Model {
          get { return model_; }
          set {
            model_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
          }
        }

        /// <summary>Field number for the "Serial" field.</summary>
        public const int SerialFieldNumber = 3;
        private string serial_ = "";
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public string Serial {
          get { return serial_; }
          set {
            serial_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
          }
        }

        /// <summary>Field number for the "DeviceInstancePath" field.</summary>
        public const int DeviceInstancePathFieldNumber = 4;
        private string deviceInstancePath_ = "";
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public string DeviceInstancePath {
          get { return deviceInstancePath_; }
          set {
            deviceInstancePath_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
          }
        }

        /// <summary>Field number for the "Type" field.</summary>
        public const int TypeFieldNumber = 5;
        private string type_ = "";
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public string Type {
          get { return type_; }
          set {
            type_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
          }
        }

        /// <summary>Field number for the "Size" field.</summary>
        public const int SizeFieldNumber = 6;
        /// <summary>
        /// Held as ulong and written as a plain varint, so any value up to 2^64 - 1 fits. 0 is the
        /// unset state and is not written.
        /// </summary>
        private ulong size_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public ulong Size {
          get { return size_; }
          set {
            size_ = value;
          }
        }

        /// <summary>Field number for the "VendorId" field.</summary>
        public const int VendorIdFieldNumber = 7;
        private string vendorId_ = "";
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public string VendorId {
          get { return vendorId_; }
          set {
            vendorId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
          }
        }

        /// <summary>Field number for the "ProductId" field.</summary>
        public const int ProductIdFieldNumber = 8;
        private string productId_ = "";
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public string ProductId {
          get { return productId_; }
          set {
            productId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
          }
        }

        /// <summary>Field number for the "RevisionId" field.</summary>
        public const int RevisionIdFieldNumber = 9;
        private string revisionId_ = "";
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public string RevisionId {
          get { return revisionId_; }
          set {
            revisionId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
          }
        }

        /// <summary>Field number for the "Partitions" field.</summary>
        public const int PartitionsFieldNumber = 10;
        /// <summary>
        /// Tag 82 is field 10 with wire type 2, that is 10 &lt;&lt; 3 | 2. Every field number in
        /// DriveInfo is 15 or less, so each tag fits in one byte. A field 16 would give 16 &lt;&lt;
        /// 3 = 128 and need a two-byte tag, so the "1 +" in CalculateSize would not hold for it.
        /// </summary>
        private static readonly pb::FieldCodec<global::SystemMigrator.Message.PartitionInfo> _repeated_partitions_codec
            = pb::FieldCodec.ForMessage(82, global::SystemMigrator.Message.PartitionInfo.Parser);
        /// <summary>
        /// Readonly like SystemInfo's drive list, so Partitions is never null and changes go
        /// through the returned list.
        /// </summary>
        private readonly pbc::RepeatedField<global::SystemMigrator.Message.PartitionInfo> partitions_ = new pbc::RepeatedField<global::SystemMigrator.Message.PartitionInfo>();
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public pbc::RepeatedField<global::SystemMigrator.Message.PartitionInfo> Partitions {
          get { return partitions_; }
        }

        /// <summary>Field number for the "FirmwareVersion" field.</summary>
        public const int FirmwareVersionFieldNumber = 11;
        private string firmwareVersion_ = "";
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public string FirmwareVersion {
          get { return firmwareVersion_; }
          set {
            firmwareVersion_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
          }
        }

        /// <summary>Field number for the "WarrantyInfo" field.</summary>
        public const int WarrantyInfoFieldNumber = 12;
        private string warrantyInfo_ = "";
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public string WarrantyInfo {
          get { return warrantyInfo_; }
          set {
            warrantyInfo_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
          }
        }

        /// <summary>Field number for the "SATASupportedSpeed" field.</summary>
        public const int SATASupportedSpeedFieldNumber = 13;
        private uint sATASupportedSpeed_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public uint SATASupportedSpeed {
          get { return sATASupportedSpeed_; }
          set {
            sATASupportedSpeed_ = value;
          }
        }

        /// <summary>Field number for the "SATACurrentSpeed" field.</summary>
        public const int SATACurrentSpeedFieldNumber = 14;
        private uint sATACurrentSpeed_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public uint SATACurrentSpeed {
          get { return sATACurrentSpeed_; }
          set {
            sATACurrentSpeed_ = value;
          }
        }

        /// <summary>Field number for the "PartitionFormatStyle" field.</summary>
        public const int PartitionFormatStyleFieldNumber = 15;
        /// <summary>
        /// Starts at 0, which is Mbr. A drive whose style was never set and a drive set to Mbr are
        /// therefore the same state, and neither writes field 15.
        /// </summary>
        private global::SystemMigrator.Message.SystemInfo.Types.DriveInfo.Types.PartitionStyle partitionFormatStyle_ = 0;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public global::SystemMigrator.Message.SystemInfo.Types.DriveInfo.Types.PartitionStyle PartitionFormatStyle {
          get { return partitionFormatStyle_; }
          set {
            partitionFormatStyle_ = value;
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override bool Equals(object other) {
          return Equals(other as DriveInfo);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool Equals(DriveInfo other) {
          if (ReferenceEquals(other, null)) {
            return false;
          }
          if (ReferenceEquals(other, this)) {
            return true;
          }
          // Fields are compared in field-number order, and the first difference returns false.
          // Strings use ordinal ==, so "abc" and "ABC" differ, and partitions must match in count
          // and order.
          if (DriveID != other.DriveID) return false;
          if (Model != other.Model) return false;
          if (Serial != other.Serial) return false;
          if (DeviceInstancePath != other.DeviceInstancePath) return false;
          if (Type != other.Type) return false;
          if (Size != other.Size) return false;
          if (VendorId != other.VendorId) return false;
          if (ProductId != other.ProductId) return false;
          if (RevisionId != other.RevisionId) return false;
          if(!partitions_.Equals(other.partitions_)) return false;
          if (FirmwareVersion != other.FirmwareVersion) return false;
          if (WarrantyInfo != other.WarrantyInfo) return false;
          if (SATASupportedSpeed != other.SATASupportedSpeed) return false;
          if (SATACurrentSpeed != other.SATACurrentSpeed) return false;
          if (PartitionFormatStyle != other.PartitionFormatStyle) return false;
          return true;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override int GetHashCode() {
          int hash = 1;
          // Only non-default values contribute, matching the skips in WriteTo. partitions_ is
          // XORed in unconditionally, since its hash is built from the elements it holds.
          if (DriveID != 0) hash ^= DriveID.GetHashCode();
          if (Model.Length != 0) hash ^= Model.GetHashCode();
          if (Serial.Length != 0) hash ^= Serial.GetHashCode();
          if (DeviceInstancePath.Length != 0) hash ^= DeviceInstancePath.GetHashCode();
          if (Type.Length != 0) hash ^= Type.GetHashCode();
          if (Size != 0UL) hash ^= Size.GetHashCode();
          if (VendorId.Length != 0) hash ^= VendorId.GetHashCode();
          if (ProductId.Length != 0) hash ^= ProductId.GetHashCode();
          if (RevisionId.Length != 0) hash ^= RevisionId.GetHashCode();
          hash ^= partitions_.GetHashCode();
          if (FirmwareVersion.Length != 0) hash ^= FirmwareVersion.GetHashCode();
          if (WarrantyInfo.Length != 0) hash ^= WarrantyInfo.GetHashCode();
          if (SATASupportedSpeed != 0) hash ^= SATASupportedSpeed.GetHashCode();
          if (SATACurrentSpeed != 0) hash ^= SATACurrentSpeed.GetHashCode();
          if (PartitionFormatStyle != 0) hash ^= PartitionFormatStyle.GetHashCode();
          return hash;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override string ToString() {
          return pb::JsonFormatter.ToDiagnosticString(this);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void WriteTo(pb::CodedOutputStream output) {
          // Every field at its default (0, "" or Mbr) is skipped, costs nothing on the wire and
          // reads back as that same default.
          if (DriveID != 0) {
            // 8 is field 1 with wire type 0, that is 1 << 3 | 0. Strings use wire type 2, so
            // fields 2 to 5 get 18, 26, 34 and 42, while Size, field 6 as a varint, gets 48.
            output.WriteRawTag(8);
            output.WriteUInt32(DriveID);
          }
          if (Model.Length != 0) {
            output.WriteRawTag(18);
            output.WriteString(Model);
          }
          if (Serial.Length != 0) {
            output.WriteRawTag(26);
            output.WriteString(Serial);
          }
          if (DeviceInstancePath.Length != 0) {
            output.WriteRawTag(34);
            output.WriteString(DeviceInstancePath);
          }
          if (Type.Length != 0) {
            output.WriteRawTag(42);
            output.WriteString(Type);
          }
          if (Size != 0UL) {
            output.WriteRawTag(48);
            output.WriteUInt64(Size);
          }
          if (VendorId.Length != 0) {
            output.WriteRawTag(58);
            output.WriteString(VendorId);
          }
          if (ProductId.Length != 0) {
            output.WriteRawTag(66);
            output.WriteString(ProductId);
          }
          if (RevisionId.Length != 0) {
            output.WriteRawTag(74);
            output.WriteString(RevisionId);
          }
          // Placed between RevisionId and FirmwareVersion to keep field-number order. Each
          // partition becomes its own tag-82 record with its length.
          partitions_.WriteTo(output, _repeated_partitions_codec);
          if (FirmwareVersion.Length != 0) {
            output.WriteRawTag(90);
            output.WriteString(FirmwareVersion);
          }
          if (WarrantyInfo.Length != 0) {
            output.WriteRawTag(98);
            output.WriteString(WarrantyInfo);
          }
          if (SATASupportedSpeed != 0) {
            output.WriteRawTag(104);
            output.WriteUInt32(SATASupportedSpeed);
          }
          if (SATACurrentSpeed != 0) {
            output.WriteRawTag(112);
            output.WriteUInt32(SATACurrentSpeed);
          }
          // The enum goes out as its int value. Gpt writes tag 120 and then the byte 1, while Mbr
          // is 0 and writes nothing.
          if (PartitionFormatStyle != 0) {
            output.WriteRawTag(120);
            output.WriteEnum((int) PartitionFormatStyle);
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int CalculateSize() {
          // Each branch mirrors one in WriteTo and must stay in step with it, because the length
          // written before this drive inside SystemInfo comes from this method.
          int size = 0;
          if (DriveID != 0) {
            size += 1 + pb::CodedOutputStream.ComputeUInt32Size(DriveID);
          }
          if (Model.Length != 0) {
            // ComputeStringSize counts the length varint plus the UTF-8 bytes. A Model of "ABC"
            // costs 1 tag byte, 1 length byte and 3 data bytes, 5 in all.
            size += 1 + pb::CodedOutputStream.ComputeStringSize(Model);
          }
          if (Serial.Length != 0) {
            size += 1 + pb::CodedOutputStream.ComputeStringSize(Serial);
          }
          if (DeviceInstancePath.Length != 0) {
            size += 1 + pb::CodedOutputStream.ComputeStringSize(DeviceInstancePath);
          }
          if (Type.Length != 0) {
            size += 1 + pb::CodedOutputStream.ComputeStringSize(Type);
          }
          if (Size != 0UL) {
            // A Size of 500,107,862,016 lies between 2^38 and 2^39, so it needs 39 bits and
            // therefore 6 varint bytes of 7 bits each. With its tag the field takes 7 bytes.
            size += 1 + pb::CodedOutputStream.ComputeUInt64Size(Size);
          }
          if (VendorId.Length != 0) {
            size += 1 + pb::CodedOutputStream.ComputeStringSize(VendorId);
          }
          if (ProductId.Length != 0) {
            size += 1 + pb::CodedOutputStream.ComputeStringSize(ProductId);
          }
          if (RevisionId.Length != 0) {
            size += 1 + pb::CodedOutputStream.ComputeStringSize(RevisionId);
          }
          // Adds, for each partition, one tag byte, the length varint and that partition's own
          // size. With no partitions it adds 0.
          size += partitions_.CalculateSize(_repeated_partitions_codec);
          if (FirmwareVersion.Length != 0) {
            size += 1 + pb::CodedOutputStream.ComputeStringSize(FirmwareVersion);
          }
          if (WarrantyInfo.Length != 0) {
            size += 1 + pb::CodedOutputStream.ComputeStringSize(WarrantyInfo);
          }
          if (SATASupportedSpeed != 0) {
            size += 1 + pb::CodedOutputStream.ComputeUInt32Size(SATASupportedSpeed);
          }
          if (SATACurrentSpeed != 0) {
            size += 1 + pb::CodedOutputStream.ComputeUInt32Size(SATACurrentSpeed);
          }
          if (PartitionFormatStyle != 0) {
            // ComputeEnumSize sizes the int as a varint. Gpt and Raw each take one byte, so the
            // field costs 2.
            size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) PartitionFormatStyle);
          }
          return size;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void MergeFrom(DriveInfo other) {
          if (other == null) {
            return;
          }
          // Only non-default values in other overwrite fields here. A 0 or "" in other never
          // clears a value this drive already has.
          if (other.DriveID != 0) {
            DriveID = other.DriveID;
          }
          if (other.Model.Length != 0) {
            Model = other.Model;
          }
          if (other.Serial.Length != 0) {
            Serial = other.Serial;
          }
          if (other.DeviceInstancePath.Length != 0) {
            DeviceInstancePath = other.DeviceInstancePath;
          }
          if (other.Type.Length != 0) {
            Type = other.Type;
          }
          if (other.Size != 0UL) {
            Size = other.Size;
          }
          if (other.VendorId.Length != 0) {
            VendorId = other.VendorId;
          }
          if (other.ProductId.Length != 0) {
            ProductId = other.ProductId;
          }
          if (other.RevisionId.Length != 0) {
            RevisionId = other.RevisionId;
          }
          // Partitions are appended, not replaced, so merging the same drive twice lists each
          // partition twice.
          partitions_.Add(other.partitions_);
          if (other.FirmwareVersion.Length != 0) {
            FirmwareVersion = other.FirmwareVersion;
          }
          if (other.WarrantyInfo.Length != 0) {
            WarrantyInfo = other.WarrantyInfo;
          }
          if (other.SATASupportedSpeed != 0) {
            SATASupportedSpeed = other.SATASupportedSpeed;
          }
          if (other.SATACurrentSpeed != 0) {
            SATACurrentSpeed = other.SATACurrentSpeed;
          }
          if (other.PartitionFormatStyle != 0) {
            PartitionFormatStyle = other.PartitionFormatStyle;
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void MergeFrom(pb::CodedInputStream input) {
          uint tag;
          // A scalar tag overwrites, so if one appears twice the last value wins, even a 0 or "",
          // unlike MergeFrom(DriveInfo). Tag 82 appends one partition per record.
          while ((tag = input.ReadTag()) != 0) {
            switch(tag) {
              default:
                input.SkipLastField();
                break;
              case 8: {
                DriveID = input.ReadUInt32();
                break;
              }
              case 18: {
                Model = input.ReadString();
                break;
              }
              case 26: {
                Serial = input.ReadString();
                break;
              }
              case 34: {
                DeviceInstancePath = input.ReadString();
                break;
              }
              case 42: {
                Type = input.ReadString();
                break;
              }
              case 48: {
                Size = input.ReadUInt64();
                break;
              }
              case 58: {
                VendorId = input.ReadString();
                break;
              }
              case 66: {
                ProductId = input.ReadString();
                break;
              }
              case 74: {
                RevisionId = input.ReadString();
                break;
              }
              case 82: {
                partitions_.AddEntriesFrom(input, _repeated_partitions_codec);
                break;
              }
              case 90: {
                FirmwareVersion = input.ReadString();
                break;
              }
              case 98: {
                WarrantyInfo = input.ReadString();
                break;
              }
              case 104: {
                SATASupportedSpeed = input.ReadUInt32();
                break;
              }
              case 112: {
                SATACurrentSpeed = input.ReadUInt32();
                break;
              }
              case 120: {
                // ReadEnum's int is cast directly to PartitionStyle, so a number with no matching
                // member is stored as that number and written back unchanged by WriteTo.
                partitionFormatStyle_ = (global::SystemMigrator.Message.SystemInfo.Types.DriveInfo.Types.PartitionStyle) input.ReadEnum();
                break;
              }
            }
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static partial class Types {
          public enum SATASpeed {
            [pbr::OriginalName("NOT_AVAILABLE")] NotAvailable = 0,
            [pbr::OriginalName("GEN1_150MB")] Gen1150Mb = 1,
            [pbr::OriginalName("GEN2_300MB")] Gen2300Mb = 2,
            [pbr::OriginalName("GEN3_600MB")] Gen3600Mb = 4,
          }

          /// <summary>
          /// Mbr is 0 and so doubles as the default, which WriteTo does not write.
          /// </summary>
          public enum PartitionStyle {
            [pbr::OriginalName("MBR")] Mbr = 0,
            [pbr::OriginalName("GPT")] Gpt = 1,
            [pbr::OriginalName("RAW")] Raw = 2,
          }

        }

      }

    }
    #endregion

  }

  #endregion Designer generated code
}
