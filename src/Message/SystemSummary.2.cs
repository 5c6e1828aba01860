#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace SystemMigrator.Message {

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class SystemSummary : pb::IMessage<SystemSummary> {
    /// <summary>
    /// One shared parser. Its factory makes a new empty instance for each parse, which
    /// MergeFrom(CodedInputStream) then fills.
    /// </summary>
    private static readonly pb::MessageParser<SystemSummary> _parser = new pb::MessageParser<SystemSummary>(() => new SystemSummary());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<SystemSummary> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pbr::MessageDescriptor Descriptor {
      // Index 0 is the first message type in the file descriptor from SystemSummaryReflection.
      // Reordering message declarations there changes which descriptor this returns.
      get { return global::SystemMigrator.Message.SystemSummaryReflection.Descriptor.MessageTypes[0]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public SystemSummary() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public SystemSummary(SystemSummary other) : this() {
      // Strings are immutable, so sharing the reference is enough. The nested messages below are
      // cloned so the copy owns its own nested state.
      computerManufacturer_ = other.computerManufacturer_;
      computerModel_ = other.computerModel_;
      BaseBoardInfo = other.baseBoardInfo_ != null ? other.BaseBoardInfo.Clone() : null;
      BiosInfo = other.biosInfo_ != null ? other.BiosInfo.Clone() : null;
      MemoryInfo = other.memoryInfo_ != null ? other.MemoryInfo.Clone() : null;
      OperatingSystemInfo = other.operatingSystemInfo_ != null ? other.OperatingSystemInfo.Clone() : null;
      ProcessorInfo = other.processorInfo_ != null ? other.ProcessorInfo.Clone() : null;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public SystemSummary Clone() {
      // Deep copy: nested messages are cloned, not shared.
      return new SystemSummary(this);
    }

    /// <summary>Field number for the "computer_manufacturer" field.</summary>
    public const int ComputerManufacturerFieldNumber = 1;
    private string computerManufacturer_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public string ComputerManufacturer {
      get { return computerManufacturer_; }
      set {
        // Throws ArgumentNullException on null, so string fields are never null. That is what lets
        // WriteTo, CalculateSize, GetHashCode and MergeFrom read Length without a null check.
        computerManufacturer_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "computer_model" field.</summary>
    public const int ComputerModelFieldNumber = 2;
    private string computerModel_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public string ComputerModel {
      get { return computerModel_; }
      set {
        computerModel_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "base_board_info" field.</summary>
    public const int BaseBoardInfoFieldNumber = 3;
    private global::SystemMigrator.Message.SystemSummary.Types.BaseBoard baseBoardInfo_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::SystemMigrator.Message.SystemSummary.Types.BaseBoard BaseBoardInfo {
      get { return baseBoardInfo_; }
      set {
        // Null is accepted and clears the field. The object is stored by reference, so changes
        // made through the caller's reference show up in this message.
        baseBoardInfo_ = value;
      }
    }

    /// <summary>Field number for the "bios_info" field.</summary>
    public const int BiosInfoFieldNumber = 4;
    private global::SystemMigrator.Message.SystemSummary.Types.BIOS biosInfo_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::SystemMigrator.Message.SystemSummary.Types.BIOS BiosInfo {
      get { return biosInfo_; }
      set {
        biosInfo_ = value;
      }
    }

    /// <summary>Field number for the "memory_info" field.</summary>
    public const int MemoryInfoFieldNumber = 5;
    private global::SystemMigrator.Message.SystemSummary.Types.Memory memoryInfo_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::SystemMigrator.Message.SystemSummary.Types.Memory MemoryInfo {
      get { return memoryInfo_; }
      set {
        memoryInfo_ = value;
      }
    }

    /// <summary>Field number for the "operating_system_info" field.</summary>
    public const int OperatingSystemInfoFieldNumber = 6;
    private global::SystemMigrator.Message.SystemSummary.Types.OperatingSystem operatingSystemInfo_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::SystemMigrator.Message.SystemSummary.Types.OperatingSystem OperatingSystemInfo {
      get { return operatingSystemInfo_; }
      set {
        operatingSystemInfo_ = value;
      }
    }

    /// <summary>Field number for the "processor_info" field.</summary>
    public const int ProcessorInfoFieldNumber = 7;
    private global::SystemMigrator.Message.SystemSummary.Types.Processor processorInfo_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::SystemMigrator.Message.SystemSummary.Types.Processor ProcessorInfo {
      get { return processorInfo_; }
      set {
        processorInfo_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override bool Equals(object other) {
      // An argument of another type becomes null through "as" and compares unequal.
      return Equals(other as SystemSummary);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool Equals(SystemSummary other) {
      // Null is never equal, and the same instance always is, without comparing fields.
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (ComputerManufacturer != other.ComputerManufacturer) return false;
      if (ComputerModel != other.ComputerModel) return false;
      // object.Equals treats two nulls as equal and null against an instance as unequal; otherwise
      // it calls the nested Equals.
      if (!object.Equals(BaseBoardInfo, other.BaseBoardInfo)) return false;
      if (!object.Equals(BiosInfo, other.BiosInfo)) return false;
      if (!object.Equals(MemoryInfo, other.MemoryInfo)) return false;
      if (!object.Equals(OperatingSystemInfo, other.OperatingSystemInfo)) return false;
      if (!object.Equals(ProcessorInfo, other.ProcessorInfo)) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override int GetHashCode() {
      // Starts at 1 and XORs in only non-default fields, so two messages that Equals calls equal
      // also hash equally. XOR ignores which field a value came from, so swapping two string
      // values gives the same hash; Equals still tells them apart.
      int hash = 1;
      if (ComputerManufacturer.Length != 0) hash ^= ComputerManufacturer.GetHashCode();
      if (ComputerModel.Length != 0) hash ^= ComputerModel.GetHashCode();
      if (baseBoardInfo_ != null) hash ^= BaseBoardInfo.GetHashCode();
      if (biosInfo_ != null) hash ^= BiosInfo.GetHashCode();
      if (memoryInfo_ != null) hash ^= MemoryInfo.GetHashCode();
      if (operatingSystemInfo_ != null) hash ^= OperatingSystemInfo.GetHashCode();
      if (processorInfo_ != null) hash ^= ProcessorInfo.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override string ToString() {
      // Produces JSON for logs and debugging, not a format meant to be parsed back.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void WriteTo(pb::CodedOutputStream output) {
      // Empty strings, false and zero are never written. After a round trip, a field holding its
      // default cannot be told apart from one that was never set.
      if (ComputerManufacturer.Length != 0) {
        // Tag 10 is field 1 with wire type 2 (length-delimited): (1 << 3) | 2. The case labels in
        // MergeFrom(CodedInputStream) must use the same values, so renumbering a field means
        // changing both places and CalculateSize.
        output.WriteRawTag(10);
        output.WriteString(ComputerManufacturer);
      }
      if (ComputerModel.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(ComputerModel);
      }
      // A null submessage writes nothing, but an empty instance still writes its tag and a zero
      // length. The two stay distinct after parsing, and Equals treats them as different.
      if (baseBoardInfo_ != null) {
        // 26 = (3 << 3) | 2. Submessages are length-delimited like strings, so a present but empty
        // BaseBoard costs two bytes: the tag and a length of 0.
        output.WriteRawTag(26);
        output.WriteMessage(BaseBoardInfo);
      }
      if (biosInfo_ != null) {
        output.WriteRawTag(34);
        output.WriteMessage(BiosInfo);
      }
      if (memoryInfo_ != null) {
        output.WriteRawTag(42);
        output.WriteMessage(MemoryInfo);
      }
      if (operatingSystemInfo_ != null) {
        output.WriteRawTag(50);
        output.WriteMessage(OperatingSystemInfo);
      }
      if (processorInfo_ != null) {
        output.WriteRawTag(58);
        output.WriteMessage(ProcessorInfo);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize() {
      int size = 0;
      if (ComputerManufacturer.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(ComputerManufacturer);
      }
      if (ComputerModel.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(ComputerModel);
      }
      if (baseBoardInfo_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(BaseBoardInfo);
      }
      if (biosInfo_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(BiosInfo);
      }
      if (memoryInfo_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(MemoryInfo);
      }
      if (operatingSystemInfo_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(OperatingSystemInfo);
      }
      if (processorInfo_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(ProcessorInfo);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(SystemSummary other) {
      if (other == null) {
        return;
      }
      if (other.ComputerManufacturer.Length != 0) {
        ComputerManufacturer = other.ComputerManufacturer;
      }
      if (other.ComputerModel.Length != 0) {
        ComputerModel = other.ComputerModel;
      }
      if (other.baseBoardInfo_ != null) {
        // Merges into a fresh instance instead of taking other's object, so this message never
        // shares nested state with other. Later changes to other do not show up here.
        if (baseBoardInfo_ == null) {
          baseBoardInfo_ = new global::SystemMigrator.Message.SystemSummary.Types.BaseBoard();
        }
        BaseBoardInfo.MergeFrom(other.BaseBoardInfo);
      }
      if (other.biosInfo_ != null) {
        if (biosInfo_ == null) {
          biosInfo_ = new global::SystemMigrator.Message.SystemSummary.Types.BIOS();
        }
        BiosInfo.MergeFrom(other.BiosInfo);
      }
      if (other.memoryInfo_ != null) {
        if (memoryInfo_ == null) {
          memoryInfo_ = new global::SystemMigrator.Message.SystemSummary.Types.Memory();
        }
        MemoryInfo.MergeFrom(other.MemoryInfo);
      }
      if (other.operatingSystemInfo_ != null) {
        if (operatingSystemInfo_ == null) {
          operatingSystemInfo_ = new global::SystemMigrator.Message.SystemSummary.Types.OperatingSystem();
        }
        OperatingSystemInfo.MergeFrom(other.OperatingSystemInfo);
      }
      if (other.processorInfo_ != null) {
        if (processorInfo_ == null) {
          processorInfo_ = new global::SystemMigrator.Message.SystemSummary.Types.Processor();
        }
        ProcessorInfo.MergeFrom(other.ProcessorInfo);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 only at the end of the input or of the current length limit, which ends
      // the loop.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          // Tags with an unknown field number, or a known number with an unexpected wire type, are
          // skipped rather than rejected, so data with extra fields still parses. Skipped fields
          // are dropped and are not written back by WriteTo.
          default:
            input.SkipLastField();
            break;
          case 10: {
            // If a string field appears more than once, the last value read wins.
            ComputerManufacturer = input.ReadString();
            break;
          }
          case 18: {
            ComputerModel = input.ReadString();
            break;
          }
          case 26: {
            // A submessage seen more than once is merged into the existing instance instead of
            // replacing it, the same rule MergeFrom(SystemSummary) follows.
            if (baseBoardInfo_ == null) {
              baseBoardInfo_ = new global::SystemMigrator.Message.SystemSummary.Types.BaseBoard();
            }
            // Reads the length prefix first and limits parsing of the nested message to that many
            // bytes.
            input.ReadMessage(baseBoardInfo_);
            break;
          }
          case 34: {
            if (biosInfo_ == null) {
              biosInfo_ = new global::SystemMigrator.Message.SystemSummary.Types.BIOS();
            }
            input.ReadMessage(biosInfo_);
            break;
          }
          case 42: {
            if (memoryInfo_ == null) {
              memoryInfo_ = new global::SystemMigrator.Message.SystemSummary.Types.Memory();
            }
            input.ReadMessage(memoryInfo_);
            break;
          }
          case 50: {
            if (operatingSystemInfo_ == null) {
              operatingSystemInfo_ = new global::SystemMigrator.Message.SystemSummary.Types.OperatingSystem();
            }
            input.ReadMessage(operatingSystemInfo_);
            break;
          }
          case 58: {
            if (processorInfo_ == null) {
              processorInfo_ = new global::SystemMigrator.Message.SystemSummary.Types.Processor();
            }
            input.ReadMessage(processorInfo_);
            break;
          }
        }
      }
    }

    #region Nested types
    /// <summary>Container for nested types declared in the SystemSummary message type.</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static class Types {
      /// <summary>
      /// Mainboard details. AhciEnabled and TrimEnabled default to false, which is also what an
      /// absent field reads as, so "off" and "not reported" look the same.
      /// </summary>
      public sealed class BaseBoard : pb::IMessage<BaseBoard> {
        private static readonly pb::MessageParser<BaseBoard> _parser = new pb::MessageParser<BaseBoard>(() => new BaseBoard());
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public static pb::MessageParser<BaseBoard> Parser { get { return _parser; } }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public static pbr::MessageDescriptor Descriptor {
          // NestedTypes follows declaration order: BaseBoard 0, BIOS 1, Memory 2, OperatingSystem
          // 3, Processor 4. Inserting a nested type before an existing one shifts these indices.
          get { return global::SystemMigrator.Message.SystemSummary.Descriptor.NestedTypes[0]; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        pbr::MessageDescriptor pb::IMessage.Descriptor {
          get { return Descriptor; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public BaseBoard() {
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public BaseBoard(BaseBoard other) : this() {
          manufacturer_ = other.manufacturer_;
          product_ = other.product_;
          version_ = other.version_;
          serialNumber_ = other.serialNumber_;
          ahciEnabled_ = other.ahciEnabled_;
          trimEnabled_ = other.trimEnabled_;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public BaseBoard Clone() {
          return new BaseBoard(this);
        }

        /// <summary>Field number for the "manufacturer" field.</summary>
        public const int ManufacturerFieldNumber = 1;
        private string manufacturer_ = "";
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string Manufacturer {
          get { return manufacturer_; }
          set {
            manufacturer_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
          }
        }

        /// <summary>Field number for the "product" field.</summary>
        public const int ProductFieldNumber = 2;
        private string product_ = "";
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string Product {
          get { return product_; }
          set {
            product_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
          }
        }

        /// <summary>Field number for the "version" field.</summary>
        public const int VersionFieldNumber = 3;
        private string version_ = "";
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string Version {
          get { return version_; }
          set {
            version_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
          }
        }

        /// <summary>Field number for the "serial_number" field.</summary>
        public const int SerialNumberFieldNumber = 4;
        private string serialNumber_ = "";
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string SerialNumber {
          get { return serialNumber_; }
          set {
            serialNumber_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
          }
        }

        /// <summary>Field number for the "ahci_enabled" field.</summary>
        public const int AhciEnabledFieldNumber = 5;
        private bool ahciEnabled_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool AhciEnabled {
          get { return ahciEnabled_; }
          set {
            ahciEnabled_ = value;
          }
        }

        /// <summary>Field number for the "trim_enabled" field.</summary>
        public const int TrimEnabledFieldNumber = 6;
        private bool trimEnabled_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool TrimEnabled {
          get { return trimEnabled_; }
          set {
            trimEnabled_ = value;
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override bool Equals(object other) {
          return Equals(other as BaseBoard);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool Equals(BaseBoard other) {
          if (ReferenceEquals(other, null)) {
            return false;
          }
          if (ReferenceEquals(other, this)) {
            return true;
          }
          if (Manufacturer != other.Manufacturer) return false;
          if (Product != other.Product) return false;
          if (Version != other.Version) return false;
          if (SerialNumber != other.SerialNumber) return false;
          if (AhciEnabled != other.AhciEnabled) return false;
          if (TrimEnabled != other.TrimEnabled) return false;
          return true;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetHashCode() {
          int hash = 1;
          if (Manufacturer.Length != 0) hash ^= Manufacturer.GetHashCode();
          if (Product.Length != 0) hash ^= Product.GetHashCode();
          if (Version.Length != 0) hash ^= Version.GetHashCode();
          if (SerialNumber.Length != 0) hash ^= SerialNumber.GetHashCode();
          if (AhciEnabled != false) hash ^= AhciEnabled.GetHashCode();
          if (TrimEnabled != false) hash ^= TrimEnabled.GetHashCode();
          return hash;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override string ToString() {
          return pb::JsonFormatter.ToDiagnosticString(this);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void WriteTo(pb::CodedOutputStream output) {
          if (Manufacturer.Length != 0) {
            output.WriteRawTag(10);
            output.WriteString(Manufacturer);
          }
          if (Product.Length != 0) {
            output.WriteRawTag(18);
            output.WriteString(Product);
          }
          if (Version.Length != 0) {
            output.WriteRawTag(26);
            output.WriteString(Version);
          }
          if (SerialNumber.Length != 0) {
            output.WriteRawTag(34);
            output.WriteString(SerialNumber);
          }
          if (AhciEnabled != false) {
            // 40 = (5 << 3) | 0, the varint wire type. Only true reaches the stream.
            output.WriteRawTag(40);
            output.WriteBool(AhciEnabled);
          }
          if (TrimEnabled != false) {
            output.WriteRawTag(48);
            output.WriteBool(TrimEnabled);
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public int CalculateSize() {
          int size = 0;
          if (Manufacturer.Length != 0) {
            size += 1 + pb::CodedOutputStream.ComputeStringSize(Manufacturer);
          }
          if (Product.Length != 0) {
            size += 1 + pb::CodedOutputStream.ComputeStringSize(Product);
          }
          if (Version.Length != 0) {
            size += 1 + pb::CodedOutputStream.ComputeStringSize(Version);
          }
          if (SerialNumber.Length != 0) {
            size += 1 + pb::CodedOutputStream.ComputeStringSize(SerialNumber);
          }
          if (AhciEnabled != false) {
            // One tag byte plus one value byte, since true encodes as the single varint byte 1.
            size += 1 + 1;
          }
          if (TrimEnabled != false) {
            size += 1 + 1;
          }
          return size;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void MergeFrom(BaseBoard other) {
          if (other == null) {
            return;
          }
          if (other.Manufacturer.Length != 0) {
            Manufacturer = other.Manufacturer;
          }
          if (other.Product.Length != 0) {
            Product = other.Product;
          }
          if (other.Version.Length != 0) {
            Version = other.Version;
          }
          if (other.SerialNumber.Length != 0) {
            SerialNumber = other.SerialNumber;
          }
          if (other.AhciEnabled != false) {
            AhciEnabled = other.AhciEnabled;
          }
          if (other.TrimEnabled != false) {
            TrimEnabled = other.TrimEnabled;
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void MergeFrom(pb::CodedInputStream input) {
          uint tag;
          while ((tag = input.ReadTag()) != 0) {
          switch(tag) {
              default:
                input.SkipLastField();
                break;
              case 10: {
                Manufacturer = input.ReadString();
                break;
              }
              case 18: {
                Product = input.ReadString();
                break;
              }
              case 26: {
                Version = input.ReadString();
                break;
              }
              case 34: {
                SerialNumber = input.ReadString();
                break;
              }
              case 40: {
                AhciEnabled = input.ReadBool();
                break;
              }
              case 48: {
                TrimEnabled = input.ReadBool();
                break;
              }
            }
          }
        }

      }

      /// <summary>
      /// Firmware details. IsUEFI false covers both a reported false and a value that was never
      /// set.
      /// </summary>
      public sealed class BIOS : pb::IMessage<BIOS> {
        private static readonly pb::MessageParser<BIOS> _parser = new pb::MessageParser<BIOS>(() => new BIOS());
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public static pb::MessageParser<BIOS> Parser { get { return _parser; } }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public static pbr::MessageDescriptor Descriptor {
          get { return global::SystemMigrator.Message.SystemSummary.Descriptor.NestedTypes[1]; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        pbr::MessageDescriptor pb::IMessage.Descriptor {
          get { return Descriptor; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public BIOS() {
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public BIOS(BIOS other) : this() {
          version_ = other.version_;
          serialNumber_ = other.serialNumber_;
          isUEFI_ = other.isUEFI_;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public BIOS Clone() {
          return new BIOS(this);
        }

        /// <summary>Field number for the "version" field.</summary>
        public const int VersionFieldNumber = 1;
        private string version_ = "";
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string Version {
          get { return version_; }
          set {
            version_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
          }
        }

        /// <summary>Field number for the "serial_number" field.</summary>
        public const int SerialNumberFieldNumber = 2;
        private string serialNumber_ = "";
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string SerialNumber {
          get { return serialNumber_; }
          set {
            serialNumber_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
          }
        }

        /// <summary>Field number for the "is_UEFI" field.</summary>
        public const int IsUEFIFieldNumber = 3;
        private bool isUEFI_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsUEFI {
          get { return isUEFI_; }
          set {
            isUEFI_ = value;
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override bool Equals(object other) {
          return Equals(other as BIOS);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool Equals(BIOS other) {
          if (ReferenceEquals(other, null)) {
            return false;
          }
          if (ReferenceEquals(other, this)) {
            return true;
          }
          if (Version != other.Version) return false;
          if (SerialNumber != other.SerialNumber) return false;
          if (IsUEFI != other.IsUEFI) return false;
          return true;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetHashCode() {
          int hash = 1;
          if (Version.Length != 0) hash ^= Version.GetHashCode();
          if (SerialNumber.Length != 0) hash ^= SerialNumber.GetHashCode();
          if (IsUEFI != false) hash ^= IsUEFI.GetHashCode();
          return hash;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override string ToString() {
          return pb::JsonFormatter.ToDiagnosticString(this);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void WriteTo(pb::CodedOutputStream output) {
          if (Version.Length != 0) {
            output.WriteRawTag(10);
            output.WriteString(Version);
          }
          if (SerialNumber.Length != 0) {
            output.WriteRawTag(18);
            output.WriteString(SerialNumber);
          }
          if (IsUEFI != false) {
            // 24 = (3 << 3) | 0, varint.
            output.WriteRawTag(24);
            output.WriteBool(IsUEFI);
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public int CalculateSize() {
          int size = 0;
          if (Version.Length != 0) {
            size += 1 + pb::CodedOutputStream.ComputeStringSize(Version);
          }
          if (SerialNumber.Length != 0) {
            size += 1 + pb::CodedOutputStream.ComputeStringSize(SerialNumber);
          }
          if (IsUEFI != false) {
            size += 1 + 1;
          }
          return size;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void MergeFrom(BIOS other) {
          if (other == null) {
            return;
          }
          if (other.Version.Length != 0) {
            Version = other.Version;
          }
          if (other.SerialNumber.Length != 0) {
            SerialNumber = other.SerialNumber;
          }
          if (other.IsUEFI != false) {
            IsUEFI = other.IsUEFI;
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void MergeFrom(pb::CodedInputStream input) {
          uint tag;
          while ((tag = input.ReadTag()) != 0) {
          switch(tag) {
              default:
                input.SkipLastField();
                break;
              case 10: {
                Version = input.ReadString();
                break;
              }
              case 18: {
                SerialNumber = input.ReadString();
                break;
              }
              case 24: {
                IsUEFI = input.ReadBool();
                break;
              }
            }
          }
        }

      }

      /// <summary>
      /// Three unsigned counts. The code sets no unit and enforces no relation between them;
      /// MemoryAvailable, for instance, may exceed TotalMemorySize.
      /// </summary>
      public sealed class Memory : pb::IMessage<Memory> {
        private static readonly pb::MessageParser<Memory> _parser = new pb::MessageParser<Memory>(() => new Memory());
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public static pb::MessageParser<Memory> Parser { get { return _parser; } }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public static pbr::MessageDescriptor Descriptor {
          get { return global::SystemMigrator.Message.SystemSummary.Descriptor.NestedTypes[2]; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        pbr::MessageDescriptor pb::IMessage.Descriptor {
          get { return Descriptor; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public Memory() {
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public Memory(Memory other) : this() {
          totalMemorySize_ = other.totalMemorySize_;
          memoryAvailable_ = other.memoryAvailable_;
          memoryUsedByService_ = other.memoryUsedByService_;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public Memory Clone() {
          return new Memory(this);
        }

        /// <summary>Field number for the "total_memory_size" field.</summary>
        public const int TotalMemorySizeFieldNumber = 1;
        private ulong totalMemorySize_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public ulong TotalMemorySize {
          get { return totalMemorySize_; }
          set {
            totalMemorySize_ = value;
          }
        }

        /// <summary>Field number for the "memory_available" field.</summary>
        public const int MemoryAvailableFieldNumber = 2;
        private ulong memoryAvailable_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public ulong MemoryAvailable {
          get { return memoryAvailable_; }
          set {
            memoryAvailable_ = value;
          }
        }

        /// <summary>Field number for the "memory_used_by_service" field.</summary>
        public const int MemoryUsedByServiceFieldNumber = 3;
        private ulong memoryUsedByService_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public ulong MemoryUsedByService {
          get { return memoryUsedByService_; }
          set {
            memoryUsedByService_ = value;
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override bool Equals(object other) {
          return Equals(other as Memory);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool Equals(Memory other) {
          if (ReferenceEquals(other, null)) {
            return false;
          }
          if (ReferenceEquals(other, this)) {
            return true;
          }
          if (TotalMemorySize != other.TotalMemorySize) return false;
          if (MemoryAvailable != other.MemoryAvailable) return false;
          if (MemoryUsedByService != other.MemoryUsedByService) return false;
          return true;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetHashCode() {
          int hash = 1;
          // Zero means "not set" here. A real zero is not written and reads back as 0 anyway.
          if (TotalMemorySize != 0UL) hash ^= TotalMemorySize.GetHashCode();
          if (MemoryAvailable != 0UL) hash ^= MemoryAvailable.GetHashCode();
          if (MemoryUsedByService != 0UL) hash ^= MemoryUsedByService.GetHashCode();
          return hash;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override string ToString() {
          return pb::JsonFormatter.ToDiagnosticString(this);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void WriteTo(pb::CodedOutputStream output) {
          if (TotalMemorySize != 0UL) {
            // 8 = (1 << 3) | 0, varint.
            output.WriteRawTag(8);
            output.WriteUInt64(TotalMemorySize);
          }
          if (MemoryAvailable != 0UL) {
            output.WriteRawTag(16);
            output.WriteUInt64(MemoryAvailable);
          }
          if (MemoryUsedByService != 0UL) {
            output.WriteRawTag(24);
            output.WriteUInt64(MemoryUsedByService);
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public int CalculateSize() {
          int size = 0;
          if (TotalMemorySize != 0UL) {
            // ComputeUInt64Size gives the varint length, from 1 to 10 bytes at 7 bits per byte. A
            // value of 17179869184 (2^34) needs 35 bits and so 5 bytes, making the field 6 bytes
            // with its tag.
            size += 1 + pb::CodedOutputStream.ComputeUInt64Size(TotalMemorySize);
          }
          if (MemoryAvailable != 0UL) {
            size += 1 + pb::CodedOutputStream.ComputeUInt64Size(MemoryAvailable);
          }
          if (MemoryUsedByService != 0UL) {
            size += 1 + pb::CodedOutputStream.ComputeUInt64Size(MemoryUsedByService);
          }
          return size;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void MergeFrom(Memory other) {
          if (other == null) {
            return;
          }
          // A zero in other leaves the current count in place, so merging cannot reset a count to
          // 0.
          if (other.TotalMemorySize != 0UL) {
            TotalMemorySize = other.TotalMemorySize;
          }
          if (other.MemoryAvailable != 0UL) {
            MemoryAvailable = other.MemoryAvailable;
          }
          if (other.MemoryUsedByService != 0UL) {
            MemoryUsedByService = other.MemoryUsedByService;
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void MergeFrom(pb::CodedInputStream input) {
          uint tag;
          while ((tag = input.ReadTag()) != 0) {
          switch(tag) {
              default:
                input.SkipLastField();
                break;
              case 8: {
                TotalMemorySize = input.ReadUInt64();
                break;
              }
              case 16: {
                MemoryAvailable = input.ReadUInt64();
                break;
              }
              case 24: {
                MemoryUsedByService = input.ReadUInt64();
                break;
              }
            }
          }
        }

      }

      /// <summary>
      /// Operating system and user details. Every string defaults to empty; IsUserAdmin false means
      /// either not an admin or not reported.
      /// </summary>
      public sealed class OperatingSystem : pb::IMessage<OperatingSystem> {
        private static readonly pb::MessageParser<OperatingSystem> _parser = new pb::MessageParser<OperatingSystem>(() => new OperatingSystem());
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public static pb::MessageParser<OperatingSystem> Parser { get { return _parser; } }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public static pbr::MessageDescriptor Descriptor {
          get { return global::SystemMigrator.Message.SystemSummary.Descriptor.NestedTypes[3]; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        pbr::MessageDescriptor pb::IMessage.Descriptor {
          get { return Descriptor; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public OperatingSystem() {
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public OperatingSystem(OperatingSystem other) : this() {
          name_ = other.name_;
          architecture_ = other.architecture_;
          version_ = other.version_;
          serialNumber_ = other.serialNumber_;
          windowsDirectory_ = other.windowsDirectory_;
          user_ = other.user_;
          isUserAdmin_ = other.isUserAdmin_;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public OperatingSystem Clone() {
          return new OperatingSystem(this);
        }

        /// <summary>Field number for the "name" field.</summary>
        public const int NameFieldNumber = 1;
        private string name_ = "";
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string Name {
          get { return name_; }
          set {
            name_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
          }
        }

        /// <summary>Field number for the "architecture" field.</summary>
        public const int ArchitectureFieldNumber = 2;
        private string architecture_ = "";
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string Architecture {
          get { return architecture_; }
          set {
            architecture_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
          }
        }

        /// <summary>Field number for the "version" field.</summary>
        public const int VersionFieldNumber = 3;
        private string version_ = "";
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string Version {
          get { return version_; }
          set {
            version_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
          }
        }

        /// <summary>Field number for the "serial_number" field.</summary>
        public const int SerialNumberFieldNumber = 4;
        private string serialNumber_ = "";
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string SerialNumber {
          get { return serialNumber_; }
          set {
            serialNumber_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
          }
        }

        /// <summary>Field number for the "windows_directory" field.</summary>
        public const int WindowsDirectoryFieldNumber = 5;
        private string windowsDirectory_ = "";
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string WindowsDirectory {
          get { return windowsDirectory_; }
          set {
            windowsDirectory_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
          }
        }

        /// <summary>Field number for the "user" field.</summary>
        public const int UserFieldNumber = 6;
        private string user_ = "";
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string User {
          get { return user_; }
          set {
            user_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
          }
        }

        /// <summary>Field number for the "is_user_admin" field.</summary>
        public const int IsUserAdminFieldNumber = 7;
        private bool isUserAdmin_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsUserAdmin {
          get { return isUserAdmin_; }
          set {
            isUserAdmin_ = value;
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override bool Equals(object other) {
          return Equals(other as OperatingSystem);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool Equals(OperatingSystem other) {
          if (ReferenceEquals(other, null)) {
            return false;
          }
          if (ReferenceEquals(other, this)) {
            return true;
          }
          if (Name != other.Name) return false;
          if (Architecture != other.Architecture) return false;
          if (Version != other.Version) return false;
          if (SerialNumber != other.SerialNumber) return false;
          if (WindowsDirectory != other.WindowsDirectory) return false;
          if (User != other.User) return false;
          if (IsUserAdmin != other.IsUserAdmin) return false;
          return true;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetHashCode() {
          int hash = 1;
          if (Name.Length != 0) hash ^= Name.GetHashCode();
          if (Architecture.Length != 0) hash ^= Architecture.GetHashCode();
          if (Version.Length != 0) hash ^= Version.GetHashCode();
          if (SerialNumber.Length != 0) hash ^= SerialNumber.GetHashCode();
          if (WindowsDirectory.Length != 0) hash ^= WindowsDirectory.GetHashCode();
          if (User.Length != 0) hash ^= User.GetHashCode();
          if (IsUserAdmin != false) hash ^= IsUserAdmin.GetHashCode();
          return hash;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override string ToString() {
          return pb::JsonFormatter.ToDiagnosticString(this);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void WriteTo(pb::CodedOutputStream output) {
          if (Name.Length != 0) {
            output.WriteRawTag(10);
            output.WriteString(Name);
          }
          if (Architecture.Length != 0) {
            output.WriteRawTag(18);
            output.WriteString(Architecture);
          }
          if (Version.Length != 0) {
            output.WriteRawTag(26);
            output.WriteString(Version);
          }
          if (SerialNumber.Length != 0) {
            output.WriteRawTag(34);
            output.WriteString(SerialNumber);
          }
          if (WindowsDirectory.Length != 0) {
            output.WriteRawTag(42);
            output.WriteString(WindowsDirectory);
          }
          if (User.Length != 0) {
            output.WriteRawTag(50);
            output.WriteString(User);
          }
          if (IsUserAdmin != false) {
            output.WriteRawTag(56);
            output.WriteBool(IsUserAdmin);
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public int CalculateSize() {
          int size = 0;
          if (Name.Length != 0) {
            size += 1 + pb::CodedOutputStream.ComputeStringSize(Name);
          }
          if (Architecture.Length != 0) {
            size += 1 + pb::CodedOutputStream.ComputeStringSize(Architecture);
          }
          if (Version.Length != 0) {
            size += 1 + pb::CodedOutputStream.ComputeStringSize(Version);
          }
          if (SerialNumber.Length != 0) {
            size += 1 + pb::CodedOutputStream.ComputeStringSize(SerialNumber);
          }
          if (WindowsDirectory.Length != 0) {
            size += 1 + pb::CodedOutputStream.ComputeStringSize(WindowsDirectory);
          }
          if (User.Length != 0) {
            size += 1 + pb::CodedOutputStream.ComputeStringSize(User);
          }
          if (IsUserAdmin != false) {
            size += 1 + 1;
          }
          return size;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void MergeFrom(OperatingSystem other) {
          if (other == null) {
            return;
          }
          if (other.Name.Length != 0) {
            Name = other.Name;
          }
          if (other.Architecture.Length != 0) {
            Architecture = other.Architecture;
          }
          if (other.Version.Length != 0) {
            Version = other.Version;
          }
          if (other.SerialNumber.Length != 0) {
            SerialNumber = other.SerialNumber;
          }
          if (other.WindowsDirectory.Length != 0) {
            WindowsDirectory = other.WindowsDirectory;
          }
          if (other.User.Length != 0) {
            User = other.User;
          }
          if (other.IsUserAdmin != false) {
            IsUserAdmin = other.IsUserAdmin;
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void MergeFrom(pb::CodedInputStream input) {
          uint tag;
          while ((tag = input.ReadTag()) != 0) {
          switch(tag) {
              default:
                input.SkipLastField();
                break;
              case 10: {
                Name = input.ReadString();
                break;
              }
              case 18: {
                Architecture = input.ReadString();
                break;
              }
              case 26: {
                Version = input.ReadString();
                break;
              }
              case 34: {
                SerialNumber = input.ReadString();
                break;
              }
              case 42: {
                WindowsDirectory = input.ReadString();
                break;
              }
              case 50: {
                User = input.ReadString();
                break;
              }
              case 56: {
                IsUserAdmin = input.ReadBool();
                break;
              }
            }
          }
        }

      }

      /// <summary>
      /// Processor details. Architecture here is an unsigned number, unlike the string Architecture
      /// in OperatingSystem.
      /// </summary>
      public sealed class Processor : pb::IMessage<Processor> {
        private static readonly pb::MessageParser<Processor> _parser = new pb::MessageParser<Processor>(() => new Processor());
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public static pb::MessageParser<Processor> Parser { get { return _parser; } }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public static pbr::MessageDescriptor Descriptor {
          get { return global::SystemMigrator.Message.SystemSummary.Descriptor.NestedTypes[4]; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        pbr::MessageDescriptor pb::IMessage.Descriptor {
          get { return Descriptor; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public Processor() {
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public Processor(Processor other) : this() {
          name_ = other.name_;
          architecture_ = other.architecture_;
          coreNumber_ = other.coreNumber_;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public Processor Clone() {
          return new Processor(this);
        }

        /// <summary>Field number for the "name" field.</summary>
        public const int NameFieldNumber = 1;
        private string name_ = "";
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string Name {
          get { return name_; }
          set {
            name_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
          }
        }

        /// <summary>Field number for the "architecture" field.</summary>
        public const int ArchitectureFieldNumber = 2;
        private uint architecture_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public uint Architecture {
          get { return architecture_; }
          set {
            architecture_ = value;
          }
        }

        /// <summary>Field number for the "core_number" field.</summary>
        public const int CoreNumberFieldNumber = 3;
        private uint coreNumber_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public uint CoreNumber {
          get { return coreNumber_; }
          set {
            coreNumber_ = value;
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override bool Equals(object other) {
          return Equals(other as Processor);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool Equals(Processor other) {
          if (ReferenceEquals(other, null)) {
            return false;
          }
          if (ReferenceEquals(other, this)) {
            return true;
          }
          if (Name != other.Name) return false;
          if (Architecture != other.Architecture) return false;
          if (CoreNumber != other.CoreNumber) return false;
          return true;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetHashCode() {
          int hash = 1;
          if (Name.Length != 0) hash ^= Name.GetHashCode();
          if (Architecture != 0) hash ^= Architecture.GetHashCode();
          if (CoreNumber != 0) hash ^= CoreNumber.GetHashCode();
          return hash;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override string ToString() {
          return pb::JsonFormatter.ToDiagnosticString(this);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void WriteTo(pb::CodedOutputStream output) {
          if (Name.Length != 0) {
            output.WriteRawTag(10);
            output.WriteString(Name);
          }
          if (Architecture != 0) {
            // 16 = (2 << 3) | 0, varint.
            output.WriteRawTag(16);
            output.WriteUInt32(Architecture);
          }
          if (CoreNumber != 0) {
            output.WriteRawTag(24);
            output.WriteUInt32(CoreNumber);
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public int CalculateSize() {
          int size = 0;
          if (Name.Length != 0) {
            size += 1 + pb::CodedOutputStream.ComputeStringSize(Name);
          }
          if (Architecture != 0) {
            // Both uint fields are varints of 1 to 5 bytes. A CoreNumber of 8 fits in one byte, so
            // it costs 2 with its tag; 300 needs two bytes, so 3 in all.
            size += 1 + pb::CodedOutputStream.ComputeUInt32Size(Architecture);
          }
          if (CoreNumber != 0) {
            size += 1 + pb::CodedOutputStream.ComputeUInt32Size(CoreNumber);
          }
          return size;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void MergeFrom(Processor other) {
          if (other == null) {
            return;
          }
          if (other.Name.Length != 0) {
            Name = other.Name;
          }
          // Zero in other means "not set" and never overwrites a value already here.
          if (other.Architecture != 0) {
            Architecture = other.Architecture;
          }
          if (other.CoreNumber != 0) {
            CoreNumber = other.CoreNumber;
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void MergeFrom(pb::CodedInputStream input) {
          uint tag;
          while ((tag = input.ReadTag()) != 0) {
          switch(tag) {
              default:
                input.SkipLastField();
                break;
              case 10: {
                Name = input.ReadString();
                break;
              }
              case 16: {
                Architecture = input.ReadUInt32();
                break;
              }
              case 24: {
                CoreNumber = input.ReadUInt32();
                break;
              }
            }
          }
        }

      }

    }
    #endregion

  }

}

#endregion Designer generated code
