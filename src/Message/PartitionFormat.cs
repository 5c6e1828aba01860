/*
 * Defines the PartitionFormat message, which holds an error code, a drive number, a PartitionInfo
 * and a Quick flag, and registers its descriptor. PartitionFormatReflection's static constructor
 * decodes the embedded descriptor once and links it to PartitionInfoReflection's descriptor, since
 * field 3 is a PartitionInfo. WriteTo and CalculateSize walk the four fields in number order and
 * leave out zero, false and null values, so the two must change together. Merging from another
 * instance or from a stream overwrites only with values that are set. A nested PartitionInfo is
 * merged rather than replaced.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace SystemMigrator.Message {

  public static class PartitionFormatReflection {

    #region Descriptor
    private static pbr::FileDescriptor descriptor;
    public static pbr::FileDescriptor Descriptor {
      get { return descriptor; }
    }

    /// <summary>
    /// Lists PartitionInfoReflection.Descriptor as the only dependency because field 3 has the
    /// PartitionInfo type. The work runs once, on first use of the class.
    /// </summary>
    static PartitionFormatReflection() {
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "ChVQYXJ0aXRpb25Gb3JtYXQucHJvdG8SFlN5c3RlbU1pZ3JhdG9yLk1lc3Nh",
            "Z2UaE1BhcnRpdGlvbkluZm8ucHJvdG8i7AEKD1BhcnRpdGlvbkZvcm1hdBJA",
            "CglFcnJvckNvZGUYASABKA4yLS5TeXN0ZW1NaWdyYXRvci5NZXNzYWdlLlBh",
            "cnRpdGlvbkZvcm1hdC5FcnJvchIPCgdEcml2ZUlEGAIgASgNEjgKCVBhcnRp",
            "dGlvbhgDIAEoCzIlLlN5c3RlbU1pZ3JhdG9yLk1lc3NhZ2UuUGFydGl0aW9u",
            "SW5mbxINCgVRdWljaxgEIAEoCCI9CgVFcnJvchILCgdTVUNDRVNTEAASCgoG",
            "RkFJTEVEEAESCAoEQlVTWRACEhEKDUlOVkFMSURfU1RBVEUQA0ICSANiBnBy",
            "b3RvMw=="));
      // Names the four properties in field order plus the nested Error enum, tying the descriptor
      // to the PartitionFormat class and its parser.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { global::SystemMigrator.Message.PartitionInfoReflection.Descriptor, },
          new pbr::GeneratedClrTypeInfo(null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::SystemMigrator.Message.PartitionFormat), global::SystemMigrator.Message.PartitionFormat.Parser, new[]{ "ErrorCode", "DriveID", "Partition", "Quick" }, null, new[]{ typeof(global::SystemMigrator.Message.PartitionFormat.Types.Error) }, null)
          }));
    }
    #endregion

  }
  #region Messages
  [global::System.Diagnostics.DebuggerDisplayAttribute("{ToString(),nq}")]
  public sealed class PartitionFormat : pb::IMessage<PartitionFormat> {
    /// <summary>
    /// Every ParseFrom call begins with a new default instance from this factory and fills it
    /// through MergeFrom.
    /// </summary>
    private static readonly pb::MessageParser<PartitionFormat> _parser = new pb::MessageParser<PartitionFormat>(() => new PartitionFormat());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<PartitionFormat> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      get { return global::SystemMigrator.Message.PartitionFormatReflection.Descriptor.MessageTypes[0]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public PartitionFormat() {
    }

    /// <summary>
    /// Deep copy: the nested Partition is cloned, a null Partition stays null, and the other three
    /// fields are plain values.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public PartitionFormat(PartitionFormat other) : this() {
      errorCode_ = other.errorCode_;
      driveID_ = other.driveID_;
      Partition = other.partition_ != null ? other.Partition.Clone() : null;
      quick_ = other.quick_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public PartitionFormat Clone() {
      return new PartitionFormat(this);
    }

    /// <summary>Field number for the "ErrorCode" field.</summary>
    public const int ErrorCodeFieldNumber = 1;
    private global::SystemMigrator.Message.PartitionFormat.Types.Error errorCode_ = 0;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::SystemMigrator.Message.PartitionFormat.Types.Error ErrorCode {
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
    private global::SystemMigrator.Message.PartitionInfo partition_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::SystemMigrator.Message.PartitionInfo Partition {
      get { return partition_; }
      set {
        partition_ = value;
      }
    }

    /// <summary>Field number for the "Quick" field.</summary>
    public const int QuickFieldNumber = 4;
    /// <summary>
    /// False is the default, so a message without field 4 reads back as not quick.
    /// </summary>
    private bool quick_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Quick {
      get { return quick_; }
      set {
        quick_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as PartitionFormat);
    }

    /// <summary>
    /// Compares field by field. Partition is compared by content through object.Equals, which also
    /// handles null on either side.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(PartitionFormat other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (ErrorCode != other.ErrorCode) return false;
      if (DriveID != other.DriveID) return false;
      if (!object.Equals(Partition, other.Partition)) return false;
      if (Quick != other.Quick) return false;
      return true;
    }

    /// <summary>
    /// Starts at 1 and XORs in only the fields WriteTo would write, so fields at their defaults do
    /// not affect the hash.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      if (ErrorCode != 0) hash ^= ErrorCode.GetHashCode();
      if (DriveID != 0) hash ^= DriveID.GetHashCode();
      if (partition_ != null) hash ^= Partition.GetHashCode();
      if (Quick != false) hash ^= Quick.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    /// <summary>
    /// Quick is field 4 as a varint, tag 32 = (4 &lt;&lt; 3) | 0, and true is written as the single
    /// byte 1.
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
      if (Quick != false) {
        output.WriteRawTag(32);
        output.WriteBool(Quick);
      }
    }

    /// <summary>
    /// Quick adds a fixed 2 bytes (tag plus bool). Example: ErrorCode Busy and Quick true, with
    /// nothing else set, gives 2 + 2 = 4.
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
      if (Quick != false) {
        size += 1 + 1;
      }
      return size;
    }

    /// <summary>
    /// A merge can only switch Quick on: when other.Quick is false, this value is left alone. The
    /// same rule keeps ErrorCode and DriveID when other holds 0. A present Partition is merged into
    /// a new or existing PartitionInfo.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(PartitionFormat other) {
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
      if (other.Quick != false) {
        Quick = other.Quick;
      }
    }

    /// <summary>
    /// Later occurrences of a scalar field overwrite earlier ones. Field 3 instead merges into the
    /// PartitionInfo already held.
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
            // The raw enum number is stored without checking it against the four named Error
            // values.
            errorCode_ = (global::SystemMigrator.Message.PartitionFormat.Types.Error) input.ReadEnum();
            break;
          }
          case 16: {
            DriveID = input.ReadUInt32();
            break;
          }
          case 26: {
            if (partition_ == null) {
              partition_ = new global::SystemMigrator.Message.PartitionInfo();
            }
            input.ReadMessage(partition_);
            break;
          }
          // ReadBool treats any non-zero varint as true.
          case 32: {
            Quick = input.ReadBool();
            break;
          }
        }
      }
    }

    #region Nested types
    /// <summary>Container for nested types declared in the PartitionFormat message type.</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static class Types {
      /// <summary>
      /// Holds the same four codes as PartitionCreate.Types.Error but is a separate type, so values
      /// do not convert between the two without a cast.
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
