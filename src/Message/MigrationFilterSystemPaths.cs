/*
 * MigrationFilterSystemPaths carries an error code, a drive number, a partition number and two
 * lists of path strings in protobuf binary form. Scalar fields are left off the wire when at their
 * default. Each list element is written as its own length-prefixed string under tag 34 or 42.
 * Reading a stream overwrites scalars and appends list entries, and MergeFrom with another message
 * follows the same pattern. The copy constructor clones both lists, so a copy can be edited
 * without touching its source.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace SystemMigrator.Message {
#region Messages
[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
[global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
public sealed partial class MigrationFilterSystemPaths : pb::IMessage<MigrationFilterSystemPaths> {
  /// <summary>
  /// A shared parser whose factory starts each parse from a message with default scalars and two
  /// empty lists.
  /// </summary>
  private static readonly pb::MessageParser<MigrationFilterSystemPaths> _parser = new pb::MessageParser<MigrationFilterSystemPaths>(() => new MigrationFilterSystemPaths());
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public static pb::MessageParser<MigrationFilterSystemPaths> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public static pbr::MessageDescriptor Descriptor {
    get { return global::SystemMigrator.Message.MigrationFilterSystemPathsReflection.Descriptor.MessageTypes[0]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public MigrationFilterSystemPaths() {
    OnConstruction();
  }

  partial void OnConstruction();

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public MigrationFilterSystemPaths(MigrationFilterSystemPaths other) : this() {
    errorCode_ = other.errorCode_;
    driveID_ = other.driveID_;
    partitionID_ = other.partitionID_;
    // Clone makes a new list holding the same string references. Strings cannot change, so editing
    // either list leaves the other as it was.
    systemPaths_ = other.systemPaths_.Clone();
    systemIgnoredPaths_ = other.systemIgnoredPaths_.Clone();
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public MigrationFilterSystemPaths Clone() {
    return new MigrationFilterSystemPaths(this);
  }

  /// <summary>Field number for the "ErrorCode" field.</summary>
  public const int ErrorCodeFieldNumber = 1;
  /// <summary>
  /// Success is numbered 0, so it is both the starting value and the value left off the wire.
  /// </summary>
  private global::SystemMigrator.Message.MigrationFilterSystemPaths.Types.Error errorCode_ = global::SystemMigrator.Message.MigrationFilterSystemPaths.Types.Error.Success;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public global::SystemMigrator.Message.MigrationFilterSystemPaths.Types.Error ErrorCode {
    get { return errorCode_; }
    set {
      errorCode_ = value;
    }
  }

  /// <summary>Field number for the "DriveID" field.</summary>
  public const int DriveIDFieldNumber = 2;
  private uint driveID_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public uint DriveID {
    get { return driveID_; }
    set {
      driveID_ = value;
    }
  }

  /// <summary>Field number for the "PartitionID" field.</summary>
  public const int PartitionIDFieldNumber = 3;
  /// <summary>
  /// As with DriveID, a PartitionID of 0 is not written and cannot be told apart from one never
  /// set.
  /// </summary>
  private uint partitionID_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public uint PartitionID {
    get { return partitionID_; }
    set {
      partitionID_ = value;
    }
  }

  /// <summary>Field number for the "SystemPaths" field.</summary>
  public const int SystemPathsFieldNumber = 4;
  /// <summary>
  /// 34 is the full tag for field 4 with wire type 2 (length-delimited): 4 &lt;&lt; 3 | 2.
  /// </summary>
  private static readonly pb::FieldCodec<string> _repeated_systemPaths_codec
      = pb::FieldCodec.ForString(34);
  /// <summary>
  /// The list is readonly and reached only through its getter. Callers add or clear entries in
  /// place rather than replacing the list.
  /// </summary>
  private readonly pbc::RepeatedField<string> systemPaths_ = new pbc::RepeatedField<string>();
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public pbc::RepeatedField<string> SystemPaths {
    get { return systemPaths_; }
  }

  /// <summary>Field number for the "SystemIgnoredPaths" field.</summary>
  public const int SystemIgnoredPathsFieldNumber = 5;
  /// <summary>
  /// 42 is field 5 with wire type 2: 5 &lt;&lt; 3 | 2.
  /// </summary>
  private static readonly pb::FieldCodec<string> _repeated_systemIgnoredPaths_codec
      = pb::FieldCodec.ForString(42);
  private readonly pbc::RepeatedField<string> systemIgnoredPaths_ = new pbc::RepeatedField<string>();
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public pbc::RepeatedField<string> SystemIgnoredPaths {
    get { return systemIgnoredPaths_; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public override bool Equals(object other) {
    return Equals(other as MigrationFilterSystemPaths);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public bool Equals(MigrationFilterSystemPaths other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    if (ErrorCode != other.ErrorCode) return false;
    if (DriveID != other.DriveID) return false;
    if (PartitionID != other.PartitionID) return false;
    // List equality compares the count and then each element in order, so the same paths in a
    // different order are unequal.
    if(!systemPaths_.Equals(other.systemPaths_)) return false;
    if(!systemIgnoredPaths_.Equals(other.systemIgnoredPaths_)) return false;
    return true;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public override int GetHashCode() {
    int hash = 1;
    if (ErrorCode != global::SystemMigrator.Message.MigrationFilterSystemPaths.Types.Error.Success) hash ^= ErrorCode.GetHashCode();
    if (DriveID != 0) hash ^= DriveID.GetHashCode();
    if (PartitionID != 0) hash ^= PartitionID.GetHashCode();
    // Both lists are XORed in even when empty, while the scalars enter only when they are not at
    // their default.
    hash ^= systemPaths_.GetHashCode();
    hash ^= systemIgnoredPaths_.GetHashCode();
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public override string ToString() {
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public void WriteTo(pb::CodedOutputStream output) {
    if (ErrorCode != global::SystemMigrator.Message.MigrationFilterSystemPaths.Types.Error.Success) {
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
    // Writes one tag and one length-prefixed UTF-8 string per element. An empty list writes
    // nothing.
    systemPaths_.WriteTo(output, _repeated_systemPaths_codec);
    systemIgnoredPaths_.WriteTo(output, _repeated_systemIgnoredPaths_codec);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public int CalculateSize() {
    int size = 0;
    if (ErrorCode != global::SystemMigrator.Message.MigrationFilterSystemPaths.Types.Error.Success) {
      size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) ErrorCode);
    }
    if (DriveID != 0) {
      size += 1 + pb::CodedOutputStream.ComputeUInt32Size(DriveID);
    }
    if (PartitionID != 0) {
      size += 1 + pb::CodedOutputStream.ComputeUInt32Size(PartitionID);
    }
    // Each element costs one tag byte, the varint of its UTF-8 byte count, and the bytes
    // themselves. A list of "ab" and "cde" adds (1+1+2) + (1+1+3) = 9.
    size += systemPaths_.CalculateSize(_repeated_systemPaths_codec);
    size += systemIgnoredPaths_.CalculateSize(_repeated_systemIgnoredPaths_codec);
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public void MergeFrom(MigrationFilterSystemPaths other) {
    if (other == null) {
      return;
    }
    if (other.ErrorCode != global::SystemMigrator.Message.MigrationFilterSystemPaths.Types.Error.Success) {
      ErrorCode = other.ErrorCode;
    }
    if (other.DriveID != 0) {
      DriveID = other.DriveID;
    }
    if (other.PartitionID != 0) {
      PartitionID = other.PartitionID;
    }
    // Lists are appended, not replaced, so merging the same source twice doubles its entries.
    systemPaths_.Add(other.systemPaths_);
    systemIgnoredPaths_.Add(other.systemIgnoredPaths_);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          // Tags other than the five handled below are skipped.
          input.SkipLastField();
          break;
        case 8: {
          // The number is cast with no range check, so a value outside 0 to 3 is stored as an
          // unnamed Error value.
          errorCode_ = (global::SystemMigrator.Message.MigrationFilterSystemPaths.Types.Error) input.ReadEnum();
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
        case 34: {
          // Each tag 34 adds one string, so entries build up in the order they appear in the
          // input.
          systemPaths_.AddEntriesFrom(input, _repeated_systemPaths_codec);
          break;
        }
        case 42: {
          systemIgnoredPaths_.AddEntriesFrom(input, _repeated_systemIgnoredPaths_codec);
          break;
        }
      }
    }
  }

  #region Nested types
  /// <summary>Container for nested types declared in the MigrationFilterSystemPaths message type.</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public static partial class Types {
    /// <summary>
    /// These numbers, not the names, are what goes on the wire in field 1.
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
