/*
 * Defines the CopyLogFilesRequest protobuf message, whose only field is the string
 * DestinationDirectory, together with a static holder that builds its descriptor. The holder's
 * static constructor parses embedded descriptor bytes once, and the message's Descriptor property
 * indexes into that result. The descriptor registration in turn refers to the message's Parser.
 * Serialization follows proto3 rules: an empty DestinationDirectory is the default, so it is never
 * written, sized, hashed or merged.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace SystemMigrator.Message {

  /// <summary>Holder for reflection information generated from CopyLogFilesRequest.proto</summary>
  public static partial class CopyLogFilesRequestReflection {
    #region Descriptor
    /// <summary>File descriptor for CopyLogFilesRequest.proto</summary>
    public static pbr::FileDescriptor Descriptor {
      // Reading this property runs the static constructor first, so callers never see the field
      // before it is assigned.
      get { return descriptor; }
    }
    private static pbr::FileDescriptor descriptor;

    static CopyLogFilesRequestReflection() {
      // The embedded bytes are a serialized file descriptor. FromGeneratedCode parses them with no
      // dependency files and binds the one message type to its CLR class, its parser and its
      // property name.
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "ChlDb3B5TG9nRmlsZXNSZXF1ZXN0LnByb3RvEhZTeXN0ZW1NaWdyYXRvci5N",
            "ZXNzYWdlIjMKE0NvcHlMb2dGaWxlc1JlcXVlc3QSHAoURGVzdGluYXRpb25E",
            "aXJlY3RvcnkYASABKAlCAkgDYgZwcm90bzM="));
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { },
          new pbr::GeneratedClrTypeInfo(null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::SystemMigrator.Message.CopyLogFilesRequest), global::SystemMigrator.Message.CopyLogFilesRequest.Parser, new[]{ "DestinationDirectory" }, null, null, null)
          }));
    }
    #endregion
  }
  #region Messages
  /// <summary>
  /// Copy Log File Message to Handler
  /// </summary>
  public sealed partial class CopyLogFilesRequest : pb::IMessage<CopyLogFilesRequest> {
    /// <summary>
    /// A single parser is shared by all callers; its factory lambda creates a fresh, empty instance
    /// for each parse.
    /// </summary>
    private static readonly pb::MessageParser<CopyLogFilesRequest> _parser = new pb::MessageParser<CopyLogFilesRequest>(() => new CopyLogFilesRequest());

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<CopyLogFilesRequest> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 0 is used because this descriptor file declares only this one message type.
      get { return global::SystemMigrator.Message.CopyLogFilesRequestReflection.Descriptor.MessageTypes[0]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public CopyLogFilesRequest() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public CopyLogFilesRequest(CopyLogFilesRequest other) : this() {
      // Strings are immutable, so sharing the reference still yields an independent copy.
      destinationDirectory_ = other.destinationDirectory_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public CopyLogFilesRequest Clone() {
      return new CopyLogFilesRequest(this);
    }

    /// <summary>Field number for the "DestinationDirectory" field.</summary>
    public const int DestinationDirectoryFieldNumber = 1;
    /// <summary>
    /// The field starts empty rather than null, and the setter keeps it non-null, so the Length
    /// checks below never meet null.
    /// </summary>
    private string destinationDirectory_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string DestinationDirectory {
      get { return destinationDirectory_; }
      set {
        // CheckNotNull throws ArgumentNullException on null, so to clear the field, assign an
        // empty string instead.
        destinationDirectory_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as CopyLogFilesRequest);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(CopyLogFilesRequest other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Strings are compared by value with ordinal equality; a null other has already returned
      // false above.
      if (DestinationDirectory != other.DestinationDirectory) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // The seed 1 is XORed only with non-default fields, so messages that are equal under Equals
      // also hash alike.
      if (DestinationDirectory.Length != 0) hash ^= DestinationDirectory.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      // This produces JSON text for diagnostics, not the binary wire form.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (DestinationDirectory.Length != 0) {
        // Tag 10 is (field 1 << 3) | wire type 2, which marks a length-delimited field.
        output.WriteRawTag(10);
        output.WriteString(DestinationDirectory);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (DestinationDirectory.Length != 0) {
        // The size is one tag byte plus the length prefix and the UTF-8 bytes. For example,
        // "C:\Logs" is 7 ASCII bytes, giving 1 + 1 + 7 = 9. This must stay in step with WriteTo.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(DestinationDirectory);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(CopyLogFilesRequest other) {
      if (other == null) {
        return;
      }
      // Only a non-empty value is copied, so merging an empty source never clears a value already
      // set here.
      if (other.DestinationDirectory.Length != 0) {
        DestinationDirectory = other.DestinationDirectory;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of input, which ends the loop.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Unknown fields are skipped and dropped; they are not kept for re-serialization.
            input.SkipLastField();
            break;
          case 10: {
            // If the tag occurs more than once, the last value read wins.
            DestinationDirectory = input.ReadString();
            break;
          }
        }
      }
    }

  }

  #endregion

}

#endregion Designer generated code
