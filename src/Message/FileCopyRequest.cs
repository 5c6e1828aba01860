/*
 * Defines a message that carries a source disk and partition number, a destination disk and
 * partition number, an optional MigrationFilter and a verify flag, and converts it to and from the
 * Protocol Buffers wire format. The reflection class decodes an embedded descriptor once in its
 * static constructor and lists the MigrationFilter descriptor as a dependency. The message's
 * Descriptor property reads the first message type from that descriptor. WriteTo writes the bytes,
 * and CalculateSize must predict their count field for field; MergeFrom(CodedInputStream) reads
 * them back by dispatching on the same tags. Fields holding zero, false or null are left off the
 * wire, so they read back as defaults.
 */
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace SystemMigrator.Message {

  /// <summary>Holder for reflection information generated from FileCopyRequest.proto</summary>
  public static class FileCopyRequestReflection {

    #region Descriptor
    /// <summary>File descriptor for FileCopyRequest.proto</summary>
    public static pbr::FileDescriptor Descriptor {
      get { return descriptor; }
    }
    private static pbr::FileDescriptor descriptor;

    /// <summary>
    /// Runs once, before the first use of Descriptor. The dependency array must contain the
    /// MigrationFilter descriptor so that field 5 can resolve its message type. The name list must
    /// match the FileCopyRequest property names in field order, because reflection finds the
    /// accessors by these names.
    /// </summary>
    static FileCopyRequestReflection() {
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "ChVGaWxlQ29weVJlcXVlc3QucHJvdG8SFlN5c3RlbU1pZ3JhdG9yLk1lc3Nh",
            "Z2UaFU1pZ3JhdGlvbkZpbHRlci5wcm90byLQAQoPRmlsZUNvcHlSZXF1ZXN0",
            "EhQKDFNvdXJjZURpc2tJRBgBIAEoDRIZChFTb3VyY2VQYXJ0aXRpb25JRBgC",
            "IAEoDRIZChFEZXN0aW5hdGlvbkRpc2tJRBgDIAEoDRIeChZEZXN0aW5hdGlv",
            "blBhcnRpdGlvbklEGAQgASgNEjgKB0ZpbHRlcnMYBSABKAsyJy5TeXN0ZW1N",
            "aWdyYXRvci5NZXNzYWdlLk1pZ3JhdGlvbkZpbHRlchIXCg9WZXJpZnlBZnRl",
            "ckNvcHkYBiABKAhCAkgDYgZwcm90bzM="));
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { global::SystemMigrator.Message.MigrationFilterReflection.Descriptor, },
          new pbr::GeneratedClrTypeInfo(null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::SystemMigrator.Message.FileCopyRequest), global::SystemMigrator.Message.FileCopyRequest.Parser, new[]{ "SourceDiskID", "SourcePartitionID", "DestinationDiskID", "DestinationPartitionID", "Filters", "VerifyAfterCopy" }, null, null, null)
          }));
    }
    #endregion

  }
  #region Messages
  public sealed class FileCopyRequest : pb::IMessage<FileCopyRequest> {
    /// <summary>
    /// Shared parser whose factory gives each parse a fresh, empty instance, which
    /// MergeFrom(CodedInputStream) then fills.
    /// </summary>
    private static readonly pb::MessageParser<FileCopyRequest> _parser = new pb::MessageParser<FileCopyRequest>(() => new FileCopyRequest());

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<FileCopyRequest> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 0 is used because this message is the only type registered in the reflection class's
      // type list.
      get { return global::SystemMigrator.Message.FileCopyRequestReflection.Descriptor.MessageTypes[0]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public FileCopyRequest() {
    }

    /// <summary>
    /// Value fields are copied directly. Filters takes the result of other.Filters.Clone() rather
    /// than the reference itself, and stays null when other has no filter.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public FileCopyRequest(FileCopyRequest other) : this() {
      sourceDiskID_ = other.sourceDiskID_;
      sourcePartitionID_ = other.sourcePartitionID_;
      destinationDiskID_ = other.destinationDiskID_;
      destinationPartitionID_ = other.destinationPartitionID_;
      Filters = other.filters_ != null ? other.Filters.Clone() : null;
      verifyAfterCopy_ = other.verifyAfterCopy_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public FileCopyRequest Clone() {
      return new FileCopyRequest(this);
    }

    /// <summary>Field number for the "SourceDiskID" field.</summary>
    public const int SourceDiskIDFieldNumber = 1;
    private uint sourceDiskID_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public uint SourceDiskID {
      get { return sourceDiskID_; }
      set {
        sourceDiskID_ = value;
      }
    }

    /// <summary>Field number for the "SourcePartitionID" field.</summary>
    public const int SourcePartitionIDFieldNumber = 2;
    private uint sourcePartitionID_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public uint SourcePartitionID {
      get { return sourcePartitionID_; }
      set {
        sourcePartitionID_ = value;
      }
    }

    /// <summary>Field number for the "DestinationDiskID" field.</summary>
    public const int DestinationDiskIDFieldNumber = 3;
    private uint destinationDiskID_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public uint DestinationDiskID {
      get { return destinationDiskID_; }
      set {
        destinationDiskID_ = value;
      }
    }

    /// <summary>Field number for the "DestinationPartitionID" field.</summary>
    public const int DestinationPartitionIDFieldNumber = 4;
    private uint destinationPartitionID_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public uint DestinationPartitionID {
      get { return destinationPartitionID_; }
      set {
        destinationPartitionID_ = value;
      }
    }

    /// <summary>Field number for the "Filters" field.</summary>
    public const int FiltersFieldNumber = 5;
    /// <summary>
    /// Null means no filter was set; WriteTo, CalculateSize, GetHashCode and MergeFrom all test for
    /// null, not for an empty filter.
    /// </summary>
    private global::SystemMigrator.Message.MigrationFilter filters_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::SystemMigrator.Message.MigrationFilter Filters {
      get { return filters_; }
      set {
        filters_ = value;
      }
    }

    /// <summary>Field number for the "VerifyAfterCopy" field.</summary>
    public const int VerifyAfterCopyFieldNumber = 6;
    private bool verifyAfterCopy_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool VerifyAfterCopy {
      get { return verifyAfterCopy_; }
      set {
        verifyAfterCopy_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as FileCopyRequest);
    }

    /// <summary>
    /// Compares every field. Filters goes through object.Equals, which treats two nulls as equal
    /// and a null against a non-null as unequal before it calls the filter's own Equals.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(FileCopyRequest other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (SourceDiskID != other.SourceDiskID) return false;
      if (SourcePartitionID != other.SourcePartitionID) return false;
      if (DestinationDiskID != other.DestinationDiskID) return false;
      if (DestinationPartitionID != other.DestinationPartitionID) return false;
      if (!object.Equals(Filters, other.Filters)) return false;
      if (VerifyAfterCopy != other.VerifyAfterCopy) return false;
      return true;
    }

    /// <summary>
    /// Starts at 1 and XORs in only the fields that differ from their defaults, so an all-default
    /// request hashes to 1. For example, SourceDiskID 5 alone gives 1 ^ 5 = 4, since a uint hashes
    /// to its own value.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      if (SourceDiskID != 0) hash ^= SourceDiskID.GetHashCode();
      if (SourcePartitionID != 0) hash ^= SourcePartitionID.GetHashCode();
      if (DestinationDiskID != 0) hash ^= DestinationDiskID.GetHashCode();
      if (DestinationPartitionID != 0) hash ^= DestinationPartitionID.GetHashCode();
      if (filters_ != null) hash ^= Filters.GetHashCode();
      if (VerifyAfterCopy != false) hash ^= VerifyAfterCopy.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    /// <summary>
    /// Each raw tag is the field number times 8 plus the wire type. Tags 8, 16, 24 and 32 are
    /// fields 1 to 4 as varints; 42 is field 5 (5*8+2) as a length-prefixed message; 48 is field 6
    /// as a varint bool. Fields go out in field-number order, and default fields are skipped.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (SourceDiskID != 0) {
        output.WriteRawTag(8);
        output.WriteUInt32(SourceDiskID);
      }
      if (SourcePartitionID != 0) {
        output.WriteRawTag(16);
        output.WriteUInt32(SourcePartitionID);
      }
      if (DestinationDiskID != 0) {
        output.WriteRawTag(24);
        output.WriteUInt32(DestinationDiskID);
      }
      if (DestinationPartitionID != 0) {
        output.WriteRawTag(32);
        output.WriteUInt32(DestinationPartitionID);
      }
      if (filters_ != null) {
        output.WriteRawTag(42);
        output.WriteMessage(Filters);
      }
      if (VerifyAfterCopy != false) {
        output.WriteRawTag(48);
        output.WriteBool(VerifyAfterCopy);
      }
    }

    /// <summary>
    /// Must match WriteTo byte for byte, because the library uses this size as the length prefix
    /// when the message is nested. Every tag here fits in one byte, hence the 1 +. Example:
    /// SourceDiskID 300 needs a two-byte varint, which gives 3 bytes; VerifyAfterCopy true costs a
    /// tag plus one byte, hence 1 + 1.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (SourceDiskID != 0) {
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(SourceDiskID);
      }
      if (SourcePartitionID != 0) {
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(SourcePartitionID);
      }
      if (DestinationDiskID != 0) {
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(DestinationDiskID);
      }
      if (DestinationPartitionID != 0) {
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(DestinationPartitionID);
      }
      if (filters_ != null) {
        // ComputeMessageSize counts the filter's own length prefix as well as its body.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Filters);
      }
      if (VerifyAfterCopy != false) {
        size += 1 + 1;
      }
      return size;
    }

    /// <summary>
    /// A null other leaves this instance unchanged. Only non-default scalars overwrite, so merging
    /// a request whose DestinationDiskID is 0 keeps the current value; a zero can never clear a
    /// field this way.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(FileCopyRequest other) {
      if (other == null) {
        return;
      }
      if (other.SourceDiskID != 0) {
        SourceDiskID = other.SourceDiskID;
      }
      if (other.SourcePartitionID != 0) {
        SourcePartitionID = other.SourcePartitionID;
      }
      if (other.DestinationDiskID != 0) {
        DestinationDiskID = other.DestinationDiskID;
      }
      if (other.DestinationPartitionID != 0) {
        DestinationPartitionID = other.DestinationPartitionID;
      }
      // A present filter is merged into the existing one rather than replacing it; an empty filter
      // is created first when none exists.
      if (other.filters_ != null) {
        if (filters_ == null) {
          filters_ = new global::SystemMigrator.Message.MigrationFilter();
        }
        Filters.MergeFrom(other.Filters);
      }
      if (other.VerifyAfterCopy != false) {
        VerifyAfterCopy = other.VerifyAfterCopy;
      }
    }

    /// <summary>
    /// Reads tags until ReadTag returns 0 at the end of input. A repeated scalar tag overwrites the
    /// earlier value, so the last occurrence wins. Unknown tags are passed to SkipLastField and not
    /// stored.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 8: {
            SourceDiskID = input.ReadUInt32();
            break;
          }
          case 16: {
            SourcePartitionID = input.ReadUInt32();
            break;
          }
          case 24: {
            DestinationDiskID = input.ReadUInt32();
            break;
          }
          case 32: {
            DestinationPartitionID = input.ReadUInt32();
            break;
          }
          // A second field 5 in the stream merges into the filter read earlier instead of
          // replacing it.
          case 42: {
            if (filters_ == null) {
              filters_ = new global::SystemMigrator.Message.MigrationFilter();
            }
            input.ReadMessage(filters_);
            break;
          }
          case 48: {
            VerifyAfterCopy = input.ReadBool();
            break;
          }
        }
      }
    }

  }

  #endregion

}

#endregion Designer generated code
