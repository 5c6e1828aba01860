/*
 * Defines the Smart message, which carries a result code, a drive number and a list of
 * SmartAttribute entries, and the reflection class that builds descriptors for both types.
 * SmartAttribute holds five unsigned counters and a text field, and it travels as a
 * length-delimited submessage inside field 3 of Smart. Sending goes through CalculateSize and then
 * WriteTo, and receiving goes through Parser or MergeFrom on a CodedInputStream. At both levels,
 * zero values and empty strings are left off the wire. The attribute list is the only field with
 * reference semantics: it is cloned on copy, appended on merge and compared element by element.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace SystemMigrator.Message {

public static class SmartReflection {

  #region Descriptor
  public static pbr::FileDescriptor Descriptor {
    get { return descriptor; }
  }
  private static pbr::FileDescriptor descriptor;

  /// <summary>
  /// Runs once, before any descriptor is read. The nested GeneratedClrTypeInfo registers
  /// SmartAttribute under Smart, which is why SmartAttribute finds its descriptor at
  /// MessageTypes[0].NestedTypes[0]. Each name array must match the property names in field order.
  /// </summary>
  static SmartReflection() {
    byte[] descriptorData = global::System.Convert.FromBase64String(
        string.Concat(
          "CgtTbWFydC5wcm90bxIWU3lzdGVtTWlncmF0b3IuTWVzc2FnZSK3AgoFU21h",
          "cnQSNgoJRXJyb3JDb2RlGAEgASgOMiMuU3lzdGVtTWlncmF0b3IuTWVzc2Fn",
          "ZS5TbWFydC5FcnJvchIPCgdEcml2ZUlEGAIgASgNEkAKCkF0dHJpYnV0ZXMY",
          "AyADKAsyLC5TeXN0ZW1NaWdyYXRvci5NZXNzYWdlLlNtYXJ0LlNtYXJ0QXR0",
          "cmlidXRlGm0KDlNtYXJ0QXR0cmlidXRlEgoKAklkGAEgASgNEg8KB0N1cnJl",
          "bnQYAiABKA0SEQoJVGhyZXNob2xkGAMgASgNEg0KBVdvcnN0GAQgASgNEg4K",
          "BlN0YXR1cxgFIAEoDRIMCgREYXRhGAYgASgJIjQKBUVycm9yEgsKB1NVQ0NF",
          "U1MQABIMCghOT19EUklWRRABEhAKDE5PX0FUVFJJQlVURRACYgZwcm90bzM="));
    descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
        new pbr::FileDescriptor[] { },
        new pbr::GeneratedClrTypeInfo(null, new pbr::GeneratedClrTypeInfo[] {
          new pbr::GeneratedClrTypeInfo(typeof(global::SystemMigrator.Message.Smart), global::SystemMigrator.Message.Smart.Parser, new[]{ "ErrorCode", "DriveID", "Attributes" }, null, new[]{ typeof(global::SystemMigrator.Message.Smart.Types.Error) }, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::SystemMigrator.Message.Smart.Types.SmartAttribute), global::SystemMigrator.Message.Smart.Types.SmartAttribute.Parser, new[]{ "Id", "Current", "Threshold", "Worst", "Status", "Data" }, null, null, null)
          })
        }));
  }
  #endregion

}

#region Messages
public sealed class Smart : pb::IMessage<Smart> {
  private static readonly pb::MessageParser<Smart> _parser = new pb::MessageParser<Smart>(() => new Smart());
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<Smart> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pbr::MessageDescriptor Descriptor {
    get { return global::SystemMigrator.Message.SmartReflection.Descriptor.MessageTypes[0]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public Smart() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public Smart(Smart other) : this() {
    errorCode_ = other.errorCode_;
    driveID_ = other.driveID_;
    // The list is cloned rather than assigned, so the copy and the source never share one
    // RepeatedField, and adding to one leaves the other unchanged.
    attributes_ = other.attributes_.Clone();
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public Smart Clone() {
    return new Smart(this);
  }

  public const int ErrorCodeFieldNumber = 1;
  private global::SystemMigrator.Message.Smart.Types.Error errorCode_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public global::SystemMigrator.Message.Smart.Types.Error ErrorCode {
    get { return errorCode_; }
    set {
      errorCode_ = value;
    }
  }

  public const int DriveIDFieldNumber = 2;
  private uint driveID_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public uint DriveID {
    get { return driveID_; }
    set {
      driveID_ = value;
    }
  }

  public const int AttributesFieldNumber = 3;
  /// <summary>
  /// 26 is field 3 with wire type 2 (length-delimited). Each attribute is written as its own tag,
  /// length prefix and body, once per list entry.
  /// </summary>
  private static readonly pb::FieldCodec<global::SystemMigrator.Message.Smart.Types.SmartAttribute> _repeated_attributes_codec
      = pb::FieldCodec.ForMessage(26, global::SystemMigrator.Message.Smart.Types.SmartAttribute.Parser);
  /// <summary>
  /// Readonly and created up front, so Attributes is never null. Callers change its contents
  /// instead of replacing the list.
  /// </summary>
  private readonly pbc::RepeatedField<global::SystemMigrator.Message.Smart.Types.SmartAttribute> attributes_ = new pbc::RepeatedField<global::SystemMigrator.Message.Smart.Types.SmartAttribute>();
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pbc::RepeatedField<global::SystemMigrator.Message.Smart.Types.SmartAttribute> Attributes {
    get { return attributes_; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override bool Equals(object other) {
    return Equals(other as Smart);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(Smart other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    if (ErrorCode != other.ErrorCode) return false;
    if (DriveID != other.DriveID) return false;
    // RepeatedField equality needs the same count and equal elements in the same order, so the
    // same attributes in a different order make the messages unequal.
    if(!attributes_.Equals(other.attributes_)) return false;
    return true;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    int hash = 1;
    if (ErrorCode != 0) hash ^= ErrorCode.GetHashCode();
    if (DriveID != 0) hash ^= DriveID.GetHashCode();
    // The list hash is mixed in even when the list is empty, while the scalar fields only enter
    // when they are non-zero.
    hash ^= attributes_.GetHashCode();
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override string ToString() {
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void WriteTo(pb::CodedOutputStream output) {
    if (ErrorCode != 0) {
      output.WriteRawTag(8);
      output.WriteEnum((int) ErrorCode);
    }
    if (DriveID != 0) {
      output.WriteRawTag(16);
      output.WriteUInt32(DriveID);
    }
    // Writes nothing for an empty list; otherwise it writes one tagged, length-prefixed entry per
    // attribute, in list order, after the scalar fields.
    attributes_.WriteTo(output, _repeated_attributes_codec);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    int size = 0;
    if (ErrorCode != 0) {
      size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) ErrorCode);
    }
    if (DriveID != 0) {
      size += 1 + pb::CodedOutputStream.ComputeUInt32Size(DriveID);
    }
    // Counts the tag byte and length prefix for every element, matching what attributes_.WriteTo
    // emits.
    size += attributes_.CalculateSize(_repeated_attributes_codec);
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(Smart other) {
    if (other == null) {
      return;
    }
    if (other.ErrorCode != 0) {
      ErrorCode = other.ErrorCode;
    }
    if (other.DriveID != 0) {
      DriveID = other.DriveID;
    }
    // Appends instead of matching entries by Id, so merging the same source twice leaves each of
    // its attributes in the list twice.
    attributes_.Add(other.attributes_);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    // Unknown tags are skipped. For tag 26, AddEntriesFrom reads one attribute per occurrence and
    // appends it, so entries spread across the input pile up in arrival order.
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          input.SkipLastField();
          break;
        case 8: {
          errorCode_ = (global::SystemMigrator.Message.Smart.Types.Error) input.ReadEnum();
          break;
        }
        case 16: {
          DriveID = input.ReadUInt32();
          break;
        }
        case 26: {
          attributes_.AddEntriesFrom(input, _repeated_attributes_codec);
          break;
        }
      }
    }
  }

  #region Nested types
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static class Types {
    public enum Error {
      /// <summary>
      /// Success is 0, the proto3 default, so a Smart whose ErrorCode was never written reads back
      /// as Success.
      /// </summary>
      [pbr::OriginalName("SUCCESS")] Success = 0,
      [pbr::OriginalName("NO_DRIVE")] NoDrive = 1,
      [pbr::OriginalName("NO_ATTRIBUTE")] NoAttribute = 2,
    }

    /// <summary>
    /// One attribute row: five uint counters and a Data string. Strings are immutable and the rest
    /// are value types, so the copy constructor needs no deep copy.
    /// </summary>
    public sealed class SmartAttribute : pb::IMessage<SmartAttribute> {
      private static readonly pb::MessageParser<SmartAttribute> _parser = new pb::MessageParser<SmartAttribute>(() => new SmartAttribute());
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public static pb::MessageParser<SmartAttribute> Parser { get { return _parser; } }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public static pbr::MessageDescriptor Descriptor {
        get { return global::SystemMigrator.Message.SmartReflection.Descriptor.MessageTypes[0].NestedTypes[0]; }
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      pbr::MessageDescriptor pb::IMessage.Descriptor {
        get { return Descriptor; }
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public SmartAttribute() {
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public SmartAttribute(SmartAttribute other) : this() {
        id_ = other.id_;
        current_ = other.current_;
        threshold_ = other.threshold_;
        worst_ = other.worst_;
        status_ = other.status_;
        data_ = other.data_;
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public SmartAttribute Clone() {
        return new SmartAttribute(this);
      }

      public const int IdFieldNumber = 1;
      private uint id_;
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public uint Id {
        get { return id_; }
        set {
          id_ = value;
        }
      }

      public const int CurrentFieldNumber = 2;
      private uint current_;
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public uint Current {
        get { return current_; }
        set {
          current_ = value;
        }
      }

      public const int ThresholdFieldNumber = 3;
      private uint threshold_;
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public uint Threshold {
        get { return threshold_; }
        set {
          threshold_ = value;
        }
      }

      public const int WorstFieldNumber = 4;
      private uint worst_;
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public uint Worst {
        get { return worst_; }
        set {
          worst_ = value;
        }
      }

      public const int StatusFieldNumber = 5;
      private uint status_;
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public uint Status {
        get { return status_; }
        set {
          status_ = value;
        }
      }

      public const int DataFieldNumber = 6;
      /// <summary>
      /// Starts empty rather than null, and the setter throws ArgumentNullException on null, so the
      /// Data.Length checks below never meet null.
      /// </summary>
      private string data_ = "";
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public string Data {
        get { return data_; }
        set {
          data_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
        }
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public override bool Equals(object other) {
        return Equals(other as SmartAttribute);
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public bool Equals(SmartAttribute other) {
        if (ReferenceEquals(other, null)) {
          return false;
        }
        if (ReferenceEquals(other, this)) {
          return true;
        }
        if (Id != other.Id) return false;
        if (Current != other.Current) return false;
        if (Threshold != other.Threshold) return false;
        if (Worst != other.Worst) return false;
        if (Status != other.Status) return false;
        if (Data != other.Data) return false;
        return true;
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public override int GetHashCode() {
        // Starts at 1 and XORs in only non-default fields. Swapped values hash alike: Current 100
        // with Worst 90 gives the same hash as Current 90 with Worst 100, though Equals tells them
        // apart.
        int hash = 1;
        if (Id != 0) hash ^= Id.GetHashCode();
        if (Current != 0) hash ^= Current.GetHashCode();
        if (Threshold != 0) hash ^= Threshold.GetHashCode();
        if (Worst != 0) hash ^= Worst.GetHashCode();
        if (Status != 0) hash ^= Status.GetHashCode();
        if (Data.Length != 0) hash ^= Data.GetHashCode();
        return hash;
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public override string ToString() {
        return pb::JsonFormatter.ToDiagnosticString(this);
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public void WriteTo(pb::CodedOutputStream output) {
        // Tags 8 to 40 are fields 1 to 5 as varints, and 50 is field 6 as a length-delimited
        // string. Zero counters and an empty Data are skipped.
        if (Id != 0) {
          output.WriteRawTag(8);
          output.WriteUInt32(Id);
        }
        if (Current != 0) {
          output.WriteRawTag(16);
          output.WriteUInt32(Current);
        }
        if (Threshold != 0) {
          output.WriteRawTag(24);
          output.WriteUInt32(Threshold);
        }
        if (Worst != 0) {
          output.WriteRawTag(32);
          output.WriteUInt32(Worst);
        }
        if (Status != 0) {
          output.WriteRawTag(40);
          output.WriteUInt32(Status);
        }
        if (Data.Length != 0) {
          output.WriteRawTag(50);
          output.WriteString(Data);
        }
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public int CalculateSize() {
        // Must skip the same fields as WriteTo so the size written before each embedded attribute
        // matches its body.
        int size = 0;
        if (Id != 0) {
          size += 1 + pb::CodedOutputStream.ComputeUInt32Size(Id);
        }
        if (Current != 0) {
          size += 1 + pb::CodedOutputStream.ComputeUInt32Size(Current);
        }
        if (Threshold != 0) {
          size += 1 + pb::CodedOutputStream.ComputeUInt32Size(Threshold);
        }
        if (Worst != 0) {
          size += 1 + pb::CodedOutputStream.ComputeUInt32Size(Worst);
        }
        if (Status != 0) {
          size += 1 + pb::CodedOutputStream.ComputeUInt32Size(Status);
        }
        if (Data.Length != 0) {
          // ComputeStringSize counts the UTF-8 bytes plus their length prefix, so Data "ab" costs
          // 1 tag byte, 1 length byte and 2 data bytes, 4 in all.
          size += 1 + pb::CodedOutputStream.ComputeStringSize(Data);
        }
        return size;
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public void MergeFrom(SmartAttribute other) {
        // Null is ignored. Non-zero counters and non-empty Data overwrite; zero values and an
        // empty string leave the current value in place.
        if (other == null) {
          return;
        }
        if (other.Id != 0) {
          Id = other.Id;
        }
        if (other.Current != 0) {
          Current = other.Current;
        }
        if (other.Threshold != 0) {
          Threshold = other.Threshold;
        }
        if (other.Worst != 0) {
          Worst = other.Worst;
        }
        if (other.Status != 0) {
          Status = other.Status;
        }
        if (other.Data.Length != 0) {
          Data = other.Data;
        }
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public void MergeFrom(pb::CodedInputStream input) {
        uint tag;
        // Reads until ReadTag returns 0. When this runs for an entry embedded in Smart, the
        // stream's length limit for that entry makes ReadTag return 0 at the entry's end.
        while ((tag = input.ReadTag()) != 0) {
          switch(tag) {
            default:
              input.SkipLastField();
              break;
            case 8: {
              Id = input.ReadUInt32();
              break;
            }
            case 16: {
              Current = input.ReadUInt32();
              break;
            }
            case 24: {
              Threshold = input.ReadUInt32();
              break;
            }
            case 32: {
              Worst = input.ReadUInt32();
              break;
            }
            case 40: {
              Status = input.ReadUInt32();
              break;
            }
            case 50: {
              // A repeated tag 50 replaces the earlier text instead of adding to it.
              Data = input.ReadString();
              break;
            }
          }
        }
      }

    }

  }
  #endregion

}

#endregion Messages

}

#endregion Designer generated code
