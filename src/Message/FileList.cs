/*
 * Defines a message holding one path string and two maps, named Files and Directories, from string
 * keys to unsigned 64-bit values, together with its Protocol Buffers wire encoding. The reflection
 * class builds its descriptor once from embedded data, with no dependencies. The maps are created
 * with each instance and exposed through getters only, so callers change their contents rather
 * than replacing them. The copy constructor is the only place the maps are reassigned. WriteTo,
 * CalculateSize and MergeFrom(CodedInputStream) share two static map codecs, so writing, sizing
 * and reading agree on the layout.
 */
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace SystemMigrator.Message {

  /// <summary>Holder for reflection information generated from FileList.proto</summary>
  public static class FileListReflection {

    #region Descriptor
    /// <summary>File descriptor for FileList.proto</summary>
    public static pbr::FileDescriptor Descriptor {
      get { return descriptor; }
    }
    private static pbr::FileDescriptor descriptor;

    static FileListReflection() {
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "Cg5GaWxlTGlzdC5wcm90bxIWU3lzdGVtTWlncmF0b3IuTWVzc2FnZSL+AQoI",
            "RmlsZUxpc3QSDAoEUGF0aBgBIAEoCRI6CgVGaWxlcxgCIAMoCzIrLlN5c3Rl",
            "bU1pZ3JhdG9yLk1lc3NhZ2UuRmlsZUxpc3QuRmlsZXNFbnRyeRJGCgtEaXJl",
            "Y3RvcmllcxgDIAMoCzIxLlN5c3RlbU1pZ3JhdG9yLk1lc3NhZ2UuRmlsZUxp",
            "c3QuRGlyZWN0b3JpZXNFbnRyeRosCgpGaWxlc0VudHJ5EgsKA2tleRgBIAEo",
            "CRINCgV2YWx1ZRgCIAEoBDoCOAEaMgoQRGlyZWN0b3JpZXNFbnRyeRILCgNr",
            "ZXkYASABKAkSDQoFdmFsdWUYAiABKAQ6AjgBQgJIA2IGcHJvdG8z"));
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { },
          new pbr::GeneratedClrTypeInfo(null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::SystemMigrator.Message.FileList), global::SystemMigrator.Message.FileList.Parser, new[]{ "Path", "Files", "Directories" }, null, null, new pbr::GeneratedClrTypeInfo[] {null, null, })
          }));
    }
    #endregion

  }
  #region Messages
  public sealed class FileList : pb::IMessage<FileList> {
    private static readonly pb::MessageParser<FileList> _parser = new pb::MessageParser<FileList>(() => new FileList());
    /// <summary>
    /// Readonly, so an instance keeps the same map objects after construction; Files and
    /// Directories return them directly for callers to fill.
    /// </summary>
    private readonly pbc::MapField<string, ulong> files_ = new pbc::MapField<string, ulong>();
    private readonly pbc::MapField<string, ulong> directories_ = new pbc::MapField<string, ulong>();

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<FileList> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      get { return global::SystemMigrator.Message.FileListReflection.Descriptor.MessageTypes[0]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public FileList() {
    }

    /// <summary>
    /// this() first runs the field initializers; the maps are then replaced by Clone() results, so
    /// the copy holds its own MapField instances. The path string is immutable and can be shared.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public FileList(FileList other) : this() {
      path_ = other.path_;
      files_ = other.files_.Clone();
      directories_ = other.directories_.Clone();
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public FileList Clone() {
      return new FileList(this);
    }

    /// <summary>Field number for the "Path" field.</summary>
    public const int PathFieldNumber = 1;
    /// <summary>
    /// Starts as empty rather than null, and the setter throws ArgumentNullException on null. As a
    /// result, the Path.Length checks below never meet null.
    /// </summary>
    private string path_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string Path {
      get { return path_; }
      set {
        path_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "Files" field.</summary>
    public const int FilesFieldNumber = 2;
    /// <summary>
    /// Each map entry is encoded as a small message. The key uses tag 10 (field 1, string) and the
    /// value uses tag 16 (field 2, varint); the whole entry goes under tag 18, which is field 2
    /// (Files) with wire type 2.
    /// </summary>
    private static readonly pbc::MapField<string, ulong>.Codec _map_files_codec
        = new pbc::MapField<string, ulong>.Codec(pb::FieldCodec.ForString(10), pb::FieldCodec.ForUInt64(16), 18);
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::MapField<string, ulong> Files {
      get { return files_; }
    }

    /// <summary>Field number for the "Directories" field.</summary>
    public const int DirectoriesFieldNumber = 3;
    /// <summary>
    /// Uses the same key and value tags as the Files codec; only the entry tag differs, with 26
    /// being field 3 (Directories) and wire type 2.
    /// </summary>
    private static readonly pbc::MapField<string, ulong>.Codec _map_directories_codec
        = new pbc::MapField<string, ulong>.Codec(pb::FieldCodec.ForString(10), pb::FieldCodec.ForUInt64(16), 26);
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::MapField<string, ulong> Directories {
      get { return directories_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as FileList);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(FileList other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (Path != other.Path) return false;
      if (!Files.Equals(other.Files)) return false;
      if (!Directories.Equals(other.Directories)) return false;
      return true;
    }

    /// <summary>
    /// The map hashes are always XORed in, even when the maps are empty, whereas Path is skipped
    /// when it is empty.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      if (Path.Length != 0) hash ^= Path.GetHashCode();
      hash ^= Files.GetHashCode();
      hash ^= Directories.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (Path.Length != 0) {
        output.WriteRawTag(10);
        output.WriteString(Path);
      }
      files_.WriteTo(output, _map_files_codec);
      directories_.WriteTo(output, _map_directories_codec);
    }

    /// <summary>
    /// Example: Path "ab" costs 1 tag byte + 1 length byte + 2 data bytes = 4. Each map then adds
    /// the size of its entries through the shared codec.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (Path.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Path);
      }
      size += files_.CalculateSize(_map_files_codec);
      size += directories_.CalculateSize(_map_directories_codec);
      return size;
    }

    /// <summary>
    /// A null other is ignored. An empty Path does not overwrite the current one, while the entries
    /// from other's maps are added into the existing maps.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(FileList other) {
      if (other == null) {
        return;
      }
      if (other.Path.Length != 0) {
        Path = other.Path;
      }
      files_.Add(other.files_);
      directories_.Add(other.directories_);
    }

    /// <summary>
    /// Each occurrence of tag 18 or 26 carries one map entry, so a map with several entries arrives
    /// as repeated tags, each read through the matching codec.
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
            Path = input.ReadString();
            break;
          }
          case 18: {
            files_.AddEntriesFrom(input, _map_files_codec);
            break;
          }
          case 26: {
            directories_.AddEntriesFrom(input, _map_directories_codec);
            break;
          }
        }
      }
    }

  }

  #endregion

}

#endregion Designer generated code
