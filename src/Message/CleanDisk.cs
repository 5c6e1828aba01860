/*
 * CleanDisk holds an error code, a drive number and a disk type, and converts them to and from the
 * protobuf binary format. The reflection class builds the schema once from embedded bytes, and the
 * Descriptor and Parser members hand that schema and a factory to the protobuf library. WriteTo
 * and CalculateSize both skip any field at its default (Success, 0, Mbr), so the two must stay in
 * step field by field. MergeFrom with a stream reads the same tags back.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace SystemMigrator.Message {
#region Descriptor
/// <summary>Holder for reflection information generated from CleanDisk.proto</summary>
public static class CleanDiskReflection {

  /// <summary>File descriptor for CleanDisk.proto</summary>
  public static pbr::FileDescriptor Descriptor {
    get { return descriptor; }
  }
  private static pbr::FileDescriptor descriptor;

  /// <summary>
  /// Runs once, before Descriptor is first read. It decodes the embedded base64 schema and binds
  /// CleanDisk, its Parser, its property names and its two nested enums to it. The three names must
  /// follow the schema's field order.
  /// </summary>
  static CleanDiskReflection() {
    byte[] descriptorData = global::System.Convert.FromBase64String(
        string.Concat(
          "Cg9DbGVhbkRpc2sucHJvdG8SFlN5c3RlbU1pZ3JhdG9yLk1lc3NhZ2Ui7wEK",
          "CUNsZWFuRGlzaxI6CglFcnJvckNvZGUYASABKA4yJy5TeXN0ZW1NaWdyYXRv",
          "ci5NZXNzYWdlLkNsZWFuRGlzay5FcnJvchIPCgdEcml2ZUlEGAIgASgNEjgK",
          "BFR5cGUYAyABKA4yKi5TeXN0ZW1NaWdyYXRvci5NZXNzYWdlLkNsZWFuRGlz",
          "ay5EaXNrVHlwZSI9CgVFcnJvchILCgdTVUNDRVNTEAASCgoGRkFJTEVEEAES",
          "CAoEQlVTWRACEhEKDUlOVkFMSURfU1RBVEUQAyIcCghEaXNrVHlwZRIHCgNN",
          "QlIQABIHCgNHUFQQAUICSANiBnByb3RvMw=="));
    descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
        new pbr::FileDescriptor[] { },
        new pbr::GeneratedClrTypeInfo(null, new pbr::GeneratedClrTypeInfo[] {
          new pbr::GeneratedClrTypeInfo(typeof(global::SystemMigrator.Message.CleanDisk), global::SystemMigrator.Message.CleanDisk.Parser, new[]{ "ErrorCode", "DriveID", "Type" }, null, new[]{ typeof(global::SystemMigrator.Message.CleanDisk.Types.Error), typeof(global::SystemMigrator.Message.CleanDisk.Types.DiskType) }, null)
        }));
  }

}
#endregion

#region Messages
[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
[global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
public sealed partial class CleanDisk : pb::IMessage<CleanDisk> {
  /// <summary>
  /// One shared parser for all reads. Its factory starts each parse from a fresh CleanDisk with
  /// every field at its default.
  /// </summary>
  private static readonly pb::MessageParser<CleanDisk> _parser = new pb::MessageParser<CleanDisk>(() => new CleanDisk());
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public static pb::MessageParser<CleanDisk> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public static pbr::MessageDescriptor Descriptor {
    // Index 0 is CleanDisk, the only message type registered in the reflection class above.
    get { return global::SystemMigrator.Message.CleanDiskReflection.Descriptor.MessageTypes[0]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public CleanDisk() {
    OnConstruction();
  }

  partial void OnConstruction();

  /// <summary>
  /// All three fields are enums or uint, so the copy holds no references into the source. Later
  /// changes to either one leave the other unchanged.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public CleanDisk(CleanDisk other) : this() {
    errorCode_ = other.errorCode_;
    driveID_ = other.driveID_;
    type_ = other.type_;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public CleanDisk Clone() {
    return new CleanDisk(this);
  }

  /// <summary>Field number for the "ErrorCode" field.</summary>
  public const int ErrorCodeFieldNumber = 1;
  /// <summary>
  /// Starts at Success, which is numbered 0. WriteTo leaves a 0 enum off the wire, so a decoded
  /// message without tag 8 also shows Success.
  /// </summary>
  private global::SystemMigrator.Message.CleanDisk.Types.Error errorCode_ = global::SystemMigrator.Message.CleanDisk.Types.Error.Success;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public global::SystemMigrator.Message.CleanDisk.Types.Error ErrorCode {
    get { return errorCode_; }
    set {
      errorCode_ = value;
    }
  }

  /// <summary>Field number for the "DriveID" field.</summary>
  public const int DriveIDFieldNumber = 2;
  /// <summary>
  /// Zero is both the starting value and the value WriteTo omits. After a round trip, a drive
  /// numbered 0 cannot be told apart from a drive that was never set.
  /// </summary>
  private uint driveID_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public uint DriveID {
    get { return driveID_; }
    set {
      driveID_ = value;
    }
  }

  /// <summary>Field number for the "Type" field.</summary>
  public const int TypeFieldNumber = 3;
  /// <summary>
  /// Mbr is numbered 0, so it is the default and is never written. Only Gpt produces tag 24 on the
  /// wire.
  /// </summary>
  private global::SystemMigrator.Message.CleanDisk.Types.DiskType type_ = global::SystemMigrator.Message.CleanDisk.Types.DiskType.Mbr;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public global::SystemMigrator.Message.CleanDisk.Types.DiskType Type {
    get { return type_; }
    set {
      type_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public override bool Equals(object other) {
    return Equals(other as CleanDisk);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public bool Equals(CleanDisk other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    if (ErrorCode != other.ErrorCode) return false;
    if (DriveID != other.DriveID) return false;
    if (Type != other.Type) return false;
    return true;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public override int GetHashCode() {
    // Starts at 1 and XORs in only the fields that are not at their default, so a fresh instance
    // hashes to 1. With only DriveID set to 5, the hash is 1 ^ 5 = 4.
    int hash = 1;
    if (ErrorCode != global::SystemMigrator.Message.CleanDisk.Types.Error.Success) hash ^= ErrorCode.GetHashCode();
    if (DriveID != 0) hash ^= DriveID.GetHashCode();
    if (Type != global::SystemMigrator.Message.CleanDisk.Types.DiskType.Mbr) hash ^= Type.GetHashCode();
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public override string ToString() {
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public void WriteTo(pb::CodedOutputStream output) {
    // Each tag byte is the field number shifted left three bits, plus wire type 0 (varint). Field
    // 1 gives 8, field 2 gives 16 and field 3 gives 24.
    if (ErrorCode != global::SystemMigrator.Message.CleanDisk.Types.Error.Success) {
      output.WriteRawTag(8);
      output.WriteEnum((int) ErrorCode);
    }
    if (DriveID != 0) {
      output.WriteRawTag(16);
      output.WriteUInt32(DriveID);
    }
    if (Type != global::SystemMigrator.Message.CleanDisk.Types.DiskType.Mbr) {
      output.WriteRawTag(24);
      output.WriteEnum((int) Type);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public int CalculateSize() {
    int size = 0;
    if (ErrorCode != global::SystemMigrator.Message.CleanDisk.Types.Error.Success) {
      // Each set field costs one tag byte plus the varint length of its value. ErrorCode Failed,
      // DriveID 300 (a two-byte varint) and Type Gpt come to 2 + 3 + 2 = 7 bytes.
      size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) ErrorCode);
    }
    if (DriveID != 0) {
      size += 1 + pb::CodedOutputStream.ComputeUInt32Size(DriveID);
    }
    if (Type != global::SystemMigrator.Message.CleanDisk.Types.DiskType.Mbr) {
      size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) Type);
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public void MergeFrom(CleanDisk other) {
    // A null source leaves this message untouched.
    if (other == null) {
      return;
    }
    // Only non-default source values are copied, so a merge can never reset a field back to
    // Success, 0 or Mbr.
    if (other.ErrorCode != global::SystemMigrator.Message.CleanDisk.Types.Error.Success) {
      ErrorCode = other.ErrorCode;
    }
    if (other.DriveID != 0) {
      DriveID = other.DriveID;
    }
    if (other.Type != global::SystemMigrator.Message.CleanDisk.Types.DiskType.Mbr) {
      Type = other.Type;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    // ReadTag returns 0 at the end of the input, which ends the loop. If a tag appears twice, the
    // field keeps the last value read.
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          // Any tag other than 8, 16 or 24 is skipped, so extra fields in the input do not stop
          // the parse.
          input.SkipLastField();
          break;
        case 8: {
          // The number is cast straight to Error with no range check, so a value outside 0 to 3 is
          // kept as an unnamed Error value.
          errorCode_ = (global::SystemMigrator.Message.CleanDisk.Types.Error) input.ReadEnum();
          break;
        }
        case 16: {
          DriveID = input.ReadUInt32();
          break;
        }
        case 24: {
          // This cast has no check either, so numbers other than 0 and 1 are kept as unnamed
          // DiskType values.
          type_ = (global::SystemMigrator.Message.CleanDisk.Types.DiskType) input.ReadEnum();
          break;
        }
      }
    }
  }

  #region Nested types
  /// <summary>Container for nested types declared in the CleanDisk message type.</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public static partial class Types {
    public enum DiskType {
      [pbr::OriginalName("MBR")] Mbr = 0,
      [pbr::OriginalName("GPT")] Gpt = 1,
    }

    /// <summary>
    /// These numbers, not the names, are what travel in field 1, so each member's number must stay
    /// fixed for both ends to agree.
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
