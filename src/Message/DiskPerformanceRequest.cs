/*
 * Defines the DiskPerformanceRequest message, made of three unsigned numbers (a drive id, a file
 * size and a chunk size), together with its Google.Protobuf binary form. A static reflection
 * holder builds the file descriptor once from embedded bytes, and the message's Descriptor
 * property reads its type from that descriptor. Serialization goes through WriteTo, and
 * CalculateSize gives the same byte count under the same conditions. Parsing goes through Parser,
 * which creates an empty instance and fills it with MergeFrom(CodedInputStream). Fields left at
 * zero are omitted on the wire, so an all-zero request serializes to no bytes and parses back
 * equal.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace SystemMigrator.Message {

  /// <summary>Holder for reflection information generated from DiskPerformanceRequest.proto</summary>
  public static class DiskPerformanceRequestReflection {

    #region Descriptor
    /// <summary>
    /// Returns the descriptor that the static constructor built; the first access runs that
    /// constructor, so the field is assigned before it is read.
    /// </summary>
    public static pbr::FileDescriptor Descriptor {
      get { return descriptor; }
    }
    private static pbr::FileDescriptor descriptor;

    static DiskPerformanceRequestReflection() {
      // The descriptor bytes are stored as base64 text split over several literals, which are
      // joined and then decoded. The descriptor is parsed from exactly these bytes, so the text
      // must stay intact.
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "ChxEaXNrUGVyZm9ybWFuY2VSZXF1ZXN0LnByb3RvEhZTeXN0ZW1NaWdyYXRv",
            "ci5NZXNzYWdlIlwKFkRpc2tQZXJmb3JtYW5jZVJlcXVlc3QSDwoHRHJpdmVJ",
            "RBgBIAEoDRIXCg9GaWxlU2l6ZUluQnl0ZXMYAiABKAQSGAoQQ2h1bmtTaXpl",
            "SW5CeXRlcxgDIAEoDUICSANiBnByb3RvMw=="));
      // No dependency descriptors are passed. The single type entry ties the
      // DiskPerformanceRequest class, its parser and its three property names to the message in
      // the descriptor.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { },
          new pbr::GeneratedClrTypeInfo(null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::SystemMigrator.Message.DiskPerformanceRequest), global::SystemMigrator.Message.DiskPerformanceRequest.Parser, new[]{ "DriveID", "FileSizeInBytes", "ChunkSizeInBytes" }, null, null, null)
          }));
    }
    #endregion

  }
  #region Messages
  /// <summary>
  /// Disk performance test request message
  /// </summary>
  public sealed class DiskPerformanceRequest : pb::IMessage<DiskPerformanceRequest> {
    /// <summary>
    /// One parser is shared by all callers; its factory lambda gives each parse a fresh, all-zero
    /// instance to merge into.
    /// </summary>
    private static readonly pb::MessageParser<DiskPerformanceRequest> _parser = new pb::MessageParser<DiskPerformanceRequest>(() => new DiskPerformanceRequest());

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<DiskPerformanceRequest> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 0 is the only message type registered for this file.
      get { return global::SystemMigrator.Message.DiskPerformanceRequestReflection.Descriptor.MessageTypes[0]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public DiskPerformanceRequest() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public DiskPerformanceRequest(DiskPerformanceRequest other) : this() {
      // All three fields are value types, so copying them makes the clone fully independent of the
      // source.
      driveID_ = other.driveID_;
      fileSizeInBytes_ = other.fileSizeInBytes_;
      chunkSizeInBytes_ = other.chunkSizeInBytes_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public DiskPerformanceRequest Clone() {
      return new DiskPerformanceRequest(this);
    }

    /// <summary>Field number for the "DriveID" field.</summary>
    public const int DriveIDFieldNumber = 1;
    private uint driveID_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public uint DriveID {
      get { return driveID_; }
      set {
        driveID_ = value;
      }
    }

    /// <summary>Field number for the "FileSizeInBytes" field.</summary>
    public const int FileSizeInBytesFieldNumber = 2;
    private ulong fileSizeInBytes_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ulong FileSizeInBytes {
      get { return fileSizeInBytes_; }
      set {
        fileSizeInBytes_ = value;
      }
    }

    /// <summary>Field number for the "ChunkSizeInBytes" field.</summary>
    public const int ChunkSizeInBytesFieldNumber = 3;
    private uint chunkSizeInBytes_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public uint ChunkSizeInBytes {
      get { return chunkSizeInBytes_; }
      set {
        chunkSizeInBytes_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as DiskPerformanceRequest);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(DiskPerformanceRequest other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Each field is compared by plain value, so two fresh instances are equal. A null argument
      // gives false, and so does any object that is not a DiskPerformanceRequest when passed to
      // the object overload.
      if (DriveID != other.DriveID) return false;
      if (FileSizeInBytes != other.FileSizeInBytes) return false;
      if (ChunkSizeInBytes != other.ChunkSizeInBytes) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // Starts at 1 and XORs in the hash of each non-zero field, so a default instance hashes to 1
      // and equal instances hash alike.
      int hash = 1;
      if (DriveID != 0) hash ^= DriveID.GetHashCode();
      if (FileSizeInBytes != 0UL) hash ^= FileSizeInBytes.GetHashCode();
      if (ChunkSizeInBytes != 0) hash ^= ChunkSizeInBytes.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Tags 8, 16 and 24 are field numbers 1, 2 and 3 shifted left by three, with wire type 0
      // (varint). They must match the cases in MergeFrom(CodedInputStream).
      if (DriveID != 0) {
        output.WriteRawTag(8);
        output.WriteUInt32(DriveID);
      }
      if (FileSizeInBytes != 0UL) {
        output.WriteRawTag(16);
        output.WriteUInt64(FileSizeInBytes);
      }
      if (ChunkSizeInBytes != 0) {
        output.WriteRawTag(24);
        output.WriteUInt32(ChunkSizeInBytes);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      // Each present field costs one tag byte plus its varint length, under the same non-zero
      // tests as WriteTo, and the two must stay in step. For example, DriveID 300 gives 1 + 2 = 3
      // bytes, and a zero FileSizeInBytes adds nothing.
      int size = 0;
      if (DriveID != 0) {
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(DriveID);
      }
      if (FileSizeInBytes != 0UL) {
        size += 1 + pb::CodedOutputStream.ComputeUInt64Size(FileSizeInBytes);
      }
      if (ChunkSizeInBytes != 0) {
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(ChunkSizeInBytes);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(DiskPerformanceRequest other) {
      // A null source leaves this instance unchanged.
      if (other == null) {
        return;
      }
      // Only non-zero values are copied, so a merge can never reset a field to zero.
      if (other.DriveID != 0) {
        DriveID = other.DriveID;
      }
      if (other.FileSizeInBytes != 0UL) {
        FileSizeInBytes = other.FileSizeInBytes;
      }
      if (other.ChunkSizeInBytes != 0) {
        ChunkSizeInBytes = other.ChunkSizeInBytes;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of input, which ends the loop. A field seen twice keeps the
      // last value read, and fields absent from the input keep whatever this instance already
      // held.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Unknown tags are skipped and not stored, so WriteTo will not write them back.
            input.SkipLastField();
            break;
          case 8: {
            DriveID = input.ReadUInt32();
            break;
          }
          case 16: {
            FileSizeInBytes = input.ReadUInt64();
            break;
          }
          case 24: {
            ChunkSizeInBytes = input.ReadUInt32();
            break;
          }
        }
      }
    }
  }

  #endregion


  #endregion Designer generated code
}
#pragma warning restore 1591, 0612, 3021
