/*
 * Defines the CopyLogFilesResponse protobuf message and a static holder that builds its
 * descriptor. The message has four fields: an ErrorCode from the nested Error enum,
 * DestinationDirectory, LogFileBaseName and the LogFilesCopied count. WriteTo, CalculateSize,
 * GetHashCode and message-to-message MergeFrom all skip fields at their defaults (Success, empty
 * string, zero). As a result, a response left at defaults serializes to zero bytes, and an
 * explicit Success cannot be told apart from an unset code. Stream parsing differs from message
 * merging: it overwrites each field with whatever value is read, even a default one.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace SystemMigrator.Message {

  /// <summary>Holder for reflection information generated from CopyLogFilesResponse.proto</summary>
  public static partial class CopyLogFilesResponseReflection {
    #region Descriptor
    /// <summary>File descriptor for CopyLogFilesResponse.proto</summary>
    public static pbr::FileDescriptor Descriptor {
      // Reading this property runs the static constructor first, so the descriptor is assigned
      // before it is returned.
      get { return descriptor; }
    }
    private static pbr::FileDescriptor descriptor;

    static CopyLogFilesResponseReflection() {
      // The embedded bytes are a serialized file descriptor, parsed without dependencies. The enum
      // type array passed below lets reflection map the ErrorCode field to Types.Error.
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "ChpDb3B5TG9nRmlsZXNSZXNwb25zZS5wcm90bxIWU3lzdGVtTWlncmF0b3Iu",
            "TWVzc2FnZSLrAQoUQ29weUxvZ0ZpbGVzUmVzcG9uc2USRQoJRXJyb3JDb2Rl",
            "GAEgASgOMjIuU3lzdGVtTWlncmF0b3IuTWVzc2FnZS5Db3B5TG9nRmlsZXNS",
            "ZXNwb25zZS5FcnJvchIcChREZXN0aW5hdGlvbkRpcmVjdG9yeRgCIAEoCRIX",
            "Cg9Mb2dGaWxlQmFzZU5hbWUYAyABKAkSFgoOTG9nRmlsZXNDb3BpZWQYBCAB",
            "KA0iPQoFRXJyb3ISCwoHU1VDQ0VTUxAAEgoKBkZBSUxFRBABEggKBEJVU1kQ",
            "AhIRCg1JTlZBTElEX1NUQVRFEANCAkgDYgZwcm90bzM="));
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { },
          new pbr::GeneratedClrTypeInfo(null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::SystemMigrator.Message.CopyLogFilesResponse), global::SystemMigrator.Message.CopyLogFilesResponse.Parser, new[]{ "ErrorCode", "DestinationDirectory", "LogFileBaseName", "LogFilesCopied" }, null, new[]{ typeof(global::SystemMigrator.Message.CopyLogFilesResponse.Types.Error) }, null)
          }));
    }
    #endregion
  }
  #region Messages
  /// <summary>
  /// Copy Log File Message to UI
  /// </summary>
  public sealed partial class CopyLogFilesResponse : pb::IMessage<CopyLogFilesResponse> {
    /// <summary>
    /// A single parser is shared by all callers; each parse starts from a new empty instance.
    /// </summary>
    private static readonly pb::MessageParser<CopyLogFilesResponse> _parser = new pb::MessageParser<CopyLogFilesResponse>(() => new CopyLogFilesResponse());

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<CopyLogFilesResponse> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 0 is used because this descriptor file declares only this one message type.
      get { return global::SystemMigrator.Message.CopyLogFilesResponseReflection.Descriptor.MessageTypes[0]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public CopyLogFilesResponse() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public CopyLogFilesResponse(CopyLogFilesResponse other) : this() {
      // Every field is an enum, a string or a uint, so the clone shares nothing mutable with its
      // source.
      errorCode_ = other.errorCode_;
      destinationDirectory_ = other.destinationDirectory_;
      logFileBaseName_ = other.logFileBaseName_;
      logFilesCopied_ = other.logFilesCopied_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public CopyLogFilesResponse Clone() {
      return new CopyLogFilesResponse(this);
    }

    #region Nested types
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static class Types {
      /// <summary>
      /// The numeric values are the wire values, and OriginalName keeps the schema spellings for
      /// JSON and reflection. Success = 0 is the proto3 default, so it is never put on the wire.
      /// </summary>
      public enum Error {
        [pbr::OriginalName("SUCCESS")] Success = 0,
        [pbr::OriginalName("FAILED")] Failed = 1,
        [pbr::OriginalName("BUSY")] Busy = 2,
        [pbr::OriginalName("INVALID_STATE")] InvalidState = 3,
      }
    }

    #endregion

    /// <summary>Field number for the "ErrorCode" field.</summary>
    public const int ErrorCodeFieldNumber = 1;
    /// <summary>
    /// Because the default is Success, a response that never sets ErrorCode reads as successful.
    /// </summary>
    private global::SystemMigrator.Message.CopyLogFilesResponse.Types.Error errorCode_ = global::SystemMigrator.Message.CopyLogFilesResponse.Types.Error.Success;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::SystemMigrator.Message.CopyLogFilesResponse.Types.Error ErrorCode {
      get { return errorCode_; }
      set {
        // There is no range check, so any int cast to Error is stored, including values outside
        // the four named members.
        errorCode_ = value;
      }
    }

    /// <summary>Field number for the "DestinationDirectory" field.</summary>
    public const int DestinationDirectoryFieldNumber = 2;
    private string destinationDirectory_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string DestinationDirectory {
      get { return destinationDirectory_; }
      set {
        // CheckNotNull throws on null; an empty string is the value that means unset.
        destinationDirectory_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "LogFileBaseName" field.</summary>
    public const int LogFileBaseNameFieldNumber = 3;
    private string logFileBaseName_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string LogFileBaseName {
      get { return logFileBaseName_; }
      set {
        // This also rejects null; leaving the field empty keeps it off the wire.
        logFileBaseName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "LogFilesCopied" field.</summary>
    public const int LogFilesCopiedFieldNumber = 4;
    /// <summary>
    /// The count is zero by default, and a zero is never serialized.
    /// </summary>
    private uint logFilesCopied_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public uint LogFilesCopied {
      get { return logFilesCopied_; }
      set {
        logFilesCopied_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as CopyLogFilesResponse);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(CopyLogFilesResponse other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // All four fields must match for the messages to be equal.
      if (ErrorCode != other.ErrorCode) return false;
      if (DestinationDirectory != other.DestinationDirectory) return false;
      if (LogFileBaseName != other.LogFileBaseName) return false;
      if (LogFilesCopied != other.LogFilesCopied) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // Only non-default fields are XORed onto the seed 1, so equal messages always produce the
      // same hash.
      if (ErrorCode != global::SystemMigrator.Message.CopyLogFilesResponse.Types.Error.Success) hash ^= ErrorCode.GetHashCode();
      if (DestinationDirectory.Length != 0) hash ^= DestinationDirectory.GetHashCode();
      if (LogFileBaseName.Length != 0) hash ^= LogFileBaseName.GetHashCode();
      if (LogFilesCopied != 0) hash ^= LogFilesCopied.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Fields are written in field-number order. Tags 8 and 32 are varints (wire type 0) for
      // fields 1 and 4, and tags 18 and 26 are length-delimited for fields 2 and 3.
      if (ErrorCode != global::SystemMigrator.Message.CopyLogFilesResponse.Types.Error.Success) {
        output.WriteRawTag(8);
        // The enum is written as the varint of its int value.
        output.WriteEnum((int) ErrorCode);
      }
      if (DestinationDirectory.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(DestinationDirectory);
      }
      if (LogFileBaseName.Length != 0) {
        output.WriteRawTag(26);
        output.WriteString(LogFileBaseName);
      }
      if (LogFilesCopied != 0) {
        output.WriteRawTag(32);
        output.WriteUInt32(LogFilesCopied);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (ErrorCode != global::SystemMigrator.Message.CopyLogFilesResponse.Types.Error.Success) {
        // For example, ErrorCode Busy (2) costs one tag byte plus one varint byte, 2 in total. A
        // negative cast value would take 10 varint bytes.
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) ErrorCode);
      }
      if (DestinationDirectory.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(DestinationDirectory);
      }
      if (LogFileBaseName.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(LogFileBaseName);
      }
      if (LogFilesCopied != 0) {
        // For example, LogFilesCopied = 300 needs a 2-byte varint, so this adds 1 + 2 = 3 bytes.
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(LogFilesCopied);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(CopyLogFilesResponse other) {
      if (other == null) {
        return;
      }
      // Only non-default values are copied, so merging in a Success response never resets a Failed
      // code already held here.
      if (other.ErrorCode != global::SystemMigrator.Message.CopyLogFilesResponse.Types.Error.Success) {
        ErrorCode = other.ErrorCode;
      }
      if (other.DestinationDirectory.Length != 0) {
        DestinationDirectory = other.DestinationDirectory;
      }
      if (other.LogFileBaseName.Length != 0) {
        LogFileBaseName = other.LogFileBaseName;
      }
      if (other.LogFilesCopied != 0) {
        LogFilesCopied = other.LogFilesCopied;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of input, which ends the loop.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Unknown tags are skipped and not retained.
            input.SkipLastField();
            break;
          case 8: {
            // The backing field is set directly through a cast, so an enum number outside the
            // named members is kept as a raw Error value rather than rejected.
            errorCode_ = (global::SystemMigrator.Message.CopyLogFilesResponse.Types.Error) input.ReadEnum();
            break;
          }
          case 18: {
            DestinationDirectory = input.ReadString();
            break;
          }
          case 26: {
            LogFileBaseName = input.ReadString();
            break;
          }
          case 32: {
            // A repeated tag overwrites the earlier value, so the last one read wins.
            LogFilesCopied = input.ReadUInt32();
            break;
          }
        }
      }
    }

  }

  #endregion

}

#endregion Designer generated code
