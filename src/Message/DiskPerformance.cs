#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace SystemMigrator.Message {
#region Descriptor
/// <summary>Holder for reflection information generated from DiskPerformance.proto</summary>
public static class DiskPerformanceReflection {

  /// <summary>File descriptor for DiskPerformance.proto</summary>
  public static pbr::FileDescriptor Descriptor {
    get { return descriptor; }
  }
  private static pbr::FileDescriptor descriptor;

  /// <summary>
  /// Runs once, on first use, to build the descriptor from the embedded schema. The six names must
  /// follow the schema's field order.
  /// Runs once, on first access to Descriptor. It parses the embedded schema bytes and binds
  /// DiskPerformance, its six properties and its Error enum to that schema. The property names
  /// are listed in field-number order.
  /// </summary>
  static DiskPerformanceReflection() {
    byte[] descriptorData = global::System.Convert.FromBase64String(
        string.Concat(
          "ChVEaXNrUGVyZm9ybWFuY2UucHJvdG8SFlN5c3RlbU1pZ3JhdG9yLk1lc3Nh",
          "Z2UinwMKD0Rpc2tQZXJmb3JtYW5jZRJACglFcnJvckNvZGUYASABKA4yLS5T",
          "eXN0ZW1NaWdyYXRvci5NZXNzYWdlLkRpc2tQZXJmb3JtYW5jZS5FcnJvchIP",
          "CgdEcml2ZUlEGAIgASgNEiQKHFNlcVJlYWRTcGVlZEluQnl0ZXNQZXJTZWNv",
          "bmQYAyABKAESJQodU2VxV3JpdGVTcGVlZEluQnl0ZXNQZXJTZWNvbmQYBCAB",
          "KAESIgoaUmFuZFJlYWRTcGVlZEluSU9QZXJTZWNvbmQYBSABKAESIwobUmFu",
          "ZFdyaXRlU3BlZWRJbklPUGVyU2Vjb25kGAYgASgBIqIBCgVFcnJvchILCgdT",
          "VUNDRVNTEAASDAoITk9fRFJJVkUQARITCg9BTFJFQURZX1JVTk5JTkcQAhIZ",
          "ChVGQUlMRURfTk9fTU9VTlRfUE9JTlQQAxITCg9GQUlMRURfTk9fU1BBQ0UQ",
          "BBIYChRGQUlMRURfRklMRV9DUkVBVElPThAFEhUKEUZBSUxFRF9SRUFEX1dS",
          "SVRFEAYSCAoEQlVTWRAHQgJIA2IGcHJvdG8z"));
    descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
        new pbr::FileDescriptor[] { },
        new pbr::GeneratedClrTypeInfo(null, new pbr::GeneratedClrTypeInfo[] {
          new pbr::GeneratedClrTypeInfo(typeof(global::SystemMigrator.Message.DiskPerformance), global::SystemMigrator.Message.DiskPerformance.Parser, new[]{ "ErrorCode", "DriveID", "SeqReadSpeedInBytesPerSecond", "SeqWriteSpeedInBytesPerSecond", "RandReadSpeedInIOPerSecond", "RandWriteSpeedInIOPerSecond" }, null, new[]{ typeof(global::SystemMigrator.Message.DiskPerformance.Types.Error) }, null)
        }));
  }

}
#endregion

