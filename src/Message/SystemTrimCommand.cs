/*
 * SystemTrimCommand carries an error code and an Enabled flag in protobuf binary form. The
 * reflection class decodes its schema once, and Descriptor and Parser expose it to the protobuf
 * library. WriteTo and CalculateSize leave out Success and false. The smallest encoding is
 * therefore zero bytes, and with a named error the largest is four. MergeFrom with a stream reads
 * tags 8 and 16 back, while MergeFrom with another message copies only values that are set.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace SystemMigrator.Message {
#region Descriptor
/// <summary>Holder for reflection information generated from SystemTrimCommand.proto</summary>
public static class SystemTrimCommandReflection {

  /// <summary>File descriptor for SystemTrimCommand.proto</summary>
  public static pbr::FileDescriptor Descriptor {
    get { return descriptor; }
  }
  private static pbr::FileDescriptor descriptor;

  /// <summary>
  /// Runs once, before Descriptor is first read. The names ErrorCode and Enabled must match the
  /// properties and stay in the schema's field order.
  /// </summary>
  static SystemTrimCommandReflection() {
    byte[] descriptorData = global::System.Convert.FromBase64String(
        string.Concat(
          "ChdTeXN0ZW1UcmltQ29tbWFuZC5wcm90bxIWU3lzdGVtTWlncmF0b3IuTWVz",
          "c2FnZSKnAQoRU3lzdGVtVHJpbUNvbW1hbmQSQgoJRXJyb3JDb2RlGAEgASgO",
          "Mi8uU3lzdGVtTWlncmF0b3IuTWVzc2FnZS5TeXN0ZW1UcmltQ29tbWFuZC5F",
          "cnJvchIPCgdFbmFibGVkGAIgASgIIj0KBUVycm9yEgsKB1NVQ0NFU1MQABIK",
          "CgZGQUlMRUQQARIICgRCVVNZEAISEQoNSU5WQUxJRF9TVEFURRADQgJIA2IG",
          "cHJvdG8z"));
    descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
        new pbr::FileDescriptor[] { },
        new pbr::GeneratedClrTypeInfo(null, new pbr::GeneratedClrTypeInfo[] {
          new pbr::GeneratedClrTypeInfo(typeof(global::SystemMigrator.Message.SystemTrimCommand), global::SystemMigrator.Message.SystemTrimCommand.Parser, new[]{ "ErrorCode", "Enabled" }, null, new[]{ typeof(global::SystemMigrator.Message.SystemTrimCommand.Types.Error) }, null)
        }));
  }

}
#endregion

#region Messages
[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
[global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
public sealed partial class SystemTrimCommand : pb::IMessage<SystemTrimCommand> {
  private static readonly pb::MessageParser<SystemTrimCommand> _parser = new pb::MessageParser<SystemTrimCommand>(() => new SystemTrimCommand());
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public static pb::MessageParser<SystemTrimCommand> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public static pbr::MessageDescriptor Descriptor {
    // Index 0 is SystemTrimCommand, the one message type registered above.
    get { return global::SystemMigrator.Message.SystemTrimCommandReflection.Descriptor.MessageTypes[0]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public SystemTrimCommand() {
    OnConstruction();
  }

  partial void OnConstruction();

  /// <summary>
  /// Both fields are value types, so the copy is independent of the source.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public SystemTrimCommand(SystemTrimCommand other) : this() {
    errorCode_ = other.errorCode_;
    enabled_ = other.enabled_;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public SystemTrimCommand Clone() {
    return new SystemTrimCommand(this);
  }

  /// <summary>Field number for the "ErrorCode" field.</summary>
  public const int ErrorCodeFieldNumber = 1;
  /// <summary>
  /// Starts at Success (0), the value that WriteTo omits.
  /// </summary>
  private global::SystemMigrator.Message.SystemTrimCommand.Types.Error errorCode_ = global::SystemMigrator.Message.SystemTrimCommand.Types.Error.Success;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public global::SystemMigrator.Message.SystemTrimCommand.Types.Error ErrorCode {
    get { return errorCode_; }
    set {
      errorCode_ = value;
    }
  }

  /// <summary>Field number for the "Enabled" field.</summary>
  public const int EnabledFieldNumber = 2;
  /// <summary>
  /// False is the default and is never written. A command sent with Enabled false decodes the same
  /// way as one with no flag at all.
  /// </summary>
  private bool enabled_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public bool Enabled {
    get { return enabled_; }
    set {
      enabled_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public override bool Equals(object other) {
    return Equals(other as SystemTrimCommand);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public bool Equals(SystemTrimCommand other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    if (ErrorCode != other.ErrorCode) return false;
    if (Enabled != other.Enabled) return false;
    return true;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public override int GetHashCode() {
    int hash = 1;
    // A default instance hashes to 1. Setting only Enabled XORs in true.GetHashCode(), which is 1,
    // giving 0.
    if (ErrorCode != global::SystemMigrator.Message.SystemTrimCommand.Types.Error.Success) hash ^= ErrorCode.GetHashCode();
    if (Enabled != false) hash ^= Enabled.GetHashCode();
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public override string ToString() {
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public void WriteTo(pb::CodedOutputStream output) {
    if (ErrorCode != global::SystemMigrator.Message.SystemTrimCommand.Types.Error.Success) {
      output.WriteRawTag(8);
      output.WriteEnum((int) ErrorCode);
    }
    if (Enabled != false) {
      // Tag 16 is field 2 with wire type 0. WriteBool writes true as the single byte 1.
      output.WriteRawTag(16);
      output.WriteBool(Enabled);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public int CalculateSize() {
    int size = 0;
    if (ErrorCode != global::SystemMigrator.Message.SystemTrimCommand.Types.Error.Success) {
      size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) ErrorCode);
    }
    if (Enabled != false) {
      // One tag byte plus one value byte, since true encodes as 1.
      size += 1 + 1;
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public void MergeFrom(SystemTrimCommand other) {
    if (other == null) {
      return;
    }
    if (other.ErrorCode != global::SystemMigrator.Message.SystemTrimCommand.Types.Error.Success) {
      ErrorCode = other.ErrorCode;
    }
    // A merge can only set Enabled to true, never clear it.
    if (other.Enabled != false) {
      Enabled = other.Enabled;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    // The loop ends when ReadTag returns 0 at the end of the input. A repeated tag overwrites the
    // earlier value.
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          // Unknown tags are skipped without error.
          input.SkipLastField();
          break;
        case 8: {
          // There is no range check, so an error number outside 0 to 3 is kept as an unnamed
          // value.
          errorCode_ = (global::SystemMigrator.Message.SystemTrimCommand.Types.Error) input.ReadEnum();
          break;
        }
        case 16: {
          Enabled = input.ReadBool();
          break;
        }
      }
    }
  }

  #region Nested types
  /// <summary>Container for nested types declared in the SystemTrimCommand message type.</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public static partial class Types {
    /// <summary>
    /// This enum has the same names and numbers as the Error enums of CleanDisk and
    /// MigrationFilterSystemPaths, but it is a separate type. A value from one of those needs an
    /// explicit cast to become this one.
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
