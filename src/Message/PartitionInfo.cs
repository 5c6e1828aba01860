/*
 * Defines PartitionInfo, a flat record of sixteen fields: three 64-bit numbers named Offset, Size
 * and Used, an Mbr/Gpt/Raw type, several names and GPT/MBR details, and two flags, plus its
 * descriptor. The message appears as field 3 inside PartitionCreate and PartitionFormat, whose
 * reflection classes depend on PartitionInfoReflection's descriptor. Strings start as empty
 * strings and every string setter rejects null, so Equals, GetHashCode and the serializers can
 * test Length without null checks. Zero, false and empty values are treated as absent by WriteTo,
 * CalculateSize and MergeFrom alike.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace SystemMigrator.Message {

  public static class PartitionInfoReflection {

    #region Descriptor
    /// <summary>
    /// Null until the static constructor has run, which C# guarantees before Descriptor is first
    /// read.
    /// </summary>
    private static pbr::FileDescriptor descriptor;
    public static pbr::FileDescriptor Descriptor {
      get { return descriptor; }
    }

    /// <summary>
    /// Builds the descriptor once. The empty dependency array means it refers to no other message
    /// file.
    /// </summary>
    static PartitionInfoReflection() {
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "ChNQYXJ0aXRpb25JbmZvLnByb3RvEhZTeXN0ZW1NaWdyYXRvci5NZXNzYWdl",
            "Iv0CCg1QYXJ0aXRpb25JbmZvEgoKAklkGAEgASgNEg4KBk9mZnNldBgCIAEo",
            "BBIMCgRTaXplGAMgASgEEgwKBFVzZWQYBCABKAQSQQoEVHlwZRgFIAEoDjIz",
            "LlN5c3RlbU1pZ3JhdG9yLk1lc3NhZ2UuUGFydGl0aW9uSW5mby5QYXJ0aXRp",
            "b25UeXBlEg0KBUxhYmVsGAYgASgJEg4KBkxldHRlchgHIAEoCRISCgpWb2x1",
            "bWVOYW1lGAggASgJEhIKCkZpbGVTeXN0ZW0YDiABKAkSEgoKSXNCb290YWJs",
            "ZRgPIAEoCBIPCgdHcHRUeXBlGAkgASgJEg0KBUdwdElkGAogASgJEhUKDUdw",
            "dEF0dHJpYnV0ZXMYCyABKAQSDwoHR3B0TmFtZRgMIAEoCRIPCgdNYnJUeXBl",
            "GA0gASgNEhEKCUlzTG9naWNhbBgQIAEoCCIqCg1QYXJ0aXRpb25UeXBlEgcK",
            "A01CUhAAEgcKA0dQVBABEgcKA1JBVxACYgZwcm90bzM="));
      // Property names are listed in declaration order, so FileSystem and IsBootable (fields 14
      // and 15) come before GptType (field 9).
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { },
          new pbr::GeneratedClrTypeInfo(null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::SystemMigrator.Message.PartitionInfo), global::SystemMigrator.Message.PartitionInfo.Parser, new[]{ "Id", "Offset", "Size", "Used", "Type", "Label", "Letter", "VolumeName", "FileSystem", "IsBootable", "GptType", "GptId", "GptAttributes", "GptName", "MbrType", "IsLogical" }, null, new[]{ typeof(global::SystemMigrator.Message.PartitionInfo.Types.PartitionType) }, null)
          }));
    }
    #endregion

  }
  #region Messages
  [global::System.Diagnostics.DebuggerDisplayAttribute("{ToString(),nq}")]
  public sealed partial class PartitionInfo : pb::IMessage<PartitionInfo> {
    /// <summary>
    /// The factory gives each parse a new default instance: all numbers 0, flags false, strings
    /// empty, Type Mbr.
    /// </summary>
    private static readonly pb::MessageParser<PartitionInfo> _parser = new pb::MessageParser<PartitionInfo>(() => new PartitionInfo());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<PartitionInfo> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 0 is the only message type registered by PartitionInfoReflection.
      get { return global::SystemMigrator.Message.PartitionInfoReflection.Descriptor.MessageTypes[0]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public PartitionInfo() {
    }

    /// <summary>
    /// Every field is a value type or an immutable string, so copying the sixteen fields gives a
    /// fully independent instance.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public PartitionInfo(PartitionInfo other) : this() {
      id_ = other.id_;
      offset_ = other.offset_;
      size_ = other.size_;
      used_ = other.used_;
      type_ = other.type_;
      label_ = other.label_;
      letter_ = other.letter_;
      volumeName_ = other.volumeName_;
      fileSystem_ = other.fileSystem_;
      isBootable_ = other.isBootable_;
      gptType_ = other.gptType_;
      gptId_ = other.gptId_;
      gptAttributes_ = other.gptAttributes_;
      gptName_ = other.gptName_;
      mbrType_ = other.mbrType_;
      isLogical_ = other.isLogical_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public PartitionInfo Clone() {
      return new PartitionInfo(this);
    }

    /// <summary>Field number for the "Id" field.</summary>
    public const int IdFieldNumber = 1;
    /// <summary>
    /// An Id of 0 is never written, so it cannot be told apart from an unset Id.
    /// </summary>
    private uint id_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public uint Id {
      get { return id_; }
      set {
        id_ = value;
      }
    }

    /// <summary>Field number for the "Offset" field.</summary>
    public const int OffsetFieldNumber = 2;
    /// <summary>
    /// Offset, Size, Used and GptAttributes are 64-bit, so each may take up to 10 varint bytes on
    /// the wire, against at most 5 for the uint fields.
    /// </summary>
    private ulong offset_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ulong Offset {
      get { return offset_; }
      set {
        offset_ = value;
      }
    }

    /// <summary>Field number for the "Size" field.</summary>
    public const int SizeFieldNumber = 3;
    /// <summary>
    /// Size and Used are separate fields. Nothing here checks that Used is at most Size or that
    /// Offset plus Size fits in 64 bits.
    /// </summary>
    private ulong size_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ulong Size {
      get { return size_; }
      set {
        size_ = value;
      }
    }

    /// <summary>Field number for the "Used" field.</summary>
    public const int UsedFieldNumber = 4;
    private ulong used_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ulong Used {
      get { return used_; }
      set {
        used_ = value;
      }
    }

    /// <summary>Field number for the "Type" field.</summary>
    public const int TypeFieldNumber = 5;
    /// <summary>
    /// The default 0 is Mbr, so a partition whose Type was never set reads back as Mbr.
    /// The default 0 is PartitionType.Mbr, so a message that never set Type reads back as Mbr.
    /// </summary>
    private global::SystemMigrator.Message.PartitionInfo.Types.PartitionType type_ = 0;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::SystemMigrator.Message.PartitionInfo.Types.PartitionType Type {
      get { return type_; }
      set {
        type_ = value;
      }
    }

    /// <summary>Field number for the "Label" field.</summary>
    public const int LabelFieldNumber = 6;
    private string label_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string Label {
      get { return label_; }
      set {
        // Null throws ArgumentNullException. Use "" to clear the field, which is then left out of
        // the output.
        // A null value throws ArgumentNullException. Use an empty string to clear the field, which
        // also keeps it off the wire.
        label_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "Letter" field.</summary>
    public const int LetterFieldNumber = 7;
    /// <summary>
    /// Follows the same null rule as Label, and an empty Letter is not written.
    /// </summary>
    private string letter_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string Letter {
      get { return letter_; }
      set {
        letter_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "VolumeName" field.</summary>
    public const int VolumeNameFieldNumber = 8;
    private string volumeName_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string VolumeName {
      get { return volumeName_; }
      set {
        volumeName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "FileSystem" field.</summary>
    /// <summary>
    /// Fields 14 and 15 are declared here, but WriteTo emits fields in number order, so they are
    /// written after MbrType (13).
    /// </summary>
    public const int FileSystemFieldNumber = 14;
    private string fileSystem_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string FileSystem {
      get { return fileSystem_; }
      set {
        fileSystem_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "IsBootable" field.</summary>
    public const int IsBootableFieldNumber = 15;
    private bool isBootable_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool IsBootable {
      get { return isBootable_; }
      set {
        isBootable_ = value;
      }
    }

    /// <summary>Field number for the "GptType" field.</summary>
    public const int GptTypeFieldNumber = 9;
    private string gptType_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string GptType {
      get { return gptType_; }
      set {
        gptType_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "GptId" field.</summary>
    public const int GptIdFieldNumber = 10;
    /// <summary>
    /// Kept as a plain string. No format is checked, and any text, including an empty one, is
    /// accepted.
    /// </summary>
    private string gptId_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string GptId {
      get { return gptId_; }
      set {
        gptId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "GptAttributes" field.</summary>
    public const int GptAttributesFieldNumber = 11;
    private ulong gptAttributes_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ulong GptAttributes {
      get { return gptAttributes_; }
      set {
        gptAttributes_ = value;
      }
    }

    /// <summary>Field number for the "GptName" field.</summary>
    public const int GptNameFieldNumber = 12;
    private string gptName_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string GptName {
      get { return gptName_; }
      set {
        gptName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "MbrType" field.</summary>
    public const int MbrTypeFieldNumber = 13;
    /// <summary>
    /// Written as a plain unsigned varint, so an MbrType of 12 costs 1 tag byte and 1 value byte.
    /// </summary>
    private uint mbrType_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public uint MbrType {
      get { return mbrType_; }
      set {
        mbrType_ = value;
      }
    }

    /// <summary>Field number for the "IsLogical" field.</summary>
    public const int IsLogicalFieldNumber = 16;
    /// <summary>
    /// Field 16 is the only field whose number needs a two-byte tag; fields 1 to 15 fit in one.
    /// </summary>
    private bool isLogical_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool IsLogical {
      get { return isLogical_; }
      set {
        isLogical_ = value;
      }
    }

    /// <summary>
    /// The cast yields null for any other type, and Equals(PartitionInfo) returns false for null.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as PartitionInfo);
    }

    /// <summary>
    /// Strings are compared with the C# string operator, which is ordinal and case-sensitive, so
    /// Letter "c" and "C" differ.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(PartitionInfo other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (Id != other.Id) return false;
      if (Offset != other.Offset) return false;
      if (Size != other.Size) return false;
      if (Used != other.Used) return false;
      if (Type != other.Type) return false;
      if (Label != other.Label) return false;
      if (Letter != other.Letter) return false;
      if (VolumeName != other.VolumeName) return false;
      if (FileSystem != other.FileSystem) return false;
      if (IsBootable != other.IsBootable) return false;
      if (GptType != other.GptType) return false;
      if (GptId != other.GptId) return false;
      if (GptAttributes != other.GptAttributes) return false;
      if (GptName != other.GptName) return false;
      if (MbrType != other.MbrType) return false;
      if (IsLogical != other.IsLogical) return false;
      return true;
    }

    /// <summary>
    /// XORs each non-default field into a start value of 1, so the order of fields does not change
    /// the result. For example, Id 5 with everything else default gives 1 ^ 5 = 4.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      if (Id != 0) hash ^= Id.GetHashCode();
      if (Offset != 0UL) hash ^= Offset.GetHashCode();
      if (Size != 0UL) hash ^= Size.GetHashCode();
      if (Used != 0UL) hash ^= Used.GetHashCode();
      if (Type != 0) hash ^= Type.GetHashCode();
      if (Label.Length != 0) hash ^= Label.GetHashCode();
      if (Letter.Length != 0) hash ^= Letter.GetHashCode();
      if (VolumeName.Length != 0) hash ^= VolumeName.GetHashCode();
      if (FileSystem.Length != 0) hash ^= FileSystem.GetHashCode();
      if (IsBootable != false) hash ^= IsBootable.GetHashCode();
      if (GptType.Length != 0) hash ^= GptType.GetHashCode();
      if (GptId.Length != 0) hash ^= GptId.GetHashCode();
      if (GptAttributes != 0UL) hash ^= GptAttributes.GetHashCode();
      if (GptName.Length != 0) hash ^= GptName.GetHashCode();
      if (MbrType != 0) hash ^= MbrType.GetHashCode();
      if (IsLogical != false) hash ^= IsLogical.GetHashCode();
      return hash;
    }

    /// <summary>
    /// Gives JSON text of the fields for debugging, and the class's DebuggerDisplay attribute shows
    /// this string.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    /// <summary>
    /// Tags are (field &lt;&lt; 3) | wire type. Varints use type 0: Id 8, Offset 16, Size 24, Used
    /// 32, Type 40, GptAttributes 88, MbrType 104, IsBootable 120. Strings use type 2: Label 50
    /// through GptName 98, and FileSystem 114.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (Id != 0) {
        output.WriteRawTag(8);
        output.WriteUInt32(Id);
      }
      if (Offset != 0UL) {
        output.WriteRawTag(16);
        output.WriteUInt64(Offset);
      }
      if (Size != 0UL) {
        output.WriteRawTag(24);
        output.WriteUInt64(Size);
      }
      if (Used != 0UL) {
        output.WriteRawTag(32);
        output.WriteUInt64(Used);
      }
      if (Type != 0) {
        output.WriteRawTag(40);
        output.WriteEnum((int) Type);
      }
      // Label "Data" goes out as tag 50, length 4 and four UTF-8 bytes, 6 bytes in all.
      if (Label.Length != 0) {
        output.WriteRawTag(50);
        output.WriteString(Label);
      }
      if (Letter.Length != 0) {
        output.WriteRawTag(58);
        output.WriteString(Letter);
      }
      if (VolumeName.Length != 0) {
        output.WriteRawTag(66);
        output.WriteString(VolumeName);
      }
      if (GptType.Length != 0) {
        output.WriteRawTag(74);
        output.WriteString(GptType);
      }
      if (GptId.Length != 0) {
        output.WriteRawTag(82);
        output.WriteString(GptId);
      }
      // A value with the top bit set costs 10 varint bytes plus the tag.
      if (GptAttributes != 0UL) {
        output.WriteRawTag(88);
        output.WriteUInt64(GptAttributes);
      }
      if (GptName.Length != 0) {
        output.WriteRawTag(98);
        output.WriteString(GptName);
      }
      // Tag 104 is (13 << 3) | 0.
      if (MbrType != 0) {
        output.WriteRawTag(104);
        output.WriteUInt32(MbrType);
      }
      if (FileSystem.Length != 0) {
        output.WriteRawTag(114);
        output.WriteString(FileSystem);
      }
      // Only true is written, as tag 120 (field 15, varint) followed by the byte 1.
      if (IsBootable != false) {
        output.WriteRawTag(120);
        output.WriteBool(IsBootable);
      }
      if (IsLogical != false) {
        // Field 16 with wire type 0 gives tag 128. Its varint form is the byte 128 followed by 1,
        // so it is passed as two raw bytes.
        output.WriteRawTag(128, 1);
        output.WriteBool(IsLogical);
      }
    }

    /// <summary>
    /// Adds fields in declaration order rather than WriteTo's number order, but the sum is the
    /// same. Example: Offset 1048576 (2^20, 21 bits) needs 3 varint bytes, so it adds 1 + 3 = 4.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (Id != 0) {
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(Id);
      }
      if (Offset != 0UL) {
        size += 1 + pb::CodedOutputStream.ComputeUInt64Size(Offset);
      }
      if (Size != 0UL) {
        size += 1 + pb::CodedOutputStream.ComputeUInt64Size(Size);
      }
      if (Used != 0UL) {
        size += 1 + pb::CodedOutputStream.ComputeUInt64Size(Used);
      }
      // ComputeEnumSize takes the int value, so Gpt (1) and Raw (2) each cost one byte after the
      // tag.
      if (Type != 0) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) Type);
      }
      if (Label.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Label);
      }
      if (Letter.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Letter);
      }
      if (VolumeName.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(VolumeName);
      }
      if (FileSystem.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(FileSystem);
      }
      // A bool always encodes as one byte, so no size call is needed.
      if (IsBootable != false) {
        size += 1 + 1;
      }
      if (GptType.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(GptType);
      }
      if (GptId.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(GptId);
      }
      if (GptAttributes != 0UL) {
        size += 1 + pb::CodedOutputStream.ComputeUInt64Size(GptAttributes);
      }
      if (GptName.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(GptName);
      }
      if (MbrType != 0) {
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(MbrType);
      }
      if (IsLogical != false) {
        // Two tag bytes for field 16 plus one byte for the bool.
        // Two tag bytes for field 16, plus one byte for the bool.
        size += 2 + 1;
      }
      return size;
    }

    /// <summary>
    /// Copies only non-default values from other. An empty Label, a Type of Mbr or a false
    /// IsBootable in other never overwrites this instance, so a merge cannot clear a field.
    /// Non-empty strings replace the whole value rather than appending. A null other changes
    /// nothing.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(PartitionInfo other) {
      if (other == null) {
        return;
      }
      if (other.Id != 0) {
        Id = other.Id;
      }
      if (other.Offset != 0UL) {
        Offset = other.Offset;
      }
      if (other.Size != 0UL) {
        Size = other.Size;
      }
      if (other.Used != 0UL) {
        Used = other.Used;
      }
      if (other.Type != 0) {
        Type = other.Type;
      }
      // Assigning through the property runs the null check again. Other's strings are never null,
      // so it does not throw here.
      if (other.Label.Length != 0) {
        Label = other.Label;
      }
      if (other.Letter.Length != 0) {
        Letter = other.Letter;
      }
      if (other.VolumeName.Length != 0) {
        VolumeName = other.VolumeName;
      }
      if (other.FileSystem.Length != 0) {
        FileSystem = other.FileSystem;
      }
      if (other.IsBootable != false) {
        IsBootable = other.IsBootable;
      }
      if (other.GptType.Length != 0) {
        GptType = other.GptType;
      }
      if (other.GptId.Length != 0) {
        GptId = other.GptId;
      }
      if (other.GptAttributes != 0UL) {
        GptAttributes = other.GptAttributes;
      }
      if (other.GptName.Length != 0) {
        GptName = other.GptName;
      }
      // MbrType and the GPT fields are merged independently. Nothing here clears the GPT fields
      // when MbrType is set or Type changes.
      if (other.MbrType != 0) {
        MbrType = other.MbrType;
      }
      if (other.IsLogical != false) {
        IsLogical = other.IsLogical;
      }
    }

    /// <summary>
    /// Processes tags until ReadTag returns 0. Each known field overwrites its previous value, so
    /// if a field appears twice the last one wins. Unknown tags are skipped and not kept.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 8: {
            Id = input.ReadUInt32();
            break;
          }
          case 16: {
            Offset = input.ReadUInt64();
            break;
          }
          case 24: {
            Size = input.ReadUInt64();
            break;
          }
          case 32: {
            Used = input.ReadUInt64();
            break;
          }
          case 40: {
            // The number is cast unchecked, so values other than 0 to 2 are kept as unnamed
            // PartitionType values.
            // Assigns the field directly. An enum number other than Mbr, Gpt or Raw is kept as its
            // integer value, not rejected.
            type_ = (global::SystemMigrator.Message.PartitionInfo.Types.PartitionType) input.ReadEnum();
            break;
          }
          case 50: {
            // Goes through the setter, so every string read passes the null check. Only type_ is
            // assigned directly.
            Label = input.ReadString();
            break;
          }
          case 58: {
            Letter = input.ReadString();
            break;
          }
          case 66: {
            VolumeName = input.ReadString();
            break;
          }
          case 74: {
            GptType = input.ReadString();
            break;
          }
          case 82: {
            GptId = input.ReadString();
            break;
          }
          case 88: {
            GptAttributes = input.ReadUInt64();
            break;
          }
          case 98: {
            GptName = input.ReadString();
            break;
          }
          case 104: {
            MbrType = input.ReadUInt32();
            break;
          }
          // Case order does not matter to the switch: each tag is matched on its value wherever
          // the field appears in the input.
          case 114: {
            FileSystem = input.ReadString();
            break;
          }
          // ReadBool treats any non-zero varint as true, so a 2 on the wire still sets IsBootable.
          case 120: {
            IsBootable = input.ReadBool();
            break;
          }
          // ReadTag returns the decoded tag, so the two bytes 0x80 0x01 arrive here as 128.
          // The two tag bytes 128, 1 arrive here as the single value 128 because ReadTag decodes the
          // varint.
          case 128: {
            IsLogical = input.ReadBool();
            break;
          }
        }
      }
    }

    #region Nested types
    /// <summary>Container for nested types declared in the PartitionInfo message type.</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static partial class Types {
      /// <summary>
      /// Mbr is 0 and so the default, which is never written to the wire. Gpt and Raw are written
      /// as 1 and 2.
      /// </summary>
      public enum PartitionType {
        [pbr::OriginalName("MBR")] Mbr = 0,
        [pbr::OriginalName("GPT")] Gpt = 1,
        [pbr::OriginalName("RAW")] Raw = 2,
      }
    }
    #endregion

  }

  #endregion

}

#endregion Designer generated code
