/*
 * Defines the Error message, an ErrorCode enum value plus a text Description, with the same
 * Google.Protobuf plumbing as the other messages. A static reflection holder builds the descriptor
 * once from embedded bytes. WriteTo and CalculateSize serialize under matching conditions, and
 * Parser with MergeFrom(CodedInputStream) reads the message back. The enum is nested in Types and
 * has two members. Its zero member, UnknownMsgType, is the default, so an Error with that code and
 * an empty description writes no bytes.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace SystemMigrator.Message {

  /// <summary>Holder for reflection information generated from Error.proto</summary>
  public static class ErrorReflection {

    #region Descriptor
    public static pbr::FileDescriptor Descriptor {
      get { return descriptor; }
    }
    private static pbr::FileDescriptor descriptor;

    static ErrorReflection() {
      // The joined base64 literals hold the serialized descriptor; they are decoded and parsed as
      // a whole, so they must stay intact.
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "CgtFcnJvci5wcm90bxIWU3lzdGVtTWlncmF0b3IuTWVzc2FnZSKJAQoFRXJy",
            "b3ISNQoEQ29kZRgBIAEoDjInLlN5c3RlbU1pZ3JhdG9yLk1lc3NhZ2UuRXJy",
            "b3IuRXJyb3JDb2RlEhMKC0Rlc2NyaXB0aW9uGAIgASgJIjQKCUVycm9yQ29k",
            "ZRIUChBVTktOT1dOX01TR19UWVBFEAASEQoNQUNDRVNTX0RFTklFRBABQgJI",
            "A2IGcHJvdG8z"));
      // Registers Error with its two property names and its nested ErrorCode enum, so reflection
      // can map enum numbers to their names.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { },
          new pbr::GeneratedClrTypeInfo(null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::SystemMigrator.Message.Error), global::SystemMigrator.Message.Error.Parser, new[]{ "Code", "Description" }, null, new[]{ typeof(global::SystemMigrator.Message.Error.Types.ErrorCode) }, null)
          }));
    }
    #endregion

  }
  #region Messages
  /// <summary>
  /// Generic error message
  /// </summary>
  public sealed class Error : pb::IMessage<Error> {
    private static readonly pb::MessageParser<Error> _parser = new pb::MessageParser<Error>(() => new Error());

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<Error> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 0 is the only message type in this file's descriptor.
      get { return global::SystemMigrator.Message.ErrorReflection.Descriptor.MessageTypes[0]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public Error() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public Error(Error other) : this() {
      // Both fields can be assigned directly: the enum is a value type and the string is
      // immutable.
      code_ = other.code_;
      description_ = other.description_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public Error Clone() {
      return new Error(this);
    }

    /// <summary>Field number for the "Code" field.</summary>
    public const int CodeFieldNumber = 1;
    /// <summary>
    /// Starts at UnknownMsgType, the zero member, which WriteTo, CalculateSize, MergeFrom and
    /// GetHashCode all treat as absent.
    /// </summary>
    private global::SystemMigrator.Message.Error.Types.ErrorCode code_ = global::SystemMigrator.Message.Error.Types.ErrorCode.UnknownMsgType;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::SystemMigrator.Message.Error.Types.ErrorCode Code {
      get { return code_; }
      set {
        code_ = value;
      }
    }

    /// <summary>Field number for the "Description" field.</summary>
    public const int DescriptionFieldNumber = 2;
    /// <summary>
    /// Starts as the empty string rather than null, so the Length checks elsewhere never meet a
    /// null.
    /// </summary>
    private string description_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string Description {
      get { return description_; }
      set {
        // CheckNotNull throws on null, which keeps Description non-null at all times.
        description_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as Error);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(Error other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (Code != other.Code) return false;
      // The string != operator compares contents ordinally, not references.
      if (Description != other.Description) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // A default code or an empty description contributes nothing, so a default Error hashes to
      // 1.
      if (Code != global::SystemMigrator.Message.Error.Types.ErrorCode.UnknownMsgType) hash ^= Code.GetHashCode();
      if (Description.Length != 0) hash ^= Description.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // The enum is written as its int value after tag 8 (field 1, varint).
      if (Code != global::SystemMigrator.Message.Error.Types.ErrorCode.UnknownMsgType) {
        output.WriteRawTag(8);
        output.WriteEnum((int) Code);
      }
      if (Description.Length != 0) {
        // Tag 18 is field 2 with wire type 2, a length-prefixed UTF-8 string.
        output.WriteRawTag(18);
        output.WriteString(Description);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (Code != global::SystemMigrator.Message.Error.Types.ErrorCode.UnknownMsgType) {
        // ComputeStringSize counts both the length prefix and the UTF-8 bytes, and one more byte
        // is added for the tag. For example, "abc" gives 1 + 1 + 3 = 5 bytes.
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) Code);
      }
      if (Description.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Description);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(Error other) {
      if (other == null) {
        return;
      }
      // Code is copied only when it is not UnknownMsgType, and Description only when it is
      // non-empty, so a merge cannot clear either field.
      if (other.Code != global::SystemMigrator.Message.Error.Types.ErrorCode.UnknownMsgType) {
        Code = other.Code;
      }
      if (other.Description.Length != 0) {
        Description = other.Description;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Unknown tags are skipped and not retained.
            input.SkipLastField();
            break;
          case 8: {
            // The raw number is cast without a range check, so a code outside the two declared
            // members is kept as that number.
            code_ = (global::SystemMigrator.Message.Error.Types.ErrorCode) input.ReadEnum();
            break;
          }
          case 18: {
            // This goes through the setter; if the field is repeated in the input, the last string
            // read wins.
            Description = input.ReadString();
            break;
          }
        }
      }
    }

    #region Nested types
    /// <summary>Container for nested types declared in the Error message type.</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static class Types {
      public enum ErrorCode {
        /// <summary>
        /// A message without field 1 reads back as this member, since the value 0 is never written.
        /// </summary>
        [pbr::OriginalName("UNKNOWN_MSG_TYPE")] UnknownMsgType = 0,
        [pbr::OriginalName("ACCESS_DENIED")] AccessDenied = 1,
      }

    }
    #endregion

  }
  #endregion


  #endregion Designer generated code
}
#pragma warning restore 1591, 0612, 3021
