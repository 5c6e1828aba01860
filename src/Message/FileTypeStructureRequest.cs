/*
 * Holds a request made of a list of file type entries, a drive number, an action and a partition
 * number, and converts it to and from the protobuf binary format. Reading goes through Parser,
 * which creates an empty instance and fills it through MergeFrom(CodedInputStream). Writing uses
 * CalculateSize to size the output and WriteTo to emit the bytes, and both skip the same
 * zero-valued fields so the computed size matches what is written. Each nested FileType entry
 * follows the same pattern for its id and two strings. The outer message hands the encoding of its
 * list to one shared codec.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace SystemMigrator.Message {

  #region Messages
  /// <summary>
  /// Scalar fields follow proto3 rules: a zero value counts as unset, so it is not written, not
  /// hashed and not merged.
  /// </summary>
  public sealed class FileTypeStructureRequest : pb::IMessage<FileTypeStructureRequest> {
    /// <summary>
    /// One shared parser whose factory yields a fresh empty message to fill, so parsing never
    /// changes an existing instance.
    /// </summary>
    private static readonly pb::MessageParser<FileTypeStructureRequest> _parser = new pb::MessageParser<FileTypeStructureRequest>(() => new FileTypeStructureRequest());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<FileTypeStructureRequest> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 0 ties this class to the first message in the file's descriptor, and FileType's
      // descriptor is found through this one.
      get { return global::SystemMigrator.Message.FileTypeStructureRequestReflection.Descriptor.MessageTypes[0]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public FileTypeStructureRequest() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public FileTypeStructureRequest(FileTypeStructureRequest other) : this() {
      // Cloning the RepeatedField copies the list and clones each FileType, so entries in the copy
      // can be changed without touching the source; the scalars are plain value copies.
      types_ = other.types_.Clone();
      driveId_ = other.driveId_;
      action_ = other.action_;
      partitionId_ = other.partitionId_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public FileTypeStructureRequest Clone() {
      return new FileTypeStructureRequest(this);
    }

    public const int Types_FieldNumber = 1;
    /// <summary>
    /// Codec for field 1 with tag 10, which is (1 &lt;&lt; 3) | 2, the length-delimited wire type;
    /// each list entry is written as its own tagged, length-prefixed FileType.
    /// </summary>
    private static readonly pb::FieldCodec<global::SystemMigrator.Message.FileTypeStructureRequest.Types.FileType> _repeated_types_codec
        = pb::FieldCodec.ForMessage(10, global::SystemMigrator.Message.FileTypeStructureRequest.Types.FileType.Parser);
    /// <summary>
    /// Readonly and created up front, so Types_ is never null and callers change its contents
    /// rather than replace the list.
    /// </summary>
    private readonly pbc::RepeatedField<global::SystemMigrator.Message.FileTypeStructureRequest.Types.FileType> types_ = new pbc::RepeatedField<global::SystemMigrator.Message.FileTypeStructureRequest.Types.FileType>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::SystemMigrator.Message.FileTypeStructureRequest.Types.FileType> Types_ {
      get { return types_; }
    }

    public const int DriveIdFieldNumber = 2;
    private uint driveId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public uint DriveId {
      get { return driveId_; }
      set {
        driveId_ = value;
      }
    }

    public const int ActionFieldNumber = 3;
    /// <summary>
    /// Defaults to 0, which is Start, so a request with no action on the wire reads back as Start.
    /// </summary>
    private global::SystemMigrator.Message.FileTypeStructureRequest.Types.Action action_ = 0;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::SystemMigrator.Message.FileTypeStructureRequest.Types.Action Action {
      get { return action_; }
      set {
        action_ = value;
      }
    }

    public const int PartitionIdFieldNumber = 4;
    private int partitionId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int PartitionId {
      get { return partitionId_; }
      set {
        partitionId_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as FileTypeStructureRequest);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(FileTypeStructureRequest other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // RepeatedField equality compares the count and then each element in order, so the same
      // entries in a different order make two requests unequal.
      if(!types_.Equals(other.types_)) return false;
      if (DriveId != other.DriveId) return false;
      if (Action != other.Action) return false;
      if (PartitionId != other.PartitionId) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // Fields are folded in with XOR; zero scalars are skipped so they hash like unset fields,
      // which keeps equal messages at equal hashes.
      int hash = 1;
      hash ^= types_.GetHashCode();
      if (DriveId != 0) hash ^= DriveId.GetHashCode();
      if (Action != 0) hash ^= Action.GetHashCode();
      if (PartitionId != 0) hash ^= PartitionId.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Fields are written in field-number order; an empty list writes nothing.
      types_.WriteTo(output, _repeated_types_codec);
      if (DriveId != 0) {
        // 16 is (2 << 3) | 0: field 2 as a varint.
        output.WriteRawTag(16);
        output.WriteUInt32(DriveId);
      }
      if (Action != 0) {
        // 24 is field 3 as a varint; the enum goes out as its number, e.g. Report as 2.
        output.WriteRawTag(24);
        output.WriteEnum((int) Action);
      }
      if (PartitionId != 0) {
        // 32 is field 4 as a varint; a negative PartitionId is sign-extended and takes ten bytes.
        output.WriteRawTag(32);
        output.WriteInt32(PartitionId);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      size += types_.CalculateSize(_repeated_types_codec);
      if (DriveId != 0) {
        // Each scalar costs one tag byte plus its varint length; DriveId 300 needs two varint
        // bytes, so it adds 3.
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(DriveId);
      }
      if (Action != 0) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) Action);
      }
      if (PartitionId != 0) {
        // A negative value counts as ten bytes here, matching what WriteInt32 emits.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(PartitionId);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(FileTypeStructureRequest other) {
      if (other == null) {
        return;
      }
      // Entries are appended, not replaced, so merging the same request twice duplicates its list.
      types_.Add(other.types_);
      // Only nonzero values overwrite, so a merge can never reset a field back to zero.
      if (other.DriveId != 0) {
        DriveId = other.DriveId;
      }
      if (other.Action != 0) {
        Action = other.Action;
      }
      if (other.PartitionId != 0) {
        PartitionId = other.PartitionId;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of the input or of the current length limit, which ends the
      // loop.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Unknown tags are skipped and dropped, so such fields are lost if the message is
            // written out again.
            input.SkipLastField();
            break;
          case 10: {
            // Each occurrence of tag 10 adds one FileType, so entries accumulate in wire order.
            types_.AddEntriesFrom(input, _repeated_types_codec);
            break;
          }
          case 16: {
            DriveId = input.ReadUInt32();
            break;
          }
          case 24: {
            // The number is cast without a range check, so an unknown value such as 7 is kept as
            // an unnamed Action.
            action_ = (global::SystemMigrator.Message.FileTypeStructureRequest.Types.Action) input.ReadEnum();
            break;
          }
          case 32: {
            PartitionId = input.ReadInt32();
            break;
          }
        }
      }
    }

    #region Nested types
    /// <summary>Container for nested types declared in the FileTypeStructureRequest message type.</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static class Types {
      /// <summary>
      /// Start is 0, the default, so it is never written to the wire.
      /// </summary>
      public enum Action {
        [pbr::OriginalName("START")] Start = 0,
        [pbr::OriginalName("STOP")] Stop = 1,
        [pbr::OriginalName("REPORT")] Report = 2,
      }

      /// <summary>
      /// One entry of the request list, a numeric type id plus two strings, encoded under the same
      /// zero-and-empty-skipping rules as the outer message.
      /// </summary>
      public sealed class FileType : pb::IMessage<FileType> {
        private static readonly pb::MessageParser<FileType> _parser = new pb::MessageParser<FileType>(() => new FileType());
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static pb::MessageParser<FileType> Parser { get { return _parser; } }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static pbr::MessageDescriptor Descriptor {
          // Found through the parent's descriptor at NestedTypes index 0.
          get { return global::SystemMigrator.Message.FileTypeStructureRequest.Descriptor.NestedTypes[0]; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        pbr::MessageDescriptor pb::IMessage.Descriptor {
          get { return Descriptor; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public FileType() {
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public FileType(FileType other) : this() {
          typeId_ = other.typeId_;
          // Strings are immutable, so sharing the references still gives an independent copy.
          extensions_ = other.extensions_;
          paths_ = other.paths_;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public FileType Clone() {
          return new FileType(this);
        }

        public const int TypeIdFieldNumber = 1;
        private uint typeId_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public uint TypeId {
          get { return typeId_; }
          set {
            typeId_ = value;
          }
        }

        public const int ExtensionsFieldNumber = 2;
        /// <summary>
        /// Starts empty and the setter rejects null, so the Length checks below always have a
        /// string to read.
        /// </summary>
        private string extensions_ = "";
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public string Extensions {
          get { return extensions_; }
          set {
            // CheckNotNull throws ArgumentNullException on null; assign an empty string to clear
            // the field.
            extensions_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
          }
        }

        public const int PathsFieldNumber = 3;
        private string paths_ = "";
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public string Paths {
          get { return paths_; }
          set {
            paths_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override bool Equals(object other) {
          return Equals(other as FileType);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool Equals(FileType other) {
          if (ReferenceEquals(other, null)) {
            return false;
          }
          if (ReferenceEquals(other, this)) {
            return true;
          }
          if (TypeId != other.TypeId) return false;
          if (Extensions != other.Extensions) return false;
          if (Paths != other.Paths) return false;
          return true;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override int GetHashCode() {
          int hash = 1;
          if (TypeId != 0) hash ^= TypeId.GetHashCode();
          // Empty strings are treated as unset, matching WriteTo, which omits them.
          if (Extensions.Length != 0) hash ^= Extensions.GetHashCode();
          if (Paths.Length != 0) hash ^= Paths.GetHashCode();
          return hash;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override string ToString() {
          return pb::JsonFormatter.ToDiagnosticString(this);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void WriteTo(pb::CodedOutputStream output) {
          if (TypeId != 0) {
            // 8 is (1 << 3) | 0: field 1 as a varint.
            output.WriteRawTag(8);
            output.WriteUInt32(TypeId);
          }
          if (Extensions.Length != 0) {
            // 18 is (2 << 3) | 2: field 2, length-delimited UTF-8.
            output.WriteRawTag(18);
            output.WriteString(Extensions);
          }
          if (Paths.Length != 0) {
            // 26 is (3 << 3) | 2: field 3, length-delimited.
            output.WriteRawTag(26);
            output.WriteString(Paths);
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int CalculateSize() {
          int size = 0;
          if (TypeId != 0) {
            size += 1 + pb::CodedOutputStream.ComputeUInt32Size(TypeId);
          }
          if (Extensions.Length != 0) {
            // The string size counts its length prefix and UTF-8 bytes; a four-character ASCII
            // value adds 1 + 1 + 4 = 6.
            size += 1 + pb::CodedOutputStream.ComputeStringSize(Extensions);
          }
          if (Paths.Length != 0) {
            size += 1 + pb::CodedOutputStream.ComputeStringSize(Paths);
          }
          return size;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void MergeFrom(FileType other) {
          if (other == null) {
            return;
          }
          if (other.TypeId != 0) {
            TypeId = other.TypeId;
          }
          // An empty incoming string leaves the current value unchanged.
          if (other.Extensions.Length != 0) {
            Extensions = other.Extensions;
          }
          if (other.Paths.Length != 0) {
            Paths = other.Paths;
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void MergeFrom(pb::CodedInputStream input) {
          uint tag;
          while ((tag = input.ReadTag()) != 0) {
            switch(tag) {
              default:
                input.SkipLastField();
                break;
              case 8: {
                TypeId = input.ReadUInt32();
                break;
              }
              case 18: {
                Extensions = input.ReadString();
                break;
              }
              case 26: {
                // If a tag appears again, its later value overwrites the earlier one, so the last
                // value on the wire wins.
                Paths = input.ReadString();
                break;
              }
            }
          }
        }

      }

    }
    #endregion

  }

  #endregion

}

#endregion Designer generated code
