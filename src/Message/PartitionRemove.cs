/*
 * Defines the PartitionRemove message, which carries a result code plus a drive number and a
 * partition number, and the reflection class that builds its descriptor. Sending goes through
 * CalculateSize and WriteTo, and receiving goes through Parser or MergeFrom on a CodedInputStream.
 * Both sides follow the proto3 rule of leaving zero-valued fields off the wire, so a Success code
 * or an id of 0 cannot be told apart from an absent field. The message's static Descriptor reads
 * from PartitionRemoveReflection, so the first use of either one runs that class's static
 * constructor.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace SystemMigrator.Message {

public static class PartitionRemoveReflection {

  #region Descriptor
  public static pbr::FileDescriptor Descriptor {
    get { return descriptor; }
  }
  private static pbr::FileDescriptor descriptor;

  /// <summary>
  /// Runs once, before Descriptor is first read, and turns the embedded Base64 bytes into a
  /// FileDescriptor tied to the CLR types. The name array must list ErrorCode, DriveID and
  /// PartitionID exactly as the properties are named, in field order, or reflection-based access
  /// such as the JSON formatting in ToString cannot find them.
  /// </summary>
  static PartitionRemoveReflection() {
    byte[] descriptorData = global::System.Convert.FromBase64String(
        string.Concat(
          "ChVQYXJ0aXRpb25SZW1vdmUucHJvdG8SFlN5c3RlbU1pZ3JhdG9yLk1lc3Nh",
          "Z2UiuAEKD1BhcnRpdGlvblJlbW92ZRJACglFcnJvckNvZGUYASABKA4yLS5T",
          "eXN0ZW1NaWdyYXRvci5NZXNzYWdlLlBhcnRpdGlvblJlbW92ZS5FcnJvchIP",
          "CgdEcml2ZUlEGAIgASgNEhMKC1BhcnRpdGlvbklEGAMgASgNIj0KBUVycm9y",
          "EgsKB1NVQ0NFU1MQABIKCgZGQUlMRUQQARIICgRCVVNZEAISEQoNSU5WQUxJ",
          "RF9TVEFURRADQgJIA2IGcHJvdG8z"));
    descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
        new pbr::FileDescriptor[] { },
        new pbr::GeneratedClrTypeInfo(null, new pbr::GeneratedClrTypeInfo[] {
          new pbr::GeneratedClrTypeInfo(typeof(global::SystemMigrator.Message.PartitionRemove), global::SystemMigrator.Message.PartitionRemove.Parser, new[]{ "ErrorCode", "DriveID", "PartitionID" }, null, new[]{ typeof(global::SystemMigrator.Message.PartitionRemove.Types.Error) }, null)
        }));
  }
  #endregion

}

#region Messages
public sealed class PartitionRemove : pb::IMessage<PartitionRemove> {
  /// <summary>
  /// One parser is shared by all callers; its factory creates an empty message that parsing then
  /// fills through MergeFrom.
  /// </summary>
  private static readonly pb::MessageParser<PartitionRemove> _parser = new pb::MessageParser<PartitionRemove>(() => new PartitionRemove());
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<PartitionRemove> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pbr::MessageDescriptor Descriptor {
    // Index 0 because this message is the only top-level type registered in
    // PartitionRemoveReflection.
    get { return global::SystemMigrator.Message.PartitionRemoveReflection.Descriptor.MessageTypes[0]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public PartitionRemove() {
  }

  /// <summary>
  /// All three fields are value types, so copying the backing fields gives a fully independent
  /// copy.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public PartitionRemove(PartitionRemove other) : this() {
    errorCode_ = other.errorCode_;
    driveID_ = other.driveID_;
    partitionID_ = other.partitionID_;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public PartitionRemove Clone() {
    return new PartitionRemove(this);
  }

  public const int ErrorCodeFieldNumber = 1;
  private global::SystemMigrator.Message.PartitionRemove.Types.Error errorCode_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public global::SystemMigrator.Message.PartitionRemove.Types.Error ErrorCode {
    get { return errorCode_; }
    set {
      errorCode_ = value;
    }
  }

  public const int DriveIDFieldNumber = 2;
  private uint driveID_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public uint DriveID {
    get { return driveID_; }
    set {
      driveID_ = value;
    }
  }

  public const int PartitionIDFieldNumber = 3;
  private uint partitionID_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public uint PartitionID {
    get { return partitionID_; }
    set {
      partitionID_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override bool Equals(object other) {
    return Equals(other as PartitionRemove);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(PartitionRemove other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    if (ErrorCode != other.ErrorCode) return false;
    if (DriveID != other.DriveID) return false;
    if (PartitionID != other.PartitionID) return false;
    return true;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    // Starts at 1 and XORs in only non-default fields, so equal messages hash alike. XOR ignores
    // which field a value came from: DriveID 2 with PartitionID 5 hashes the same as DriveID 5
    // with PartitionID 2, though Equals tells them apart.
    int hash = 1;
    if (ErrorCode != 0) hash ^= ErrorCode.GetHashCode();
    if (DriveID != 0) hash ^= DriveID.GetHashCode();
    if (PartitionID != 0) hash ^= PartitionID.GetHashCode();
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override string ToString() {
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void WriteTo(pb::CodedOutputStream output) {
    // Each tag byte is the field number shifted left three bits, OR the wire type, so 8, 16 and 24
    // are fields 1, 2 and 3 as varints. Zero values are skipped, and a default message writes no
    // bytes.
    if (ErrorCode != 0) {
      output.WriteRawTag(8);
      output.WriteEnum((int) ErrorCode);
    }
    if (DriveID != 0) {
      output.WriteRawTag(16);
      output.WriteUInt32(DriveID);
    }
    if (PartitionID != 0) {
      output.WriteRawTag(24);
      output.WriteUInt32(PartitionID);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    // Must skip exactly the same fields as WriteTo, or a buffer sized from this count won't match
    // the bytes written. Example: DriveID 300 costs 1 tag byte plus a 2-byte varint, 3 bytes in
    // all; ErrorCode Busy adds 1 plus 1.
    int size = 0;
    if (ErrorCode != 0) {
      size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) ErrorCode);
    }
    if (DriveID != 0) {
      size += 1 + pb::CodedOutputStream.ComputeUInt32Size(DriveID);
    }
    if (PartitionID != 0) {
      size += 1 + pb::CodedOutputStream.ComputeUInt32Size(PartitionID);
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(PartitionRemove other) {
    // Null is ignored. Only non-zero fields overwrite this message, so a merge can never reset a
    // field back to 0.
    if (other == null) {
      return;
    }
    if (other.ErrorCode != 0) {
      ErrorCode = other.ErrorCode;
    }
    if (other.DriveID != 0) {
      DriveID = other.DriveID;
    }
    if (other.PartitionID != 0) {
      PartitionID = other.PartitionID;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    // ReadTag returns 0 at the end of input, which ends the loop. Unknown tags are skipped rather
    // than rejected, so input carrying extra fields still parses. A repeated tag overwrites the
    // earlier value.
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          input.SkipLastField();
          break;
        case 8: {
          // The cast does not check the number, so an error value outside the declared members is
          // kept as a raw number.
          errorCode_ = (global::SystemMigrator.Message.PartitionRemove.Types.Error) input.ReadEnum();
          break;
        }
        case 16: {
          DriveID = input.ReadUInt32();
          break;
        }
        case 24: {
          PartitionID = input.ReadUInt32();
          break;
        }
      }
    }
  }

  #region Nested types
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static class Types {
    /// <summary>
    /// Success is 0, the proto3 default, so a message whose ErrorCode was never set or never
    /// written reads back as Success.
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

#endregion Messages

}

#endregion Designer generated code
