#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace SystemMigrator.Message {

  /// <summary>Holder for reflection information generated from FileCopyReport.proto</summary>
  public static class FileCopyReportReflection {

    #region Descriptor
    public static pbr::FileDescriptor Descriptor {
      get { return descriptor; }
    }
    private static pbr::FileDescriptor descriptor;

    /// <summary>
    /// Runs once, on first access to Descriptor. It binds FileCopyReport, its six properties in
    /// field-number order and its Error enum to the embedded schema.
    /// </summary>
    static FileCopyReportReflection() {
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "ChRGaWxlQ29weVJlcG9ydC5wcm90bxIWU3lzdGVtTWlncmF0b3IuTWVzc2Fn",
            "ZSK+AwoORmlsZUNvcHlSZXBvcnQSPwoJRXJyb3JDb2RlGAEgASgOMiwuU3lz",
            "dGVtTWlncmF0b3IuTWVzc2FnZS5GaWxlQ29weVJlcG9ydC5FcnJvchIWCg5C",
            "eXRlc1Byb2Nlc3NlZBgCIAEoBBIcChREaXJlY3Rvcmllc1Byb2Nlc3NlZBgD",
            "IAEoBBIWCg5GaWxlc1Byb2Nlc3NlZBgEIAEoBBIUCgxGYXVsdGVkRmlsZXMY",
            "BSADKAkSGgoSRmF1bHRlZERpcmVjdG9yaWVzGAYgAygJIuoBCgVFcnJvchIL",
            "CgdTVUNDRVNTEAASCAoEQlVTWRABEg0KCUNBTkNFTExFRBACEhEKDUlOVkFM",
            "SURfU1RBVEUQAxIXChNJTkFDQ0VTU0lCTEVfU09VUkNFEAQSHAoYSU5BQ0NF",
            "U1NJQkxFX0RFU1RJTkFUSU9OEAUSHQoZSU5WQUxJRF9NSUdSQVRJT05fRklM",
            "VEVSUxAGEh0KGVNIQURPV19DT1BZX0NSRUFURV9GQUlMRUQQBxIdChlTSEFE",
            "T1dfQ09QWV9ERUxFVEVfRkFJTEVEEAgSFAoQVU5ERUZJTklFRF9FUlJPUhAJ",
            "QgJIA2IGcHJvdG8z"));
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { },
          new pbr::GeneratedClrTypeInfo(null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::SystemMigrator.Message.FileCopyReport), global::SystemMigrator.Message.FileCopyReport.Parser, new[]{ "ErrorCode", "BytesProcessed", "DirectoriesProcessed", "FilesProcessed", "FaultedFiles", "FaultedDirectories" }, null, new[]{ typeof(global::SystemMigrator.Message.FileCopyReport.Types.Error) }, null)
          }));
    }
    #endregion

  }
  #region Messages
  /// <summary>
  /// Outcome and progress of a file copy. The three counters are ulong, and the two lists hold the
  /// names of faulted files and directories. Default scalars are never written, and empty lists
  /// write nothing.
  /// The result of a copy: an error code, three ulong counters and two ordered lists of failed
  /// items. Fields at their default are never written, so a successful, all-zero report serializes
  /// to zero bytes and reads back equal.
  /// </summary>
  public sealed class FileCopyReport : pb::IMessage<FileCopyReport> {
    private static readonly pb::MessageParser<FileCopyReport> _parser = new pb::MessageParser<FileCopyReport>(() => new FileCopyReport());

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<FileCopyReport> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      get { return global::SystemMigrator.Message.FileCopyReportReflection.Descriptor.MessageTypes[0]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public FileCopyReport() {
    }

    /// <summary>
    /// This is a deep copy. The lists are cloned, so adding to the copy leaves the source
    /// untouched; the strings are shared, and they are immutable.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public FileCopyReport(FileCopyReport other) : this() {
      errorCode_ = other.errorCode_;
      bytesProcessed_ = other.bytesProcessed_;
      directoriesProcessed_ = other.directoriesProcessed_;
      filesProcessed_ = other.filesProcessed_;
      // The lists are cloned so that changing the copy's lists does not change the source's.
      faultedFiles_ = other.faultedFiles_.Clone();
      faultedDirectories_ = other.faultedDirectories_.Clone();
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public FileCopyReport Clone() {
      return new FileCopyReport(this);
    }

    /// <summary>Field number for the "ErrorCode" field.</summary>
    public const int ErrorCodeFieldNumber = 1;
    /// <summary>
    /// Success is 0, so a report that omits ErrorCode reads back as Success.
    /// </summary>
    private global::SystemMigrator.Message.FileCopyReport.Types.Error errorCode_ = global::SystemMigrator.Message.FileCopyReport.Types.Error.Success;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::SystemMigrator.Message.FileCopyReport.Types.Error ErrorCode {
      get { return errorCode_; }
      set {
        errorCode_ = value;
      }
    }

    /// <summary>Field number for the "BytesProcessed" field.</summary>
    public const int BytesProcessedFieldNumber = 2;
    private ulong bytesProcessed_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ulong BytesProcessed {
      get { return bytesProcessed_; }
      set {
        bytesProcessed_ = value;
      }
    }

    /// <summary>Field number for the "DirectoriesProcessed" field.</summary>
    public const int DirectoriesProcessedFieldNumber = 3;
    private ulong directoriesProcessed_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ulong DirectoriesProcessed {
      get { return directoriesProcessed_; }
      set {
        directoriesProcessed_ = value;
      }
    }

    /// <summary>Field number for the "FilesProcessed" field.</summary>
    public const int FilesProcessedFieldNumber = 4;
    private ulong filesProcessed_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ulong FilesProcessed {
      get { return filesProcessed_; }
      set {
        filesProcessed_ = value;
      }
    }

    /// <summary>Field number for the "FaultedFiles" field.</summary>
    public const int FaultedFilesFieldNumber = 5;
    /// <summary>
    /// The codec tag must stay 42 (field 5 * 8 + wire type 2, length-delimited) to match case 42 in
    /// MergeFrom.
    /// Tag 42 is field 5 with wire type 2 (5 &lt;&lt; 3 | 2). Strings are not packed, so each
    /// failed file carries its own tag.
    /// </summary>
    private static readonly pb::FieldCodec<string> _repeated_faultedFiles_codec
        = pb::FieldCodec.ForString(42);
    /// <summary>
    /// Readonly with a getter only: callers change the contents but cannot replace the list.
    /// RepeatedField rejects null entries.
    /// </summary>
    private readonly pbc::RepeatedField<string> faultedFiles_ = new pbc::RepeatedField<string>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<string> FaultedFiles {
      get { return faultedFiles_; }
    }

    /// <summary>Field number for the "FaultedDirectories" field.</summary>
    public const int FaultedDirectoriesFieldNumber = 6;
    /// <summary>
    /// The codec tag must stay 50 (field 6 * 8 + 2) to match case 50 in MergeFrom.
    /// </summary>
    private static readonly pb::FieldCodec<string> _repeated_faultedDirectories_codec
        = pb::FieldCodec.ForString(50);
    private readonly pbc::RepeatedField<string> faultedDirectories_ = new pbc::RepeatedField<string>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<string> FaultedDirectories {
      get { return faultedDirectories_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as FileCopyReport);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(FileCopyReport other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (ErrorCode != other.ErrorCode) return false;
      if (BytesProcessed != other.BytesProcessed) return false;
      if (DirectoriesProcessed != other.DirectoriesProcessed) return false;
      if (FilesProcessed != other.FilesProcessed) return false;
      // The lists are compared element by element, in order, so the same names in a different
      // order are not equal.
      // List equality compares element by element in order, so the same items in a different order
      // are unequal.
      if(!faultedFiles_.Equals(other.faultedFiles_)) return false;
      if(!faultedDirectories_.Equals(other.faultedDirectories_)) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // Default values are left out of the hash, like they are left off the wire, so equal
      // messages hash alike.
      if (ErrorCode != global::SystemMigrator.Message.FileCopyReport.Types.Error.Success) hash ^= ErrorCode.GetHashCode();
      if (BytesProcessed != 0UL) hash ^= BytesProcessed.GetHashCode();
      if (DirectoriesProcessed != 0UL) hash ^= DirectoriesProcessed.GetHashCode();
      if (FilesProcessed != 0UL) hash ^= FilesProcessed.GetHashCode();
      // The lists are always folded in, unlike the scalars, which count only when non-default.
      hash ^= faultedFiles_.GetHashCode();
      hash ^= faultedDirectories_.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Scalar tags 8, 16, 24 and 32 are fields 1 to 4 as varints. The counters are written before
      // the lists.
      if (ErrorCode != global::SystemMigrator.Message.FileCopyReport.Types.Error.Success) {
        output.WriteRawTag(8);
        output.WriteEnum((int) ErrorCode);
      }
      if (BytesProcessed != 0UL) {
        output.WriteRawTag(16);
        output.WriteUInt64(BytesProcessed);
      }
      if (DirectoriesProcessed != 0UL) {
        output.WriteRawTag(24);
        output.WriteUInt64(DirectoriesProcessed);
      }
      if (FilesProcessed != 0UL) {
        output.WriteRawTag(32);
        output.WriteUInt64(FilesProcessed);
      }
      // Each list entry is written as its own tagged string. An empty list writes nothing.
      faultedFiles_.WriteTo(output, _repeated_faultedFiles_codec);
      faultedDirectories_.WriteTo(output, _repeated_faultedDirectories_codec);
    }

    /// <summary>
    /// Each branch must count exactly what the matching branch in WriteTo writes, or length
    /// prefixes built from this size will not match the bytes written.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (ErrorCode != global::SystemMigrator.Message.FileCopyReport.Types.Error.Success) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) ErrorCode);
      }
      // One tag byte plus a varint of 1 to 10 bytes. For example, 300 bytes processed needs 9
      // bits, so it takes 1 + 2 = 3 bytes.
      if (BytesProcessed != 0UL) {
        size += 1 + pb::CodedOutputStream.ComputeUInt64Size(BytesProcessed);
      }
      if (DirectoriesProcessed != 0UL) {
        size += 1 + pb::CodedOutputStream.ComputeUInt64Size(DirectoriesProcessed);
      }
      if (FilesProcessed != 0UL) {
        size += 1 + pb::CodedOutputStream.ComputeUInt64Size(FilesProcessed);
      }
      // Each entry costs a tag byte, a length prefix and its UTF-8 bytes. Example: entries "a.txt"
      // and "b" cost (1+1+5) + (1+1+1) = 10 bytes.
      size += faultedFiles_.CalculateSize(_repeated_faultedFiles_codec);
      size += faultedDirectories_.CalculateSize(_repeated_faultedDirectories_codec);
      return size;
    }

    /// <summary>
    /// Scalars overwrite only when non-default in other, but the lists are appended. Merging the
    /// same report twice therefore lists every faulted entry twice. A null other does nothing.
    /// Scalars are copied only when non-default, so a merge can never reset a counter to zero or
    /// ErrorCode back to Success. Failed items are appended to, not replaced.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(FileCopyReport other) {
      if (other == null) {
        return;
      }
      if (other.ErrorCode != global::SystemMigrator.Message.FileCopyReport.Types.Error.Success) {
        ErrorCode = other.ErrorCode;
      }
      if (other.BytesProcessed != 0UL) {
        BytesProcessed = other.BytesProcessed;
      }
      if (other.DirectoriesProcessed != 0UL) {
        DirectoriesProcessed = other.DirectoriesProcessed;
      }
      if (other.FilesProcessed != 0UL) {
        FilesProcessed = other.FilesProcessed;
      }
      faultedFiles_.Add(other.faultedFiles_);
      faultedDirectories_.Add(other.faultedDirectories_);
    }

    /// <summary>
    /// Reads until tag 0, which marks the end of input or of the current limit. A scalar seen twice
    /// keeps the last value, the string lists append, and unknown tags are skipped and dropped, so
    /// they do not come back out of a later WriteTo.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // Reads to end of input and skips unknown tags. If a scalar field repeats, the last value
      // wins.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 8: {
            // Plain cast: an unrecognised number is stored as is rather than rejected.
            // The raw number is cast without a range check, so a code outside the declared members
            // is kept as that number.
            errorCode_ = (global::SystemMigrator.Message.FileCopyReport.Types.Error) input.ReadEnum();
            break;
          }
          case 16: {
            BytesProcessed = input.ReadUInt64();
            break;
          }
          case 24: {
            DirectoriesProcessed = input.ReadUInt64();
            break;
          }
          case 32: {
            FilesProcessed = input.ReadUInt64();
            break;
          }
          case 42: {
            // Each occurrence of tag 42 appends one more entry; earlier entries are kept.
            faultedFiles_.AddEntriesFrom(input, _repeated_faultedFiles_codec);
            break;
          }
          case 50: {
            faultedDirectories_.AddEntriesFrom(input, _repeated_faultedDirectories_codec);
            break;
          }
        }
      }
    }

    #region Nested types
    /// <summary>Container for nested types declared in the FileCopyReport message type.</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static class Types {
      /// <summary>
      /// Error codes when performing file copy operation
      /// These numbers are the wire values; renumbering one changes the meaning of reports already
      /// sent. Success must stay 0, because 0 is the value left off the wire.
      /// </summary>
      public enum Error {
        /// <summary>
        /// These numbers are what travels on the wire, so existing members must keep their values.
        /// OriginalName supplies the name ToString prints.
        /// </summary>
        [pbr::OriginalName("SUCCESS")] Success = 0,
        /// <summary>
        /// some part of the source folder was busy
        /// </summary>
        [pbr::OriginalName("BUSY")] Busy = 1,
        /// <summary>
        /// operation was cancelled
        /// </summary>
        [pbr::OriginalName("CANCELLED")] Cancelled = 2,
        [pbr::OriginalName("INVALID_STATE")] InvalidState = 3,
        /// <summary>
        /// file copy source is not accessible
        /// </summary>
        [pbr::OriginalName("INACCESSIBLE_SOURCE")] InaccessibleSource = 4,
        /// <summary>
        /// file copy destination is not accessible
        /// </summary>
        [pbr::OriginalName("INACCESSIBLE_DESTINATION")] InaccessibleDestination = 5,
        /// <summary>
        /// migration preset cannot be loaded
        /// </summary>
        [pbr::OriginalName("INVALID_MIGRATION_FILTERS")] InvalidMigrationFilters = 6,
        [pbr::OriginalName("SHADOW_COPY_CREATE_FAILED")] ShadowCopyCreateFailed = 7,
        [pbr::OriginalName("SHADOW_COPY_DELETE_FAILED")] ShadowCopyDeleteFailed = 8,
        [pbr::OriginalName("UNDEFINIED_ERROR")] UndefinedError = 9,
      }

    }
    #endregion

  }
  #endregion


  #endregion Designer generated code
}
#pragma warning restore 1591, 0612, 3021
