/*
 * Defines the PartitionCreate message, which carries an error code, a drive number, a
 * PartitionInfo and a CreatedPartitionID, and registers its descriptor. PartitionCreateReflection
 * decodes the embedded descriptor bytes once, in its static constructor, and links them to
 * PartitionInfoReflection's descriptor. WriteTo and CalculateSize skip every field that holds its
 * zero value, and both MergeFrom overloads overwrite only with non-zero input. A zero value and an
 * absent field therefore look the same on both sides. A nested PartitionInfo is merged field by
 * field rather than replaced.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace SystemMigrator.Message {

  public static class PartitionCreateReflection {

    #region Descriptor
    private static pbr::FileDescriptor descriptor;
    public static pbr::FileDescriptor Descriptor {
      get { return descriptor; }
    }

    /// <summary>
    /// Runs once, before Descriptor is first read. It lists PartitionInfoReflection.Descriptor as
    /// its dependency because the Partition field has the PartitionInfo message type.
    /// </summary>
    static PartitionCreateReflection() {
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "ChVQYXJ0aXRpb25DcmVhdGUucHJvdG8SFlN5c3RlbU1pZ3JhdG9yLk1lc3Nh",
            "Z2UaE1BhcnRpdGlvbkluZm8ucHJvdG8i+QEKD1BhcnRpdGlvbkNyZWF0ZRJA",
            "CglFcnJvckNvZGUYASABKA4yLS5TeXN0ZW1NaWdyYXRvci5NZXNzYWdlLlBh",
            "cnRpdGlvbkNyZWF0ZS5FcnJvchIPCgdEcml2ZUlEGAIgASgNEjgKCVBhcnRp",
            "dGlvbhgDIAEoCzIlLlN5c3RlbU1pZ3JhdG9yLk1lc3NhZ2UuUGFydGl0aW9u",
            "SW5mbxIaChJDcmVhdGVkUGFydGl0aW9uSUQYBCABKA0iPQoFRXJyb3ISCwoH",
            "U1VDQ0VTUxAAEgoKBkZBSUxFRBABEggKBEJVU1kQAhIRCg1JTlZBTElEX1NU",
            "QVRFEANCAkgDYgZwcm90bzM="));
      // The property names follow field numbers 1 to 4, and Error is registered as the message's
      // only nested enum.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { global::SystemMigrator.Message.PartitionInfoReflection.Descriptor, },
          new pbr::GeneratedClrTypeInfo(null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::SystemMigrator.Message.PartitionCreate), global::SystemMigrator.Message.PartitionCreate.Parser, new[]{ "ErrorCode", "DriveID", "Partition", "CreatedPartitionID" }, null, new[]{ typeof(global::SystemMigrator.Message.PartitionCreate.Types.Error) }, null)
          }));
    }
    #endregion

  }
  #region Messages
  [global::System.Diagnostics.DebuggerDisplayAttribute("{ToString(),nq}")]
  public sealed class PartitionCreate : pb::IMessage<PartitionCreate> {
    /// <summary>
    /// Each parse starts from a new, empty instance made by this factory.
    /// </summary>
    private static readonly pb::MessageParser<PartitionCreate> _parser = new pb::MessageParser<PartitionCreate>(() => new PartitionCreate());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<PartitionCreate> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      get { return global::SystemMigrator.Message.PartitionCreateReflection.Descriptor.MessageTypes[0]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public PartitionCreate() {
    }

    /// <summary>
    /// Scalar fields are copied by value. Partition is cloned so the copy does not share the nested
    /// message, and a null Partition stays null.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public PartitionCreate(PartitionCreate other) : this() {
      errorCode_ = other.errorCode_;
      driveID_ = other.driveID_;
      Partition = other.partition_ != null ? other.Partition.Clone() : null;
      createdPartitionID_ = other.createdPartitionID_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public PartitionCreate Clone() {
      return new PartitionCreate(this);
    }

    /// <summary>Field number for the "ErrorCode" field.</summary>
    public const int ErrorCodeFieldNumber = 1;
    /// <summary>
    /// The default 0 is Error.Success, so a message that never set ErrorCode reads back as Success.
    /// </summary>
    private global::SystemMigrator.Message.PartitionCreate.Types.Error errorCode_ = 0;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::SystemMigrator.Message.PartitionCreate.Types.Error ErrorCode {
      get { return errorCode_; }
      set {
        errorCode_ = value;
      }
    }

    /// <summary>Field number for the "DriveID" field.</summary>
    public const int DriveIDFieldNumber = 2;
    private uint driveID_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public uint DriveID {
      get { return driveID_; }
      set {
        driveID_ = value;
      }
    }

    /// <summary>Field number for the "Partition" field.</summary>
    public const int PartitionFieldNumber = 3;
    /// <summary>
    /// Null means the field is absent. Setting it to any PartitionInfo, even an empty one, makes
    /// WriteTo emit the field.
    /// </summary>
    private global::SystemMigrator.Message.PartitionInfo partition_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::SystemMigrator.Message.PartitionInfo Partition {
      get { return partition_; }
      set {
        partition_ = value;
      }
    }

    /// <summary>Field number for the "CreatedPartitionID" field.</summary>
    public const int CreatedPartitionIDFieldNumber = 4;
    private uint createdPartitionID_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public uint CreatedPartitionID {
      get { return createdPartitionID_; }
      set {
        createdPartitionID_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as PartitionCreate);
    }

    /// <summary>
    /// object.Equals treats two null Partitions as equal and one null as unequal, and otherwise
    /// defers to PartitionInfo.Equals.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(PartitionCreate other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (ErrorCode != other.ErrorCode) return false;
      if (DriveID != other.DriveID) return false;
      if (!object.Equals(Partition, other.Partition)) return false;
      if (CreatedPartitionID != other.CreatedPartitionID) return false;
      return true;
    }

    /// <summary>
    /// Zero fields and a null Partition are left out of the XOR, matching how WriteTo treats them
    /// as absent. A default instance hashes to 1.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      if (ErrorCode != 0) hash ^= ErrorCode.GetHashCode();
      if (DriveID != 0) hash ^= DriveID.GetHashCode();
      if (partition_ != null) hash ^= Partition.GetHashCode();
      if (CreatedPartitionID != 0) hash ^= CreatedPartitionID.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    /// <summary>
    /// Tags 8, 16 and 32 are varint fields 1, 2 and 4. Tag 26 is field 3 as a length-delimited
    /// nested message. Fields go out in number order.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (ErrorCode != 0) {
        output.WriteRawTag(8);
        output.WriteEnum((int) ErrorCode);
      }
      if (DriveID != 0) {
        output.WriteRawTag(16);
        output.WriteUInt32(DriveID);
      }
      if (partition_ != null) {
        output.WriteRawTag(26);
        output.WriteMessage(Partition);
      }
      if (CreatedPartitionID != 0) {
        output.WriteRawTag(32);
        output.WriteUInt32(CreatedPartitionID);
      }
    }

    /// <summary>
    /// Must equal the byte count WriteTo produces. Example: DriveID 300 costs 1 tag byte plus 2
    /// varint bytes, 3 in all. A non-null but empty Partition costs 2: a tag and a zero length.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (ErrorCode != 0) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) ErrorCode);
      }
      if (DriveID != 0) {
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(DriveID);
      }
      if (partition_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Partition);
      }
      if (CreatedPartitionID != 0) {
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(CreatedPartitionID);
      }
      return size;
    }

    /// <summary>
    /// Non-zero scalars overwrite and zeros are ignored, so a merge cannot reset ErrorCode to
    /// Success or DriveID to 0. A Partition in other is merged into this one's, which is created
    /// empty first if missing, so the two messages never share that instance.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(PartitionCreate other) {
      if (other == null) {
        return;
      }
      if (other.ErrorCode != 0) {
        ErrorCode = other.ErrorCode;
      }
      if (other.DriveID != 0) {
        DriveID = other.DriveID;
      }
      if (other.partition_ != null) {
        if (partition_ == null) {
          partition_ = new global::SystemMigrator.Message.PartitionInfo();
        }
        Partition.MergeFrom(other.Partition);
      }
      if (other.CreatedPartitionID != 0) {
        CreatedPartitionID = other.CreatedPartitionID;
      }
    }

    /// <summary>
    /// Stops when ReadTag returns 0 at the end of the input. Unrecognized tags are skipped.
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
            // Cast without a range check, so an enum number outside 0 to 3 is kept as an unnamed
            // Error value.
            errorCode_ = (global::SystemMigrator.Message.PartitionCreate.Types.Error) input.ReadEnum();
            break;
          }
          case 16: {
            DriveID = input.ReadUInt32();
            break;
          }
          // A second occurrence of field 3 merges into the existing PartitionInfo instead of
          // replacing it, so its non-default fields accumulate.
          case 26: {
            if (partition_ == null) {
              partition_ = new global::SystemMigrator.Message.PartitionInfo();
            }
            input.ReadMessage(partition_);
            break;
          }
          case 32: {
            CreatedPartitionID = input.ReadUInt32();
            break;
          }
        }
      }
    }

    #region Nested types
    /// <summary>Container for nested types declared in the PartitionCreate message type.</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static class Types {
      /// <summary>
      /// Success is 0 and therefore the default, so it is never written to the wire.
      /// </summary>
      public enum Error {
        [pbr::OriginalName("SUCCESS")] Success = 0,
        [pbr::OriginalName("FAILED")] Failed = 1,
        [pbr::OriginalName("BUSY")] Busy = 2,
        [pbr::OriginalName("INVALID_STATE")] InvalidState = 3,
      }
    }
    #endregion

  }

  #endregion

}

#endregion Designer generated code
