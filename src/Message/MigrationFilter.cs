/*
 * Holds three ordered lists of strings (Paths, Extensions and SystemPaths) and converts them to
 * and from the protobuf binary format. WriteTo and CalculateSize walk the lists in field order 1,
 * 2, 3, and the size must match the bytes written. MergeFrom(CodedInputStream) reads tags until
 * the input ends and appends each string to its list. Parsing into an instance that already holds
 * data therefore adds to it rather than replacing it.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace SystemMigrator.Message {

  #region Messages
  [global::System.Diagnostics.DebuggerDisplayAttribute("{ToString(),nq}")]
  public sealed class MigrationFilter : pb::IMessage<MigrationFilter> {
    /// <summary>
    /// Shared by every parse. The factory hands the parser a fresh, empty instance each time, which
    /// is then filled through MergeFrom(CodedInputStream).
    /// </summary>
    private static readonly pb::MessageParser<MigrationFilter> _parser = new pb::MessageParser<MigrationFilter>(() => new MigrationFilter());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<MigrationFilter> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Reads the first message type from the file descriptor held by MigrationFilterReflection.
      get { return global::SystemMigrator.Message.MigrationFilterReflection.Descriptor.MessageTypes[0]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public MigrationFilter() {
    }

    /// <summary>
    /// Copies each list, so adding to or clearing a clone's lists leaves the source untouched. The
    /// string elements are immutable and may be shared.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public MigrationFilter(MigrationFilter other) : this() {
      paths_ = other.paths_.Clone();
      extensions_ = other.extensions_.Clone();
      systemPaths_ = other.systemPaths_.Clone();
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public MigrationFilter Clone() {
      return new MigrationFilter(this);
    }

    /// <summary>Field number for the "Paths" field.</summary>
    public const int PathsFieldNumber = 1;
    /// <summary>
    /// Tag 10 is field 1 with wire type 2 (length-delimited). Each path is written as its own tag,
    /// length and UTF-8 bytes.
    /// </summary>
    private static readonly pb::FieldCodec<string> _repeated_paths_codec
        = pb::FieldCodec.ForString(10);
    private readonly pbc::RepeatedField<string> paths_ = new pbc::RepeatedField<string>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<string> Paths {
      get { return paths_; }
    }

    /// <summary>Field number for the "Extensions" field.</summary>
    public const int ExtensionsFieldNumber = 2;
    /// <summary>
    /// Tag 18 is field 2 shifted left by three, plus wire type 2.
    /// </summary>
    private static readonly pb::FieldCodec<string> _repeated_extensions_codec
        = pb::FieldCodec.ForString(18);
    private readonly pbc::RepeatedField<string> extensions_ = new pbc::RepeatedField<string>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<string> Extensions {
      get { return extensions_; }
    }

    /// <summary>Field number for the "SystemPaths" field.</summary>
    public const int SystemPathsFieldNumber = 3;
    /// <summary>
    /// Tag 26 is (3 &lt;&lt; 3) | 2 and uses the same string encoding as the other two lists.
    /// </summary>
    private static readonly pb::FieldCodec<string> _repeated_systemPaths_codec
        = pb::FieldCodec.ForString(26);
    private readonly pbc::RepeatedField<string> systemPaths_ = new pbc::RepeatedField<string>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<string> SystemPaths {
      get { return systemPaths_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as MigrationFilter);
    }

    /// <summary>
    /// Two filters are equal only if all three lists hold the same strings in the same order, so
    /// ["a","b"] and ["b","a"] differ.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(MigrationFilter other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if(!paths_.Equals(other.paths_)) return false;
      if(!extensions_.Equals(other.extensions_)) return false;
      if(!systemPaths_.Equals(other.systemPaths_)) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      hash ^= paths_.GetHashCode();
      hash ^= extensions_.GetHashCode();
      hash ^= systemPaths_.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      paths_.WriteTo(output, _repeated_paths_codec);
      extensions_.WriteTo(output, _repeated_extensions_codec);
      systemPaths_.WriteTo(output, _repeated_systemPaths_codec);
    }

    /// <summary>
    /// Worked size: with Paths = ["C:"] and the other lists empty, the total is one tag byte, one
    /// length byte and two string bytes, so 4. Empty lists add nothing.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      size += paths_.CalculateSize(_repeated_paths_codec);
      size += extensions_.CalculateSize(_repeated_extensions_codec);
      size += systemPaths_.CalculateSize(_repeated_systemPaths_codec);
      return size;
    }

    /// <summary>
    /// Appends rather than replaces: merging a filter whose Paths is ["x"] into one already holding
    /// ["x"] leaves ["x","x"]. A null argument changes nothing.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(MigrationFilter other) {
      if (other == null) {
        return;
      }
      paths_.Add(other.paths_);
      extensions_.Add(other.extensions_);
      systemPaths_.Add(other.systemPaths_);
    }

    /// <summary>
    /// Reads until ReadTag returns 0 at the end of the input. Each occurrence of a known tag
    /// appends one string. Tags for other fields are skipped, so unknown fields are dropped rather
    /// than kept.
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
            paths_.AddEntriesFrom(input, _repeated_paths_codec);
            break;
          }
          case 18: {
            extensions_.AddEntriesFrom(input, _repeated_extensions_codec);
            break;
          }
          case 26: {
            systemPaths_.AddEntriesFrom(input, _repeated_systemPaths_codec);
            break;
          }
        }
      }
    }

  }

  #endregion

}

#endregion Designer generated code