#region Messages
/// <summary>
/// Result of a disk speed test. Every field defaults to zero or Success, and defaults are never
/// written. So on the receiving side, a field left out and a field set to zero read back the
/// same.
/// </summary>
[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
[global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
public sealed partial class DiskPerformance : pb::IMessage<DiskPerformance> {
  private static readonly pb::MessageParser<DiskPerformance> _parser = new pb::MessageParser<DiskPerformance>(() => new DiskPerformance());
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public static pb::MessageParser<DiskPerformance> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public static pbr::MessageDescriptor Descriptor {
    // The file declares one message, so index 0 is DiskPerformance.
    // Index 0 because DiskPerformance is the only message type registered for this descriptor.
    get { return global::SystemMigrator.Message.DiskPerformanceReflection.Descriptor.MessageTypes[0]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public DiskPerformance() {
    OnConstruction();
  }

  partial void OnConstruction();

  /// <summary>
  /// Every field is a value type, so this is a full copy.
  /// Every field is a value type, so the copy shares nothing with the source.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public DiskPerformance(DiskPerformance other) : this() {
    errorCode_ = other.errorCode_;
    driveID_ = other.driveID_;
    seqReadSpeedInBytesPerSecond_ = other.seqReadSpeedInBytesPerSecond_;
    seqWriteSpeedInBytesPerSecond_ = other.seqWriteSpeedInBytesPerSecond_;
    randReadSpeedInIOPerSecond_ = other.randReadSpeedInIOPerSecond_;
    randWriteSpeedInIOPerSecond_ = other.randWriteSpeedInIOPerSecond_;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public DiskPerformance Clone() {
    return new DiskPerformance(this);
  }

  /// <summary>Field number for the "ErrorCode" field.</summary>
  public const int ErrorCodeFieldNumber = 1;
  /// <summary>
  /// Success is 0, so a successful result carries no ErrorCode on the wire.
  /// Success is 0, the wire default. A reply that omits ErrorCode reads back as Success.
  /// </summary>
  private global::SystemMigrator.Message.DiskPerformance.Types.Error errorCode_ = global::SystemMigrator.Message.DiskPerformance.Types.Error.Success;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public global::SystemMigrator.Message.DiskPerformance.Types.Error ErrorCode {
    get { return errorCode_; }
    set {
      errorCode_ = value;
    }
  }

  /// <summary>Field number for the "DriveID" field.</summary>
  public const int DriveIDFieldNumber = 2;
  /// <summary>
  /// A DriveID of 0 is not serialized and reads back the same as an unset field.
  /// A DriveID of 0 is never sent, so the receiver cannot tell it apart from an unset drive.
  /// </summary>
  private uint driveID_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public uint DriveID {
    get { return driveID_; }
    set {
      driveID_ = value;
    }
  }

  /// <summary>Field number for the "SeqReadSpeedInBytesPerSecond" field.</summary>
  public const int SeqReadSpeedInBytesPerSecondFieldNumber = 3;
  /// <summary>
  /// Fields 3 and 4 are named in bytes per second, and fields 5 and 6 in I/O operations per second.
  /// A measured 0.0 is not written and reads back as 0.
  /// The four speeds are doubles, and each one always costs a fixed 8 bytes on the wire when
  /// non-zero.
  /// </summary>
  private double seqReadSpeedInBytesPerSecond_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public double SeqReadSpeedInBytesPerSecond {
    get { return seqReadSpeedInBytesPerSecond_; }
    set {
      seqReadSpeedInBytesPerSecond_ = value;
    }
  }

  /// <summary>Field number for the "SeqWriteSpeedInBytesPerSecond" field.</summary>
  public const int SeqWriteSpeedInBytesPerSecondFieldNumber = 4;
  private double seqWriteSpeedInBytesPerSecond_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public double SeqWriteSpeedInBytesPerSecond {
    get { return seqWriteSpeedInBytesPerSecond_; }
    set {
      seqWriteSpeedInBytesPerSecond_ = value;
    }
  }

  /// <summary>Field number for the "RandReadSpeedInIOPerSecond" field.</summary>
  public const int RandReadSpeedInIOPerSecondFieldNumber = 5;
  private double randReadSpeedInIOPerSecond_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public double RandReadSpeedInIOPerSecond {
    get { return randReadSpeedInIOPerSecond_; }
    set {
      randReadSpeedInIOPerSecond_ = value;
    }
  }

  /// <summary>Field number for the "RandWriteSpeedInIOPerSecond" field.</summary>
  public const int RandWriteSpeedInIOPerSecondFieldNumber = 6;
  private double randWriteSpeedInIOPerSecond_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public double RandWriteSpeedInIOPerSecond {
    get { return randWriteSpeedInIOPerSecond_; }
    set {
      randWriteSpeedInIOPerSecond_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public override bool Equals(object other) {
    return Equals(other as DiskPerformance);
  }

  /// <summary>
  /// Compares field by field after the null and same-reference shortcuts. The double comparisons
  /// treat 0.0 and -0.0 as equal.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public bool Equals(DiskPerformance other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    if (ErrorCode != other.ErrorCode) return false;
    if (DriveID != other.DriveID) return false;
    // Exact floating-point comparison. Speeds that differ only in the last bit compare unequal.
    if (SeqReadSpeedInBytesPerSecond != other.SeqReadSpeedInBytesPerSecond) return false;
    if (SeqWriteSpeedInBytesPerSecond != other.SeqWriteSpeedInBytesPerSecond) return false;
    if (RandReadSpeedInIOPerSecond != other.RandReadSpeedInIOPerSecond) return false;
    if (RandWriteSpeedInIOPerSecond != other.RandWriteSpeedInIOPerSecond) return false;
    return true;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public override int GetHashCode() {
    // Starts at 1 and XORs in only non-default fields, so an all-default message hashes to 1.
    // Fields Equals treats as equal contribute the same way, so equal messages hash alike.
    int hash = 1;
    if (ErrorCode != global::SystemMigrator.Message.DiskPerformance.Types.Error.Success) hash ^= ErrorCode.GetHashCode();
    if (DriveID != 0) hash ^= DriveID.GetHashCode();
    // Only non-zero speeds feed the hash, matching what WriteTo treats as set.
    if (SeqReadSpeedInBytesPerSecond != 0D) hash ^= SeqReadSpeedInBytesPerSecond.GetHashCode();
    if (SeqWriteSpeedInBytesPerSecond != 0D) hash ^= SeqWriteSpeedInBytesPerSecond.GetHashCode();
    if (RandReadSpeedInIOPerSecond != 0D) hash ^= RandReadSpeedInIOPerSecond.GetHashCode();
    if (RandWriteSpeedInIOPerSecond != 0D) hash ^= RandWriteSpeedInIOPerSecond.GetHashCode();
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public override string ToString() {
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  /// <summary>
  /// Writes only non-default fields, in field-number order. Each raw tag is field number * 8 +
  /// wire type: 8 = 1*8+0 (varint enum), 16 = 2*8+0 (varint), 25 = 3*8+1 (fixed 64-bit), up to 49
  /// = 6*8+1.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public void WriteTo(pb::CodedOutputStream output) {
    if (ErrorCode != global::SystemMigrator.Message.DiskPerformance.Types.Error.Success) {
      output.WriteRawTag(8);
      output.WriteEnum((int) ErrorCode);
    }
    if (DriveID != 0) {
      output.WriteRawTag(16);
      output.WriteUInt32(DriveID);
    }
    if (SeqReadSpeedInBytesPerSecond != 0D) {
      // Tag 25 = (3 << 3) | 1, where wire type 1 is fixed 64-bit. Tags 33, 41 and 49 follow the
      // same rule for fields 4 to 6.
      output.WriteRawTag(25);
      output.WriteDouble(SeqReadSpeedInBytesPerSecond);
    }
    if (SeqWriteSpeedInBytesPerSecond != 0D) {
      output.WriteRawTag(33);
      output.WriteDouble(SeqWriteSpeedInBytesPerSecond);
    }
    if (RandReadSpeedInIOPerSecond != 0D) {
      output.WriteRawTag(41);
      output.WriteDouble(RandReadSpeedInIOPerSecond);
    }
    if (RandWriteSpeedInIOPerSecond != 0D) {
      output.WriteRawTag(49);
      output.WriteDouble(RandWriteSpeedInIOPerSecond);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public int CalculateSize() {
    // Example: Success, DriveID 1 and all four speeds set give (1 + 1) + 4 × (1 + 8) = 38 bytes.
    int size = 0;
    if (ErrorCode != global::SystemMigrator.Message.DiskPerformance.Types.Error.Success) {
      size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) ErrorCode);
    }
    if (DriveID != 0) {
      size += 1 + pb::CodedOutputStream.ComputeUInt32Size(DriveID);
    }
    if (SeqReadSpeedInBytesPerSecond != 0D) {
      // Fixed width: one tag byte plus eight bytes for the double, whatever the value.
      size += 1 + 8;
    }
    if (SeqWriteSpeedInBytesPerSecond != 0D) {
      size += 1 + 8;
    }
    if (RandReadSpeedInIOPerSecond != 0D) {
      size += 1 + 8;
    }
    if (RandWriteSpeedInIOPerSecond != 0D) {
      size += 1 + 8;
    }
    return size;
  }

  /// <summary>
  /// Copies only fields that are non-default in other, so a merge can never reset a value back to
  /// zero or Success. A null other is ignored.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public void MergeFrom(DiskPerformance other) {
    if (other == null) {
      return;
    }
    // Only non-default values are copied, so a merge cannot reset a speed to 0 or the error to
    // Success.
    if (other.ErrorCode != global::SystemMigrator.Message.DiskPerformance.Types.Error.Success) {
      ErrorCode = other.ErrorCode;
    }
    if (other.DriveID != 0) {
      DriveID = other.DriveID;
    }
    if (other.SeqReadSpeedInBytesPerSecond != 0D) {
      SeqReadSpeedInBytesPerSecond = other.SeqReadSpeedInBytesPerSecond;
    }
    if (other.SeqWriteSpeedInBytesPerSecond != 0D) {
      SeqWriteSpeedInBytesPerSecond = other.SeqWriteSpeedInBytesPerSecond;
    }
    if (other.RandReadSpeedInIOPerSecond != 0D) {
      RandReadSpeedInIOPerSecond = other.RandReadSpeedInIOPerSecond;
    }
    if (other.RandWriteSpeedInIOPerSecond != 0D) {
      RandWriteSpeedInIOPerSecond = other.RandWriteSpeedInIOPerSecond;
    }
  }

  /// <summary>
  /// Reads until ReadTag returns 0 at end of input. Unknown tags are skipped and dropped, so they
  /// are not written back out. If a field number repeats, the last value wins.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    // ReadTag returns 0 at the end of input. Unknown tags are skipped so extra fields do not stop
    // parsing.
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          input.SkipLastField();
          break;
        case 8: {
          // The unchecked cast keeps unknown error numbers as raw enum values.
          // Plain cast: a number with no matching Error member is stored as is rather than
          // rejected.
          errorCode_ = (global::SystemMigrator.Message.DiskPerformance.Types.Error) input.ReadEnum();
          break;
        }
        case 16: {
          DriveID = input.ReadUInt32();
          break;
        }
        case 25: {
          SeqReadSpeedInBytesPerSecond = input.ReadDouble();
          break;
        }
        case 33: {
          SeqWriteSpeedInBytesPerSecond = input.ReadDouble();
          break;
        }
        case 41: {
          RandReadSpeedInIOPerSecond = input.ReadDouble();
          break;
        }
        case 49: {
          RandWriteSpeedInIOPerSecond = input.ReadDouble();
          break;
        }
      }
    }
  }

  #region Nested types
  /// <summary>Container for nested types declared in the DiskPerformance message type.</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public static partial class Types {
    /// <summary>
    /// This enum is numbered independently. Busy is 7 here but 2 in CleanDisk and
    /// SystemTrimCommand, so error values must not be mapped across message types by number.
    /// These numbers are what travels on the wire, so renumbering an existing member changes its
    /// meaning for the other side. OriginalName supplies the name ToString prints.
    /// </summary>
    public enum Error {
      [pbr::OriginalName("SUCCESS")] Success = 0,
      [pbr::OriginalName("NO_DRIVE")] NoDrive = 1,
      /// <summary>
      /// previous request in progress
      /// </summary>
      [pbr::OriginalName("ALREADY_RUNNING")] AlreadyRunning = 2,
      /// <summary>
      /// for example, inaccessible drive
      /// </summary>
      [pbr::OriginalName("FAILED_NO_MOUNT_POINT")] FailedNoMountPoint = 3,
      [pbr::OriginalName("FAILED_NO_SPACE")] FailedNoSpace = 4,
      [pbr::OriginalName("FAILED_FILE_CREATION")] FailedFileCreation = 5,
      /// <summary>
      /// file creation/write
      /// </summary>
      [pbr::OriginalName("FAILED_READ_WRITE")] FailedReadWrite = 6,
      [pbr::OriginalName("BUSY")] Busy = 7,
    }
  }
  #endregion

}

#endregion
}

#endregion Designer generated code
