#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace SystemMigrator.Message {

  #region Messages
  /// <summary>
  /// The result of a copy: an error code, three ulong counters and two ordered lists of failed
  /// items. Fields at their default are never written, so a successful, all-zero report serializes
  /// to zero bytes and reads back equal.
  /// </summary>
  public sealed class FileCopyReport : pb::IMessage<FileCopyReport> {
    private static readonly pb::MessageParser<FileCopyReport> _parser = new pb::MessageParser<FileCopyReport>(() => new FileCopyReport());
    private readonly pbc::RepeatedField<string> faultedFiles_ = new pbc::RepeatedField<string>();
    private readonly pbc::RepeatedField<string> faultedDirectories_ = new pbc::RepeatedField<string>();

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
      faultedFiles_ = other.faultedFiles_.Clone();
      faultedDirectories_ = other.faultedDirectories_.Clone();
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public FileCopyReport Clone() {
      return new FileCopyReport(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static class Types {
      /// <summary>
      /// These numbers are the wire values; renumbering one changes the meaning of reports already
      /// sent. Success must stay 0, because 0 is the value left off the wire.
      /// </summary>
      public enum Error {
        [pbr::OriginalName("SUCCESS")] Success = 0,
        [pbr::OriginalName("BUSY")] Busy = 1,
        [pbr::OriginalName("CANCELLED")] Cancelled = 2,
        [pbr::OriginalName("INVALID_STATE")] InvalidState = 3,
        [pbr::OriginalName("INACCESSIBLE_SOURCE")] InaccessibleSource = 4,
        [pbr::OriginalName("INACCESSIBLE_DESTINATION")] InaccessibleDestination = 5,
        [pbr::OriginalName("INVALID_MIGRATION_FILTERS")] InvalidMigrationFilters = 6,
        [pbr::OriginalName("SHADOW_COPY_CREATE_FAILED")] ShadowCopyCreateFailed = 7,
        [pbr::OriginalName("SHADOW_COPY_DELETE_FAILED")] ShadowCopyDeleteFailed = 8,
        [pbr::OriginalName("UNDEFINIED_ERROR")] UndefiniedError = 9,
      }

    }
    #region Fields
    /// <summary>Field number for the "ErrorCode" field.</summary>
    public const int ErrorCodeFieldNumber = 1;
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
    /// Tag 42 is field 5 with wire type 2 (5 &lt;&lt; 3 | 2). Strings are not packed, so each
    /// failed file carries its own tag.
    /// </summary>
    private static readonly pb::FieldCodec<string> _repeated_faultedFiles_codec
        = pb::FieldCodec.ForString(42);
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<string> FaultedFiles {
      get { return faultedFiles_; }
    }

    /// <summary>Field number for the "FaultedDirectories" field.</summary>
    public const int FaultedDirectoriesFieldNumber = 6;
    private static readonly pb::FieldCodec<string> _repeated_faultedDirectories_codec
        = pb::FieldCodec.ForString(50);
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<string> FaultedDirectories {
      get { return faultedDirectories_; }
    }
    #endregion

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
      size += faultedFiles_.CalculateSize(_repeated_faultedFiles_codec);
      size += faultedDirectories_.CalculateSize(_repeated_faultedDirectories_codec);
      return size;
    }

    /// <summary>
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
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 8: {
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

  }

  #endregion

}

#endregion Designer generated code
