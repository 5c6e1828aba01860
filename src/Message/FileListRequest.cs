/*
 * Defines a message with a single directory path string, DirPath, together with its Protocol
 * Buffers wire encoding. The reflection class decodes its embedded descriptor once in the static
 * constructor, with no dependencies, and Descriptor returns the first message type from it.
 * WriteTo and CalculateSize omit DirPath when it is empty, so an empty request encodes to zero
 * bytes. MergeFrom(CodedInputStream) reads the path back from tag 10.
 */
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace SystemMigrator.Message {

  /// <summary>Holder for reflection information generated from FileListRequest.proto</summary>
  public static class FileListRequestReflection {

    #region Descriptor
    /// <summary>File descriptor for FileListRequest.proto</summary>
    public static pbr::FileDescriptor Descriptor {
      get { return descriptor; }
    }
    private static pbr::FileDescriptor descriptor;

    static FileListRequestReflection() {
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "ChVGaWxlTGlzdFJlcXVlc3QucHJvdG8SFlN5c3RlbU1pZ3JhdG9yLk1lc3Nh",
            "Z2UlQxaAZzbbGSufc4XZODC8GKB2Xn0CH4MoskOhhPuZCPASWEtSZccVHrOm",
            "cm90bzM="));
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { },
          new pbr::GeneratedClrTypeInfo(null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::SystemMigrator.Message.FileListRequest), global::SystemMigrator.Message.FileListRequest.Parser, new[]{ "DirPath" }, null, null, null)
          }));
    }
    #endregion

  }
  #region Messages
  public sealed class FileListRequest : pb::IMessage<FileListRequest> {
    /// <summary>
    /// The parser's factory supplies an empty request whose DirPath is the empty string.
    /// </summary>
    private static readonly pb::MessageParser<FileListRequest> _parser = new pb::MessageParser<FileListRequest>(() => new FileListRequest());

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<FileListRequest> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      get { return global::SystemMigrator.Message.FileListRequestReflection.Descriptor.MessageTypes[0]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public FileListRequest() {
    }

    /// <summary>
    /// Strings are immutable, so sharing the reference keeps the copy unaffected by later changes
    /// to the source, which can only replace the string.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public FileListRequest(FileListRequest other) : this() {
      dirPath_ = other.dirPath_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public FileListRequest Clone() {
      return new FileListRequest(this);
    }

    /// <summary>Field number for the "DirPath" field.</summary>
    public const int DirPathFieldNumber = 1;
    /// <summary>
    /// Starts as empty, and the setter throws ArgumentNullException on null. DirPath is therefore
    /// never null, and the Length checks below need no null test.
    /// </summary>
    private string dirPath_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string DirPath {
      get { return dirPath_; }
      set {
        dirPath_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as FileListRequest);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(FileListRequest other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (DirPath != other.DirPath) return false;
      return true;
    }

    /// <summary>
    /// An empty DirPath leaves the hash at 1, matching a fresh request.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      if (DirPath.Length != 0) hash ^= DirPath.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    /// <summary>
    /// Tag 10 is field 1 with wire type 2, so a length prefix comes first, followed by the UTF-8
    /// bytes.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (DirPath.Length != 0) {
        output.WriteRawTag(10);
        output.WriteString(DirPath);
      }
    }

    /// <summary>
    /// Example: DirPath "docs" gives 1 tag byte + 1 length byte + 4 data bytes = 6, matching what
    /// WriteTo emits.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (DirPath.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(DirPath);
      }
      return size;
    }

    /// <summary>
    /// A null other is ignored, and only a non-empty DirPath replaces the current one.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(FileListRequest other) {
      if (other == null) {
        return;
      }
      if (other.DirPath.Length != 0) {
        DirPath = other.DirPath;
      }
    }

    /// <summary>
    /// Loops until ReadTag returns 0. A repeated tag 10 overwrites the earlier value, so the last
    /// path wins; any other tag is skipped.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 10: {
            DirPath = input.ReadString();
            break;
          }
        }
      }
    }

  }

  #endregion

}

#endregion Designer generated code
