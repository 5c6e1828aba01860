/*
 * SystemSummary describes a machine through two strings and five nested messages: BaseBoard, BIOS,
 * Memory, OperatingSystem and Processor. SystemSummaryReflection builds the file descriptor they
 * all read from a base64 block and registers each CLR type with its parser and property names.
 * Each message's Descriptor then picks its own entry by index. Every class serialises the same
 * way: WriteTo skips defaults and writes fields in number order, CalculateSize predicts those
 * bytes, and MergeFrom(CodedInputStream) reads them back by tag. SystemSummary holds its nested
 * messages as nullable references, so presence is tracked for them but not for strings, bools or
 * numbers.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;

namespace SystemMigrator.Message
{

	/// <summary>Holder for reflection information generated from SystemSummary.proto</summary>
    public static class SystemSummaryReflection
    {

        #region Descriptor
        /// <summary>File descriptor for SystemSummary.proto</summary>
        public static pbr::FileDescriptor Descriptor
        {
            // Reading Descriptor first runs the static constructor if it has not yet run, so
            // callers never see the field before it is assigned.
            get { return descriptor; }
        }
        private static pbr::FileDescriptor descriptor;

        /// <summary>
        /// Runs once per application domain. The nested Descriptor properties all reach its result
        /// through SystemSummary.Descriptor, so a failure here breaks every message in this file.
        /// </summary>
        static SystemSummaryReflection()
        {
            // The descriptor bytes are stored as base64 text in chunks that string.Concat joins
            // before decoding. FromBase64String throws FormatException on text that is not valid
            // base64, and an exception thrown here surfaces as TypeInitializationException on the
            // first use of SystemSummaryReflection.
            byte[] descriptorData = global::System.Convert.FromBase64String(
                string.Concat(
                  "ChNTeXN0ZW1TdW1tYXJ5LnByb3RvEhZTeXN0ZW1NaWdyYXRvci5NZXNzYWdl",
                  "IqcHCg1TeXN0ZW1TdW1tYXJ5EhwKFENvbXB1dGVyTWFudWZhY3R1cmVyGAEg",
                  "ASgJEhUKDUNvbXB1dGVyTW9kZWwYAiABKAkSRgoNQmFzZUJvYXJkSW5mbxgD",
                  "IAEoCzIvLlN5c3RlbU1pZ3JhdG9yLk1lc3NhZ2UuU3lzdGVtU3VtbWFyeS5C",
                  "YXNlQm9hcmQSPAoIQmlvc0luZm8YBCABKAsyKi5TeXN0ZW1NaWdyYXRvci5N",
                  "ZXNzYWdlLlN5c3RlbVN1bW1hcnkuQklPUxJACgpNZW1vcnlJbmZvGAUgASgL",
                  "MiwuU3lzdGVtTWlncmF0b3IuTWVzc2FnZS5TeXN0ZW1TdW1tYXJ5Lk1lbW9y",
                  "eRJSChNPcGVyYXRpbmdTeXN0ZW1JbmZvGAYgASgLMjUuU3lzdGVtTWlncmF0",
                  "b3IuTWVzc2FnZS5TeXN0ZW1TdW1tYXJ5Lk9wZXJhdGluZ1N5c3RlbRJGCg1Q",
                  "cm9jZXNzb3JJbmZvGAcgASgLMi8uU3lzdGVtTWlncmF0b3IuTWVzc2FnZS5T",
                  "eXN0ZW1TdW1tYXJ5LlByb2Nlc3NvchqDAQoJQmFzZUJvYXJkEhQKDE1hbnVm",
                  "YWN0dXJlchgBIAEoCRIPCgdQcm9kdWN0GAIgASgJEg8KB1ZlcnNpb24YAyAB",
                  "KAkSFAoMU2VyaWFsTnVtYmVyGAQgASgJEhMKC0FoY2lFbmFibGVkGAUgASgI",
                  "EhMKC1RyaW1FbmFibGVkGAYgASgIGj0KBEJJT1MSDwoHVmVyc2lvbhgBIAEo",
                  "CRIUCgxTZXJpYWxOdW1iZXIYAiABKAkSDgoGSXNVRUZJGAMgASgIGlcKBk1l",
                  "bW9yeRIXCg9Ub3RhbE1lbW9yeVNpemUYASABKAQSFwoPTWVtb3J5QXZhaWxh",
                  "YmxlGAIgASgEEhsKE01lbW9yeVVzZWRCeVNlcnZpY2UYAyABKAQamQEKD09w",
                  "ZXJhdGluZ1N5c3RlbRIMCgROYW1lGAEgASgJEhQKDEFyY2hpdGVjdHVyZRgC",
                  "IAEoCRIPCgdWZXJzaW9uGAMgASgJEhQKDFNlcmlhbE51bWJlchgEIAEoCRIY",
                  "ChBXaW5kb3dzRGlyZWN0b3J5GAUgASgJEgwKBFVzZXIYBiABKAkSEwoLSXNV",
                  "c2VyQWRtaW4YByABKAgaQwoJUHJvY2Vzc29yEgwKBE5hbWUYASABKAkSFAoM",
                  "QXJjaGl0ZWN0dXJlGAIgASgNEhIKCkNvcmVOdW1iZXIYAyABKA1iBnByb3Rv",
                  "Mw=="));
            // The empty FileDescriptor array passes no dependencies. The GeneratedClrTypeInfo tree
            // must mirror the message nesting: SystemSummary first, with its seven property names
            // in field-number order, then its five nested types in the order BaseBoard, BIOS,
            // Memory, OperatingSystem, Processor. That order sets the NestedTypes indices each
            // nested Descriptor uses. Each entry pairs a CLR type with its static Parser and the
            // property names for its fields.
            descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
                new pbr::FileDescriptor[] { },
                new pbr::GeneratedClrTypeInfo(null, new pbr::GeneratedClrTypeInfo[] {
                    new pbr::GeneratedClrTypeInfo(typeof(global::SystemMigrator.Message.SystemSummary), global::SystemMigrator.Message.SystemSummary.Parser, new[] { "ComputerManufacturer", "ComputerModel", "BaseBoardInfo", "BiosInfo", "MemoryInfo", "OperatingSystemInfo", "ProcessorInfo" }, null, null, new pbr::GeneratedClrTypeInfo[] {
                        new pbr::GeneratedClrTypeInfo(typeof(global::SystemMigrator.Message.SystemSummary.Types.BaseBoard), global::SystemMigrator.Message.SystemSummary.Types.BaseBoard.Parser, new[] { "Manufacturer", "Product", "Version", "SerialNumber", "AhciEnabled", "TrimEnabled" }, null, null, null),
                        new pbr::GeneratedClrTypeInfo(typeof(global::SystemMigrator.Message.SystemSummary.Types.BIOS), global::SystemMigrator.Message.SystemSummary.Types.BIOS.Parser, new[] { "Version", "SerialNumber", "IsUEFI" }, null, null, null),
                        new pbr::GeneratedClrTypeInfo(typeof(global::SystemMigrator.Message.SystemSummary.Types.Memory), global::SystemMigrator.Message.SystemSummary.Types.Memory.Parser, new[] { "TotalMemorySize", "MemoryAvailable", "MemoryUsedByService" }, null, null, null),
                        new pbr::GeneratedClrTypeInfo(typeof(global::SystemMigrator.Message.SystemSummary.Types.OperatingSystem), global::SystemMigrator.Message.SystemSummary.Types.OperatingSystem.Parser, new[] { "Name", "Architecture", "Version", "SerialNumber", "WindowsDirectory", "User", "IsUserAdmin" }, null, null, null),
                        new pbr::GeneratedClrTypeInfo(typeof(global::SystemMigrator.Message.SystemSummary.Types.Processor), global::SystemMigrator.Message.SystemSummary.Types.Processor.Parser, new[] { "Name", "Architecture", "CoreNumber" }, null, null, null)
                    })
                }));
        }
        #endregion

    }
#pragma warning disable 1591, 0612, 3021
	#region Messages
	public sealed partial class SystemSummary : pb::IMessage<SystemSummary>
    {
        /// <summary>
        /// SystemSummary pairs the computer's maker and model strings with five sub-messages.
        /// Unlike strings, sub-message fields may be null, and null means "not present". An empty
        /// sub-message counts as present and is written.
        /// One shared parser. Its factory makes a new empty instance for each parse, which
        /// MergeFrom(CodedInputStream) then fills.
        /// </summary>
        private static readonly pb::MessageParser<SystemSummary> _parser = new pb::MessageParser<SystemSummary>(() => new SystemSummary());

        /// <summary>
        /// Returns the shared parser. ParseFrom on it builds a new SystemSummary and fills it
        /// through MergeFrom(CodedInputStream).
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static pb::MessageParser<SystemSummary> Parser { get { return _parser; } }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static pbr::MessageDescriptor Descriptor
        {
            // Index 0 means SystemSummary must stay the first message in its file descriptor.
            // Index 0 is the first message type in the file descriptor from SystemSummaryReflection.
            // Reordering message declarations there changes which descriptor this returns.
            get { return global::SystemMigrator.Message.SystemSummaryReflection.Descriptor.MessageTypes[0]; }
        }

        /// <summary>
        /// Lets code that holds only an IMessage, such as JsonFormatter in ToString, reach the same
        /// static descriptor.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        pbr::MessageDescriptor pb::IMessage.Descriptor
        {
            get { return Descriptor; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public SystemSummary()
        {
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public SystemSummary(SystemSummary other) : this()
        {
            // Strings are copied by reference, which is enough because C# strings are immutable.
            // Each non-null sub-message is cloned and a null stays null, so the copy keeps the
            // same presence, and edits to its sub-messages never reach the source.
            computerManufacturer_ = other.computerManufacturer_;
            computerModel_ = other.computerModel_;
            BaseBoardInfo = other.baseBoardInfo_ != null ? other.BaseBoardInfo.Clone() : null;
            BiosInfo = other.biosInfo_ != null ? other.BiosInfo.Clone() : null;
            MemoryInfo = other.memoryInfo_ != null ? other.MemoryInfo.Clone() : null;
            OperatingSystemInfo = other.operatingSystemInfo_ != null ? other.OperatingSystemInfo.Clone() : null;
            ProcessorInfo = other.processorInfo_ != null ? other.ProcessorInfo.Clone() : null;
        }

        /// <summary>
        /// The copy shares no mutable state with this message, since each nested Clone copies only
        /// strings, bools and numbers.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public SystemSummary Clone()
        {
            return new SystemSummary(this);
        }

        /// <summary>Field number for the "ComputerManufacturer" field.</summary>
        public const int ComputerManufacturerFieldNumber = 1;
        /// <summary>
        /// Starts as "", so an unset manufacturer and one set to the empty string are the same
        /// state. Neither is written, and neither overwrites another value in a merge.
        /// </summary>
        private string computerManufacturer_ = "";

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public string ComputerManufacturer
        {
            get { return computerManufacturer_; }
            set
            {
                // CheckNotNull throws ArgumentNullException on null. Use "" to clear the field.
                // Throws ArgumentNullException on null, so string fields are never null. That is what lets
                // WriteTo, CalculateSize, GetHashCode and MergeFrom read Length without a null check.
                computerManufacturer_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
            }
        }

        /// <summary>Field number for the "ComputerModel" field.</summary>
        public const int ComputerModelFieldNumber = 2;
        private string computerModel_ = "";

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public string ComputerModel
        {
            get { return computerModel_; }
            set
            {
                computerModel_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
            }
        }

        /// <summary>Field number for the "BaseBoardInfo" field.</summary>
        public const int BaseBoardInfoFieldNumber = 3;
        /// <summary>
        /// The four sub-message fields below behave the same way. Each stays null until a setter, a
        /// parse or a merge supplies an instance, and from then on it counts as present even if all
        /// its fields are default.
        /// </summary>
        private global::SystemMigrator.Message.SystemSummary.Types.BaseBoard baseBoardInfo_;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public global::SystemMigrator.Message.SystemSummary.Types.BaseBoard BaseBoardInfo
        {
            get { return baseBoardInfo_; }
            set
            {
                // There is no null check here, unlike the string setters, because null is the
                // "absent" state for a message field. The instance is stored as given, not copied,
                // so later changes made through the caller's reference show up here.
                // Null is accepted and clears the field. The object is stored by reference, so changes
                // made through the caller's reference show up in this message.
                baseBoardInfo_ = value;
            }
        }

        /// <summary>Field number for the "BiosInfo" field.</summary>
        public const int BiosInfoFieldNumber = 4;
        private global::SystemMigrator.Message.SystemSummary.Types.BIOS biosInfo_;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public global::SystemMigrator.Message.SystemSummary.Types.BIOS BiosInfo
        {
            get { return biosInfo_; }
            set
            {
                biosInfo_ = value;
            }
        }

        /// <summary>Field number for the "MemoryInfo" field.</summary>
        public const int MemoryInfoFieldNumber = 5;
        private global::SystemMigrator.Message.SystemSummary.Types.Memory memoryInfo_;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public global::SystemMigrator.Message.SystemSummary.Types.Memory MemoryInfo
        {
            get { return memoryInfo_; }
            set
            {
                memoryInfo_ = value;
            }
        }

        /// <summary>Field number for the "OperatingSystemInfo" field.</summary>
        public const int OperatingSystemInfoFieldNumber = 6;
        private global::SystemMigrator.Message.SystemSummary.Types.OperatingSystem operatingSystemInfo_;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public global::SystemMigrator.Message.SystemSummary.Types.OperatingSystem OperatingSystemInfo
        {
            get { return operatingSystemInfo_; }
            set
            {
                operatingSystemInfo_ = value;
            }
        }

        /// <summary>Field number for the "ProcessorInfo" field.</summary>
        public const int ProcessorInfoFieldNumber = 7;
        private global::SystemMigrator.Message.SystemSummary.Types.Processor processorInfo_;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public global::SystemMigrator.Message.SystemSummary.Types.Processor ProcessorInfo
        {
            get { return processorInfo_; }
            set
            {
                processorInfo_ = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override bool Equals(object other)
        {
            // For any type other than SystemSummary, "as" yields null, which the typed overload
            // turns into false.
            // An argument of another type becomes null through "as" and compares unequal.
            return Equals(other as SystemSummary);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool Equals(SystemSummary other)
        {
            // Null compares unequal, and the same reference returns true before any field is read.
            if (ReferenceEquals(other, null))
            {
                return false;
            }
            if (ReferenceEquals(other, this))
            {
                return true;
            }
            // Strings use ordinal ==, so "abc" and "ABC" differ. The checks run in field-number
            // order, and the first mismatch returns false.
            if (ComputerManufacturer != other.ComputerManufacturer) return false;
            if (ComputerModel != other.ComputerModel) return false;
            // object.Equals treats two nulls as equal, and null versus an empty sub-message as
            // different. Presence therefore counts toward equality, not just field values.
            // object.Equals treats two nulls as equal and null against an instance as unequal; otherwise
            // it calls the nested Equals.
            if (!object.Equals(BaseBoardInfo, other.BaseBoardInfo)) return false;
            if (!object.Equals(BiosInfo, other.BiosInfo)) return false;
            if (!object.Equals(MemoryInfo, other.MemoryInfo)) return false;
            if (!object.Equals(OperatingSystemInfo, other.OperatingSystemInfo)) return false;
            if (!object.Equals(ProcessorInfo, other.ProcessorInfo)) return false;
            return true;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override int GetHashCode()
        {
            int hash = 1;
            // Each term is XORed in only when the field is non-empty or present, in line with
            // WriteTo. An empty nested message hashes to 1, so a summary holding only an empty
            // BaseBoard hashes to 1 ^ 1 = 0, while a summary with nothing set hashes to 1.
            if (ComputerManufacturer.Length != 0) hash ^= ComputerManufacturer.GetHashCode();
            if (ComputerModel.Length != 0) hash ^= ComputerModel.GetHashCode();
            if (baseBoardInfo_ != null) hash ^= BaseBoardInfo.GetHashCode();
            if (biosInfo_ != null) hash ^= BiosInfo.GetHashCode();
            if (memoryInfo_ != null) hash ^= MemoryInfo.GetHashCode();
            if (operatingSystemInfo_ != null) hash ^= OperatingSystemInfo.GetHashCode();
            if (processorInfo_ != null) hash ^= ProcessorInfo.GetHashCode();
            return hash;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override string ToString()
        {
            // The JSON form prints every non-default field, including serial numbers and the
            // OperatingSystem User, so anything that logs it records those values.
            // Produces JSON for logs and debugging, not a format meant to be parsed back.
            return pb::JsonFormatter.ToDiagnosticString(this);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void WriteTo(pb::CodedOutputStream output)
        {
            // Tag 10 is field 1 with wire type 2 (1 << 3 | 2), and 18 is field 2. An empty string
            // writes no tag and no length.
            if (ComputerManufacturer.Length != 0)
            {
                output.WriteRawTag(10);
                output.WriteString(ComputerManufacturer);
            }
            if (ComputerModel.Length != 0)
            {
                output.WriteRawTag(18);
                output.WriteString(ComputerModel);
            }
            // A non-null sub-message is written even when every field in it is default: tag 26,
            // then length 0, which is two bytes. That keeps presence intact across a round trip.
            // A null submessage writes nothing, but an empty instance still writes its tag and a zero
            // length. The two stay distinct after parsing, and Equals treats them as different.
            if (baseBoardInfo_ != null)
            {
                // Tag 26 is field 3 with wire type 2: 3 << 3 | 2 = 26. The sub-messages below use
                // 34, 42, 50 and 58 for fields 4 to 7 in the same way.
                // 26 = (3 << 3) | 2. Submessages are length-delimited like strings, so a present but empty
                // BaseBoard costs two bytes: the tag and a length of 0.
                output.WriteRawTag(26);
                // WriteMessage writes a length taken from the nested CalculateSize and then the
                // nested WriteTo output. Those two methods in BaseBoard must agree, or the bytes
                // after this record are misread.
                output.WriteMessage(BaseBoardInfo);
            }
            if (biosInfo_ != null)
            {
                output.WriteRawTag(34);
                output.WriteMessage(BiosInfo);
            }
            if (memoryInfo_ != null)
            {
                output.WriteRawTag(42);
                output.WriteMessage(MemoryInfo);
            }
            if (operatingSystemInfo_ != null)
            {
                output.WriteRawTag(50);
                output.WriteMessage(OperatingSystemInfo);
            }
            if (processorInfo_ != null)
            {
                output.WriteRawTag(58);
                output.WriteMessage(ProcessorInfo);
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int CalculateSize()
        {
            // Each branch mirrors one in WriteTo. A ComputerManufacturer of "abcd" costs 1 tag
            // byte, 1 length byte and 4 data bytes, 6 in all.
            int size = 0;
            if (ComputerManufacturer.Length != 0)
            {
                size += 1 + pb::CodedOutputStream.ComputeStringSize(ComputerManufacturer);
            }
            if (ComputerModel.Length != 0)
            {
                size += 1 + pb::CodedOutputStream.ComputeStringSize(ComputerModel);
            }
            if (baseBoardInfo_ != null)
            {
                // ComputeMessageSize adds the length varint to the nested size. An empty BaseBoard
                // contributes 1 + 1 = 2 bytes. A BaseBoard whose body is 130 bytes contributes 1 +
                // 2 + 130 = 133, because 130 needs two varint bytes.
                size += 1 + pb::CodedOutputStream.ComputeMessageSize(BaseBoardInfo);
            }
            if (biosInfo_ != null)
            {
                size += 1 + pb::CodedOutputStream.ComputeMessageSize(BiosInfo);
            }
            if (memoryInfo_ != null)
            {
                size += 1 + pb::CodedOutputStream.ComputeMessageSize(MemoryInfo);
            }
            if (operatingSystemInfo_ != null)
            {
                size += 1 + pb::CodedOutputStream.ComputeMessageSize(OperatingSystemInfo);
            }
            if (processorInfo_ != null)
            {
                size += 1 + pb::CodedOutputStream.ComputeMessageSize(ProcessorInfo);
            }
            return size;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void MergeFrom(SystemSummary other)
        {
            // A null source is ignored rather than throwing.
            if (other == null)
            {
                return;
            }
            // Strings in other replace ours only when non-empty, so merging never clears
            // ComputerManufacturer or ComputerModel.
            if (other.ComputerManufacturer.Length != 0)
            {
                ComputerManufacturer = other.ComputerManufacturer;
            }
            if (other.ComputerModel.Length != 0)
            {
                ComputerModel = other.ComputerModel;
            }
            // A present sub-message in other is merged field by field into ours, and an empty one
            // is created first if ours is null. Other's instance is never stored here, so later
            // edits to it do not reach this message. An empty sub-message in other still makes
            // ours present.
            if (other.baseBoardInfo_ != null)
            {
                if (baseBoardInfo_ == null)
                {
                    baseBoardInfo_ = new global::SystemMigrator.Message.SystemSummary.Types.BaseBoard();
                }
                // BaseBoardInfo is non-null at this point, so the nested MergeFrom always has a
                // target. The same holds for the four branches below.
                BaseBoardInfo.MergeFrom(other.BaseBoardInfo);
            }
            if (other.biosInfo_ != null)
            {
                if (biosInfo_ == null)
                {
                    biosInfo_ = new global::SystemMigrator.Message.SystemSummary.Types.BIOS();
                }
                BiosInfo.MergeFrom(other.BiosInfo);
            }
            if (other.memoryInfo_ != null)
            {
                if (memoryInfo_ == null)
                {
                    memoryInfo_ = new global::SystemMigrator.Message.SystemSummary.Types.Memory();
                }
                MemoryInfo.MergeFrom(other.MemoryInfo);
            }
            if (other.operatingSystemInfo_ != null)
            {
                if (operatingSystemInfo_ == null)
                {
                    operatingSystemInfo_ = new global::SystemMigrator.Message.SystemSummary.Types.OperatingSystem();
                }
                OperatingSystemInfo.MergeFrom(other.OperatingSystemInfo);
            }
            if (other.processorInfo_ != null)
            {
                if (processorInfo_ == null)
                {
                    processorInfo_ = new global::SystemMigrator.Message.SystemSummary.Types.Processor();
                }
                ProcessorInfo.MergeFrom(other.ProcessorInfo);
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void MergeFrom(pb::CodedInputStream input)
        {
            uint tag;
            // ReadTag returns 0 at the end of the input, or at the end of an enclosing length
            // limit, and that ends the loop.
            // ReadTag returns 0 only at the end of the input or of the current length limit, which ends
            // the loop.
            while ((tag = input.ReadTag()) != 0)
            {
                switch (tag)
                {
                    // Tags with no case are skipped by SkipLastField and kept nowhere, so such
                    // fields are lost when a summary is parsed and written again.
                    default:
                        input.SkipLastField();
                        break;
                    // A string tag that appears twice keeps the last value read, even an empty
                    // one. MergeFrom(SystemSummary), by contrast, ignores empty strings.
                    case 10:
                        {
                            ComputerManufacturer = input.ReadString();
                            break;
                        }
                    case 18:
                        {
                            ComputerModel = input.ReadString();
                            break;
                        }
                    case 26:
                        {
                            // If this tag appears more than once, the later record merges into the
                            // same instance. Fields from both records combine, and later
                            // non-default values win.
                            // A submessage seen more than once is merged into the existing instance instead of
                            // replacing it, the same rule MergeFrom(SystemSummary) follows.
                            if (baseBoardInfo_ == null)
                            {
                                baseBoardInfo_ = new global::SystemMigrator.Message.SystemSummary.Types.BaseBoard();
                            }
                            // ReadMessage reads the length prefix and confines the nested parse to
                            // that many bytes. The sub-message's own loop stops at that limit.
                            // Reads the length prefix first and limits parsing of the nested message to that many
                            // bytes.
                            input.ReadMessage(baseBoardInfo_);
                            break;
                        }
                    // Tags 34, 42, 50 and 58 are fields 4 to 7, length-delimited, and follow the
                    // same create-then-merge steps as tag 26.
                    case 34:
                        {
                            if (biosInfo_ == null)
                            {
                                biosInfo_ = new global::SystemMigrator.Message.SystemSummary.Types.BIOS();
                            }
                            input.ReadMessage(biosInfo_);
                            break;
                        }
                    case 42:
                        {
                            if (memoryInfo_ == null)
                            {
                                memoryInfo_ = new global::SystemMigrator.Message.SystemSummary.Types.Memory();
                            }
                            input.ReadMessage(memoryInfo_);
                            break;
                        }
                    case 50:
                        {
                            if (operatingSystemInfo_ == null)
                            {
                                operatingSystemInfo_ = new global::SystemMigrator.Message.SystemSummary.Types.OperatingSystem();
                            }
                            input.ReadMessage(operatingSystemInfo_);
                            break;
                        }
                    case 58:
                        {
                            if (processorInfo_ == null)
                            {
                                processorInfo_ = new global::SystemMigrator.Message.SystemSummary.Types.Processor();
                            }
                            input.ReadMessage(processorInfo_);
                            break;
                        }
                }
            }
        }

        /// <summary>Container for nested types declared in the SystemSummary message type.</summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static partial class Types
        {
            public sealed partial class BaseBoard : pb::IMessage<BaseBoard>
            {
                /// <summary>
                /// BaseBoard holds four strings and two bools with no presence tracking. "" and
                /// false mean unset, are not written and read back as the same defaults. Its
                /// parser, like the outer one, makes a fresh empty instance per parse.
                /// </summary>
                private static readonly pb::MessageParser<BaseBoard> _parser = new pb::MessageParser<BaseBoard>(() => new BaseBoard());

                [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
                public static pb::MessageParser<BaseBoard> Parser { get { return _parser; } }

                [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
                public static pbr::MessageDescriptor Descriptor
                {
                    // Index 0 means BaseBoard must stay the first nested type of SystemSummary, as
                    // listed in the reflection setup.
                    // NestedTypes follows declaration order: BaseBoard 0, BIOS 1, Memory 2, OperatingSystem
                    // 3, Processor 4. Inserting a nested type before an existing one shifts these indices.
                    get { return global::SystemMigrator.Message.SystemSummary.Descriptor.NestedTypes[0]; }
                }

                [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
                pbr::MessageDescriptor pb::IMessage.Descriptor
                {
                    get { return Descriptor; }
                }

                [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
                public BaseBoard()
                {
                }

                [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
                public BaseBoard(BaseBoard other) : this()
                {
                    // Every field is a string or a bool, so this field-by-field copy is already
                    // fully independent of other.
                    manufacturer_ = other.manufacturer_;
                    product_ = other.product_;
                    version_ = other.version_;
                    serialNumber_ = other.serialNumber_;
                    ahciEnabled_ = other.ahciEnabled_;
                    trimEnabled_ = other.trimEnabled_;
                }

                /// <summary>
                /// Returns a separate BaseBoard, which SystemSummary's copy constructor relies on
                /// so that a copied summary never shares a BaseBoard with its source.
                /// </summary>
                [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
                public BaseBoard Clone()
                {
                    return new BaseBoard(this);
                }

                /// <summary>Field number for the "Manufacturer" field.</summary>
                public const int ManufacturerFieldNumber = 1;
                private string manufacturer_ = "";

                [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
                public string Manufacturer
                {
                    get { return manufacturer_; }
                    set
                    {
                        manufacturer_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
                    }
                }

                /// <summary>Field number for the "Product" field.</summary>
                public const int ProductFieldNumber = 2;
                private string product_ = "";

                [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
                public string Product
                {
                    get { return product_; }
                    set
                    {
                        product_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
                    }
                }

                /// <summary>Field number for the "Version" field.</summary>
                public const int VersionFieldNumber = 3;
                private string version_ = "";

                [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
                public string Version
                {
                    get { return version_; }
                    set
                    {
                        version_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
                    }
                }

                /// <summary>Field number for the "SerialNumber" field.</summary>
                public const int SerialNumberFieldNumber = 4;
                private string serialNumber_ = "";

                [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
                public string SerialNumber
                {
                    get { return serialNumber_; }
                    set
                    {
                        serialNumber_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
                    }
                }

                /// <summary>Field number for the "AhciEnabled" field.</summary>
                public const int AhciEnabledFieldNumber = 5;
                /// <summary>
                /// False is both the default and the unset value. AhciEnabled false writes nothing
                /// for field 5 and parses back as false.
                /// </summary>
                private bool ahciEnabled_;

                [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
                public bool AhciEnabled
                {
                    get { return ahciEnabled_; }
                    set
                    {
                        ahciEnabled_ = value;
                    }
                }

                /// <summary>Field number for the "TrimEnabled" field.</summary>
                public const int TrimEnabledFieldNumber = 6;
                private bool trimEnabled_;

                [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
                public bool TrimEnabled
                {
                    get { return trimEnabled_; }
                    set
                    {
                        trimEnabled_ = value;
                    }
                }

                [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
                public override bool Equals(object other)
                {
                    return Equals(other as BaseBoard);
                }

                [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
                public bool Equals(BaseBoard other)
                {
                    if (ReferenceEquals(other, null))
                    {
                        return false;
                    }
                    if (ReferenceEquals(other, this))
                    {
                        return true;
                    }
                    // Compares all six fields in field-number order and returns false at the first
                    // mismatch, so an all-default BaseBoard equals a new BaseBoard().
                    if (Manufacturer != other.Manufacturer) return false;
                    if (Product != other.Product) return false;
                    if (Version != other.Version) return false;
                    if (SerialNumber != other.SerialNumber) return false;
                    if (AhciEnabled != other.AhciEnabled) return false;
                    if (TrimEnabled != other.TrimEnabled) return false;
                    return true;
                }

                [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
                public override int GetHashCode()
                {
                    // The seed 1 makes an all-default BaseBoard hash to 1, which is the value
                    // behind the 1 ^ 1 = 0 case in SystemSummary.GetHashCode.
                    int hash = 1;
                    if (Manufacturer.Length != 0) hash ^= Manufacturer.GetHashCode();
                    if (Product.Length != 0) hash ^= Product.GetHashCode();
                    if (Version.Length != 0) hash ^= Version.GetHashCode();
                    if (SerialNumber.Length != 0) hash ^= SerialNumber.GetHashCode();
                    // bool.GetHashCode gives 1 for true, so a BaseBoard with only AhciEnabled set
                    // hashes to 1 ^ 1 = 0.
                    if (AhciEnabled != false) hash ^= AhciEnabled.GetHashCode();
                    if (TrimEnabled != false) hash ^= TrimEnabled.GetHashCode();
                    return hash;
                }

                [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
                public override string ToString()
                {
                    return pb::JsonFormatter.ToDiagnosticString(this);
                }

                [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
                public void WriteTo(pb::CodedOutputStream output)
                {
                    if (Manufacturer.Length != 0)
                    {
                        // Tags 10, 18, 26 and 34 are fields 1 to 4, length-delimited. Tags 40 and
                        // 48 are fields 5 and 6 as varints, 5 << 3 | 0 and 6 << 3 | 0.
                        output.WriteRawTag(10);
                        output.WriteString(Manufacturer);
                    }
                    if (Product.Length != 0)
                    {
                        output.WriteRawTag(18);
                        output.WriteString(Product);
                    }
                    if (Version.Length != 0)
                    {
                        output.WriteRawTag(26);
                        output.WriteString(Version);
                    }
                    if (SerialNumber.Length != 0)
                    {
                        output.WriteRawTag(34);
                        output.WriteString(SerialNumber);
                    }
                    if (AhciEnabled != false)
                    {
                        output.WriteRawTag(40);
                        // WriteBool is reached only for true, so the value byte here is 1.
                        output.WriteBool(AhciEnabled);
                    }
                    if (TrimEnabled != false)
                    {
                        output.WriteRawTag(48);
                        output.WriteBool(TrimEnabled);
                    }
                }

                [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
                public int CalculateSize()
                {
                    int size = 0;
                    // Manufacturer "abcd" with TrimEnabled true gives (1 + 1 + 4) + (1 + 1) = 8
                    // bytes, which is the length SystemSummary writes before this record.
                    if (Manufacturer.Length != 0)
                    {
                        size += 1 + pb::CodedOutputStream.ComputeStringSize(Manufacturer);
                    }
                    if (Product.Length != 0)
                    {
                        size += 1 + pb::CodedOutputStream.ComputeStringSize(Product);
                    }
                    if (Version.Length != 0)
                    {
                        size += 1 + pb::CodedOutputStream.ComputeStringSize(Version);
                    }
                    if (SerialNumber.Length != 0)
                    {
                        size += 1 + pb::CodedOutputStream.ComputeStringSize(SerialNumber);
                    }
                    if (AhciEnabled != false)
                    {
                        // One tag byte plus one value byte. A true bool always encodes as the
                        // single varint byte 1.
                        // One tag byte plus one value byte, since true encodes as the single varint byte 1.
                        size += 1 + 1;
                    }
                    if (TrimEnabled != false)
                    {
                        size += 1 + 1;
                    }
                    return size;
                }

                [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
                public void MergeFrom(BaseBoard other)
                {
                    // A null source is ignored. SystemSummary.MergeFrom does not pass null here,
                    // since it checks presence first.
                    if (other == null)
                    {
                        return;
                    }
                    // Non-empty strings and true bools in other overwrite ours. A false in other
                    // never turns a true here back to false.
                    if (other.Manufacturer.Length != 0)
                    {
                        Manufacturer = other.Manufacturer;
                    }
                    if (other.Product.Length != 0)
                    {
                        Product = other.Product;
                    }
                    if (other.Version.Length != 0)
                    {
                        Version = other.Version;
                    }
                    if (other.SerialNumber.Length != 0)
                    {
                        SerialNumber = other.SerialNumber;
                    }
                    if (other.AhciEnabled != false)
                    {
                        AhciEnabled = other.AhciEnabled;
                    }
                    if (other.TrimEnabled != false)
                    {
                        TrimEnabled = other.TrimEnabled;
                    }
                }

                [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
                public void MergeFrom(pb::CodedInputStream input)
                {
                    uint tag;
                    // The cases mirror WriteTo's tags. ReadBool treats any non-zero varint as
                    // true, and a repeated tag overwrites, so the last record wins even when it
                    // carries false.
                    while ((tag = input.ReadTag()) != 0)
                    {
                        switch (tag)
                        {
                            default:
                                // An unknown tag inside a BaseBoard record is skipped within that
                                // record's length limit, so the outer SystemSummary parse carries
                                // on at the next field.
                                input.SkipLastField();
                                break;
                            case 10:
                                {
                                    Manufacturer = input.ReadString();
                                    break;
                                }
                            case 18:
                                {
                                    Product = input.ReadString();
                                    break;
                                }
                            case 26:
                                {
                                    Version = input.ReadString();
                                    break;
                                }
                            case 34:
                                {
                                    SerialNumber = input.ReadString();
                                    break;
                                }
                            case 40:
                                {
                                    AhciEnabled = input.ReadBool();
                                    break;
                                }
                            case 48:
                                {
                                    TrimEnabled = input.ReadBool();
                                    break;
                                }
                        }
                    }
                }

            }

            public sealed partial class BIOS : pb::IMessage<BIOS>
            {
                /// <summary>
                /// BIOS holds Version, SerialNumber and IsUEFI under the same unset rules as
                /// BaseBoard, so IsUEFI false and IsUEFI never set both serialise to nothing.
                /// </summary>
                private static readonly pb::MessageParser<BIOS> _parser = new pb::MessageParser<BIOS>(() => new BIOS());

                [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
                public static pb::MessageParser<BIOS> Parser { get { return _parser; } }

                [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
                public static pbr::MessageDescriptor Descriptor
                {
                    get { return global::SystemMigrator.Message.SystemSummary.Descriptor.NestedTypes[1]; }
                }

                [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
                pbr::MessageDescriptor pb::IMessage.Descriptor
                {
                    get { return Descriptor; }
                }

                [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
                public BIOS()
                {
                }

                [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
                public BIOS(BIOS other) : this()
                {
                    version_ = other.version_;
                    serialNumber_ = other.serialNumber_;
                    iSUEFI_ = other.iSUEFI_;
                }

                [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
                public BIOS Clone()
                {
                    return new BIOS(this);
                }

                /// <summary>Field number for the "Version" field.</summary>
                public const int VersionFieldNumber = 1;
                private string version_ = "";

                [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
                public string Version
                {
                    get { return version_; }
                    set
                    {
                        version_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
                    }
                }

                /// <summary>Field number for the "SerialNumber" field.</summary>
                public const int SerialNumberFieldNumber = 2;
                private string serialNumber_ = "";

                [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
                public string SerialNumber
                {
                    get { return serialNumber_; }
                    set
                    {
                        serialNumber_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
                    }
                }

                /// <summary>Field number for the "IsUEFI" field.</summary>
                public const int IsUEFIFieldNumber = 3;
                private bool iSUEFI_;

                [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
                public bool IsUEFI
                {
                    get { return iSUEFI_; }
                    set
                    {
                        iSUEFI_ = value;
                    }
                }

                [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
                public override bool Equals(object other)
                {
                    return Equals(other as BIOS);
                }

                [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
                public bool Equals(BIOS other)
                {
                    if (ReferenceEquals(other, null))
                    {
                        return false;
                    }
                    if (ReferenceEquals(other, this))
                    {
                        return true;
                    }
                    if (Version != other.Version) return false;
                    if (SerialNumber != other.SerialNumber) return false;
                    if (IsUEFI != other.IsUEFI) return false;
                    return true;
                }

                [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
                public override int GetHashCode()
                {
                    int hash = 1;
                    if (Version.Length != 0) hash ^= Version.GetHashCode();
                    if (SerialNumber.Length != 0) hash ^= SerialNumber.GetHashCode();
                    // With IsUEFI true as the only set field, the hash is 1 ^ 1 = 0. The string
                    // terms are added only when non-empty.
                    if (IsUEFI != false) hash ^= IsUEFI.GetHashCode();
                    return hash;
                }

                [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
                public override string ToString()
                {
                    return pb::JsonFormatter.ToDiagnosticString(this);
                }

                [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
                public void WriteTo(pb::CodedOutputStream output)
                {
                    // Tags 10 and 18 are fields 1 and 2, length-delimited. An empty Version with a
                    // set SerialNumber writes only the tag-18 record.
                    if (Version.Length != 0)
                    {
                        output.WriteRawTag(10);
                        output.WriteString(Version);
                    }
                    if (SerialNumber.Length != 0)
                    {
                        output.WriteRawTag(18);
                        output.WriteString(SerialNumber);
                    }
                    if (IsUEFI != false)
                    {
                        // Tag 24 is field 3 with wire type 0: 3 << 3 | 0 = 24.
                        // 24 = (3 << 3) | 0, varint.
                        output.WriteRawTag(24);
                        output.WriteBool(IsUEFI);
                    }
                }

                [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
                public int CalculateSize()
                {
                    int size = 0;
                    // Version "1.0" alone gives 1 + 1 + 3 = 5 bytes, and adding IsUEFI true makes
                    // 7.
                    if (Version.Length != 0)
                    {
                        size += 1 + pb::CodedOutputStream.ComputeStringSize(Version);
                    }
                    if (SerialNumber.Length != 0)
                    {
                        size += 1 + pb::CodedOutputStream.ComputeStringSize(SerialNumber);
                    }
                    if (IsUEFI != false)
                    {
                        size += 1 + 1;
                    }
                    return size;
                }

                [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
                public void MergeFrom(BIOS other)
                {
                    if (other == null)
                    {
                        return;
                    }
                    // Empty strings and false in other leave ours in place, so merging cannot
                    // clear IsUEFI once it is true.
                    if (other.Version.Length != 0)
                    {
                        Version = other.Version;
                    }
                    if (other.SerialNumber.Length != 0)
                    {
                        SerialNumber = other.SerialNumber;
                    }
                    if (other.IsUEFI != false)
                    {
                        IsUEFI = other.IsUEFI;
                    }
                }

                [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
                public void MergeFrom(pb::CodedInputStream input)
                {
                    uint tag;
                    // Here each read assigns whatever arrives, so a tag-24 record carrying false
                    // sets IsUEFI back to false, unlike MergeFrom(BIOS).
                    while ((tag = input.ReadTag()) != 0)
                    {
                        switch (tag)
                        {
                            default:
                                input.SkipLastField();
                                break;
                            case 10:
                                {
                                    Version = input.ReadString();
                                    break;
                                }
                            case 18:
                                {
                                    SerialNumber = input.ReadString();
                                    break;
                                }
                            case 24:
                                {
                                    IsUEFI = input.ReadBool();
                                    break;
                                }
                        }
                    }
                }

            }

            public sealed partial class Memory : pb::IMessage<Memory>
            {
                /// <summary>
                /// Memory holds three ulong counters in which 0 is the unset value and is not
                /// written. A counter that truly reads 0 and one never filled in look the same
                /// after a round trip.
                /// </summary>
                private static readonly pb::MessageParser<Memory> _parser = new pb::MessageParser<Memory>(() => new Memory());

                [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
                public static pb::MessageParser<Memory> Parser { get { return _parser; } }

                [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
                public static pbr::MessageDescriptor Descriptor
                {
                    get { return global::SystemMigrator.Message.SystemSummary.Descriptor.NestedTypes[2]; }
                }

                [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
                pbr::MessageDescriptor pb::IMessage.Descriptor
                {
                    get { return Descriptor; }
                }

                [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
                public Memory()
                {
                }

                [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
                public Memory(Memory other) : this()
                {
                    // All three fields are value types, so assignment already copies them.
                    totalMemorySize_ = other.totalMemorySize_;
                    memoryAvailable_ = other.memoryAvailable_;
                    memoryUsedByService_ = other.memoryUsedByService_;
                }

                [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
                public Memory Clone()
                {
                    return new Memory(this);
                }

                /// <summary>Field number for the "TotalMemorySize" field.</summary>
                public const int TotalMemorySizeFieldNumber = 1;
                private ulong totalMemorySize_;

                [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
                public ulong TotalMemorySize
                {
                    get { return totalMemorySize_; }
                    set
                    {
                        totalMemorySize_ = value;
                    }
                }

                /// <summary>Field number for the "MemoryAvailable" field.</summary>
                public const int MemoryAvailableFieldNumber = 2;
                private ulong memoryAvailable_;

                [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
                public ulong MemoryAvailable
                {
                    get { return memoryAvailable_; }
                    set
                    {
                        memoryAvailable_ = value;
                    }
                }

                /// <summary>Field number for the "MemoryUsedByService" field.</summary>
                public const int MemoryUsedByServiceFieldNumber = 3;
                private ulong memoryUsedByService_;

                [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
                public ulong MemoryUsedByService
                {
                    get { return memoryUsedByService_; }
                    set
                    {
                        memoryUsedByService_ = value;
                    }
                }

                [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
                public override bool Equals(object other)
                {
                    return Equals(other as Memory);
                }

                [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
                public bool Equals(Memory other)
                {
                    if (ReferenceEquals(other, null))
                    {
                        return false;
                    }
                    if (ReferenceEquals(other, this))
                    {
                        return true;
                    }
                    if (TotalMemorySize != other.TotalMemorySize) return false;
                    if (MemoryAvailable != other.MemoryAvailable) return false;
                    if (MemoryUsedByService != other.MemoryUsedByService) return false;
                    return true;
                }

                [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
                public override int GetHashCode()
                {
                    int hash = 1;
                    // A zero counter adds nothing, matching WriteTo, so a Memory with every
                    // counter at zero hashes to 1.
                    if (TotalMemorySize != 0UL) hash ^= TotalMemorySize.GetHashCode();
                    if (MemoryAvailable != 0UL) hash ^= MemoryAvailable.GetHashCode();
                    if (MemoryUsedByService != 0UL) hash ^= MemoryUsedByService.GetHashCode();
                    return hash;
                }

                [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
                public override string ToString()
                {
                    return pb::JsonFormatter.ToDiagnosticString(this);
                }

                [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
                public void WriteTo(pb::CodedOutputStream output)
                {
                    if (TotalMemorySize != 0UL)
                    {
                        // Tags 8, 16 and 24 are fields 1, 2 and 3 with wire type 0 (varint).
                        // 8 = (1 << 3) | 0, varint.
                        output.WriteRawTag(8);
                        output.WriteUInt64(TotalMemorySize);
                    }
                    if (MemoryAvailable != 0UL)
                    {
                        output.WriteRawTag(16);
                        output.WriteUInt64(MemoryAvailable);
                    }
                    if (MemoryUsedByService != 0UL)
                    {
                        output.WriteRawTag(24);
                        output.WriteUInt64(MemoryUsedByService);
                    }
                }

                [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
                public int CalculateSize()
                {
                    int size = 0;
                    if (TotalMemorySize != 0UL)
                    {
                        // A value of 17,179,869,184 (2^34) needs 35 bits, so it takes 5 varint
                        // bytes, and with the tag the field takes 6.
                        // ComputeUInt64Size gives the varint length, from 1 to 10 bytes at 7 bits per byte. A
                        // value of 17179869184 (2^34) needs 35 bits and so 5 bytes, making the field 6 bytes
                        // with its tag.
                        size += 1 + pb::CodedOutputStream.ComputeUInt64Size(TotalMemorySize);
                    }
                    if (MemoryAvailable != 0UL)
                    {
                        // A MemoryAvailable of 100 fits in one varint byte, 2 with its tag, while
                        // 128 already needs two, 3 with its tag.
                        size += 1 + pb::CodedOutputStream.ComputeUInt64Size(MemoryAvailable);
                    }
                    if (MemoryUsedByService != 0UL)
                    {
                        size += 1 + pb::CodedOutputStream.ComputeUInt64Size(MemoryUsedByService);
                    }
                    return size;
                }

                [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
                public void MergeFrom(Memory other)
                {
                    if (other == null)
                    {
                        return;
                    }
                    // A zero in the source never overwrites, so a merge cannot lower a counter to
                    // zero.
                    // A zero in other leaves the current count in place, so merging cannot reset a count to
                    // 0.
                    if (other.TotalMemorySize != 0UL)
                    {
                        TotalMemorySize = other.TotalMemorySize;
                    }
                    if (other.MemoryAvailable != 0UL)
                    {
                        MemoryAvailable = other.MemoryAvailable;
                    }
                    if (other.MemoryUsedByService != 0UL)
                    {
                        MemoryUsedByService = other.MemoryUsedByService;
                    }
                }

                [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
                public void MergeFrom(pb::CodedInputStream input)
                {
                    uint tag;
                    // Every recognised tag assigns what it reads, so a record carrying 0 does
                    // overwrite here, unlike MergeFrom(Memory). WriteTo never emits a zero, so
                    // this arises only for bytes from another writer.
                    while ((tag = input.ReadTag()) != 0)
                    {
                        switch (tag)
                        {
                            default:
                                input.SkipLastField();
                                break;
                            case 8:
                                {
                                    TotalMemorySize = input.ReadUInt64();
                                    break;
                                }
                            case 16:
                                {
                                    MemoryAvailable = input.ReadUInt64();
                                    break;
                                }
                            case 24:
                                {
                                    MemoryUsedByService = input.ReadUInt64();
                                    break;
                                }
                        }
                    }
                }

            }

            public sealed partial class OperatingSystem : pb::IMessage<OperatingSystem>
            {
                /// <summary>
                /// OperatingSystem holds six strings and the IsUserAdmin bool. The strings start as
                /// "" and are written only when non-empty, and IsUserAdmin is written only when
                /// true.
                /// </summary>
                private static readonly pb::MessageParser<OperatingSystem> _parser = new pb::MessageParser<OperatingSystem>(() => new OperatingSystem());

                [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
                public static pb::MessageParser<OperatingSystem> Parser { get { return _parser; } }

                [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
                public static pbr::MessageDescriptor Descriptor
                {
                    get { return global::SystemMigrator.Message.SystemSummary.Descriptor.NestedTypes[3]; }
                }

                [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
                pbr::MessageDescriptor pb::IMessage.Descriptor
                {
                    get { return Descriptor; }
                }

                [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
                public OperatingSystem()
                {
                }

                [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
                public OperatingSystem(OperatingSystem other) : this()
                {
                    name_ = other.name_;
                    architecture_ = other.architecture_;
                    version_ = other.version_;
                    serialNumber_ = other.serialNumber_;
                    windowsDirectory_ = other.windowsDirectory_;
                    user_ = other.user_;
                    isUserAdmin_ = other.isUserAdmin_;
                }

                [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
                public OperatingSystem Clone()
                {
                    return new OperatingSystem(this);
                }

                /// <summary>Field number for the "Name" field.</summary>
                public const int NameFieldNumber = 1;
                private string name_ = "";

                [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
                public string Name
                {
                    get { return name_; }
                    set
                    {
                        name_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
                    }
                }

                /// <summary>Field number for the "Architecture" field.</summary>
                public const int ArchitectureFieldNumber = 2;
                private string architecture_ = "";

                [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
                public string Architecture
                {
                    get { return architecture_; }
                    set
                    {
                        architecture_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
                    }
                }

                /// <summary>Field number for the "Version" field.</summary>
                public const int VersionFieldNumber = 3;
                private string version_ = "";

                [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
                public string Version
                {
                    get { return version_; }
                    set
                    {
                        version_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
                    }
                }

                /// <summary>Field number for the "SerialNumber" field.</summary>
                public const int SerialNumberFieldNumber = 4;
                private string serialNumber_ = "";

                [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
                public string SerialNumber
                {
                    get { return serialNumber_; }
                    set
                    {
                        serialNumber_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
                    }
                }

                /// <summary>Field number for the "WindowsDirectory" field.</summary>
                public const int WindowsDirectoryFieldNumber = 5;
                private string windowsDirectory_ = "";

                [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
                public string WindowsDirectory
                {
                    get { return windowsDirectory_; }
                    set
                    {
                        windowsDirectory_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
                    }
                }

                /// <summary>Field number for the "User" field.</summary>
                public const int UserFieldNumber = 6;
                private string user_ = "";

                [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
                public string User
                {
                    get { return user_; }
                    set
                    {
                        user_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
                    }
                }

                /// <summary>Field number for the "IsUserAdmin" field.</summary>
                public const int IsUserAdminFieldNumber = 7;
                private bool isUserAdmin_;

                [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
                public bool IsUserAdmin
                {
                    get { return isUserAdmin_; }
                    set
                    {
                        isUserAdmin_ = value;
                    }
                }

                [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
                public override bool Equals(object other)
                {
                    return Equals(other as OperatingSystem);
                }

                [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
                public bool Equals(OperatingSystem other)
                {
                    if (ReferenceEquals(other, null))
                    {
                        return false;
                    }
                    if (ReferenceEquals(other, this))
                    {
                        return true;
                    }
                    // Ordinal comparison: a WindowsDirectory of C:\Windows against c:\windows
                    // compares unequal, as do strings that differ only in trailing spaces.
                    if (Name != other.Name) return false;
                    if (Architecture != other.Architecture) return false;
                    if (Version != other.Version) return false;
                    if (SerialNumber != other.SerialNumber) return false;
                    if (WindowsDirectory != other.WindowsDirectory) return false;
                    if (User != other.User) return false;
                    if (IsUserAdmin != other.IsUserAdmin) return false;
                    return true;
                }

                [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
                public override int GetHashCode()
                {
                    int hash = 1;
                    if (Name.Length != 0) hash ^= Name.GetHashCode();
                    if (Architecture.Length != 0) hash ^= Architecture.GetHashCode();
                    if (Version.Length != 0) hash ^= Version.GetHashCode();
                    if (SerialNumber.Length != 0) hash ^= SerialNumber.GetHashCode();
                    if (WindowsDirectory.Length != 0) hash ^= WindowsDirectory.GetHashCode();
                    if (User.Length != 0) hash ^= User.GetHashCode();
                    // Only non-default fields contribute, so an OperatingSystem with every field
                    // at its default hashes to 1, the same as new OperatingSystem().
                    if (IsUserAdmin != false) hash ^= IsUserAdmin.GetHashCode();
                    return hash;
                }

                [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
                public override string ToString()
                {
                    return pb::JsonFormatter.ToDiagnosticString(this);
                }

                [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
                public void WriteTo(pb::CodedOutputStream output)
                {
                    // Tags 10, 18, 26, 34, 42 and 50 are fields 1 to 6, length-delimited. Tag 56
                    // is field 7, IsUserAdmin, as a varint, 7 << 3 | 0.
                    if (Name.Length != 0)
                    {
                        output.WriteRawTag(10);
                        output.WriteString(Name);
                    }
                    if (Architecture.Length != 0)
                    {
                        output.WriteRawTag(18);
                        output.WriteString(Architecture);
                    }
                    if (Version.Length != 0)
                    {
                        output.WriteRawTag(26);
                        output.WriteString(Version);
                    }
                    if (SerialNumber.Length != 0)
                    {
                        output.WriteRawTag(34);
                        output.WriteString(SerialNumber);
                    }
                    if (WindowsDirectory.Length != 0)
                    {
                        output.WriteRawTag(42);
                        output.WriteString(WindowsDirectory);
                    }
                    if (User.Length != 0)
                    {
                        output.WriteRawTag(50);
                        output.WriteString(User);
                    }
                    // WriteBool is reached only for true, so IsUserAdmin costs 2 bytes when set
                    // and none when false.
                    if (IsUserAdmin != false)
                    {
                        output.WriteRawTag(56);
                        output.WriteBool(IsUserAdmin);
                    }
                }

                [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
                public int CalculateSize()
                {
                    int size = 0;
                    // String size counts UTF-8 bytes, not characters. A Name of "é" is one
                    // character but two bytes, so its field costs 1 + 1 + 2 = 4.
                    if (Name.Length != 0)
                    {
                        size += 1 + pb::CodedOutputStream.ComputeStringSize(Name);
                    }
                    if (Architecture.Length != 0)
                    {
                        size += 1 + pb::CodedOutputStream.ComputeStringSize(Architecture);
                    }
                    if (Version.Length != 0)
                    {
                        size += 1 + pb::CodedOutputStream.ComputeStringSize(Version);
                    }
                    if (SerialNumber.Length != 0)
                    {
                        size += 1 + pb::CodedOutputStream.ComputeStringSize(SerialNumber);
                    }
                    if (WindowsDirectory.Length != 0)
                    {
                        size += 1 + pb::CodedOutputStream.ComputeStringSize(WindowsDirectory);
                    }
                    if (User.Length != 0)
                    {
                        size += 1 + pb::CodedOutputStream.ComputeStringSize(User);
                    }
                    if (IsUserAdmin != false)
                    {
                        size += 1 + 1;
                    }
                    return size;
                }

                [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
                public void MergeFrom(OperatingSystem other)
                {
                    if (other == null)
                    {
                        return;
                    }
                    // Only non-empty strings and a true IsUserAdmin overwrite, so a merge cannot
                    // clear User or turn IsUserAdmin off.
                    if (other.Name.Length != 0)
                    {
                        Name = other.Name;
                    }
                    if (other.Architecture.Length != 0)
                    {
                        Architecture = other.Architecture;
                    }
                    if (other.Version.Length != 0)
                    {
                        Version = other.Version;
                    }
                    if (other.SerialNumber.Length != 0)
                    {
                        SerialNumber = other.SerialNumber;
                    }
                    if (other.WindowsDirectory.Length != 0)
                    {
                        WindowsDirectory = other.WindowsDirectory;
                    }
                    if (other.User.Length != 0)
                    {
                        User = other.User;
                    }
                    if (other.IsUserAdmin != false)
                    {
                        IsUserAdmin = other.IsUserAdmin;
                    }
                }

                [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
                public void MergeFrom(pb::CodedInputStream input)
                {
                    uint tag;
                    // Each read assigns directly, so an empty string or false in the stream
                    // replaces the current value, unlike MergeFrom(OperatingSystem).
                    while ((tag = input.ReadTag()) != 0)
                    {
                        switch (tag)
                        {
                            default:
                                input.SkipLastField();
                                break;
                            case 10:
                                {
                                    Name = input.ReadString();
                                    break;
                                }
                            case 18:
                                {
                                    Architecture = input.ReadString();
                                    break;
                                }
                            case 26:
                                {
                                    Version = input.ReadString();
                                    break;
                                }
                            case 34:
                                {
                                    SerialNumber = input.ReadString();
                                    break;
                                }
                            case 42:
                                {
                                    WindowsDirectory = input.ReadString();
                                    break;
                                }
                            case 50:
                                {
                                    User = input.ReadString();
                                    break;
                                }
                            case 56:
                                {
                                    IsUserAdmin = input.ReadBool();
                                    break;
                                }
                        }
                    }
                }

            }

            public sealed partial class Processor : pb::IMessage<Processor>
            {
                /// <summary>
                /// Processor pairs a Name string with Architecture and CoreNumber, both uint
                /// varints, with "" and 0 as the unset values. Architecture here is a number, while
                /// OperatingSystem.Architecture is a string.
                /// </summary>
                private static readonly pb::MessageParser<Processor> _parser = new pb::MessageParser<Processor>(() => new Processor());

                [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
                public static pb::MessageParser<Processor> Parser { get { return _parser; } }

                [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
                public static pbr::MessageDescriptor Descriptor
                {
                    get { return global::SystemMigrator.Message.SystemSummary.Descriptor.NestedTypes[4]; }
                }

                [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
                pbr::MessageDescriptor pb::IMessage.Descriptor
                {
                    get { return Descriptor; }
                }

                [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
                public Processor()
                {
                }

                [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
                public Processor(Processor other) : this()
                {
                    name_ = other.name_;
                    architecture_ = other.architecture_;
                    coreNumber_ = other.coreNumber_;
                }

                [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
                public Processor Clone()
                {
                    return new Processor(this);
                }

                /// <summary>Field number for the "Name" field.</summary>
                public const int NameFieldNumber = 1;
                private string name_ = "";

                [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
                public string Name
                {
                    get { return name_; }
                    set
                    {
                        name_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
                    }
                }

                /// <summary>Field number for the "Architecture" field.</summary>
                public const int ArchitectureFieldNumber = 2;
                private uint architecture_;

                [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
                public uint Architecture
                {
                    get { return architecture_; }
                    set
                    {
                        architecture_ = value;
                    }
                }

                /// <summary>Field number for the "CoreNumber" field.</summary>
                public const int CoreNumberFieldNumber = 3;
                private uint coreNumber_;

                [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
                public uint CoreNumber
                {
                    get { return coreNumber_; }
                    set
                    {
                        coreNumber_ = value;
                    }
                }

                [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
                public override bool Equals(object other)
                {
                    return Equals(other as Processor);
                }

                [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
                public bool Equals(Processor other)
                {
                    if (ReferenceEquals(other, null))
                    {
                        return false;
                    }
                    if (ReferenceEquals(other, this))
                    {
                        return true;
                    }
                    if (Name != other.Name) return false;
                    if (Architecture != other.Architecture) return false;
                    if (CoreNumber != other.CoreNumber) return false;
                    return true;
                }

                [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
                public override int GetHashCode()
                {
                    int hash = 1;
                    if (Name.Length != 0) hash ^= Name.GetHashCode();
                    // Zero values add nothing, matching WriteTo, so Architecture 0 and CoreNumber
                    // 0 are indistinguishable from unset.
                    if (Architecture != 0) hash ^= Architecture.GetHashCode();
                    if (CoreNumber != 0) hash ^= CoreNumber.GetHashCode();
                    return hash;
                }

                [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
                public override string ToString()
                {
                    return pb::JsonFormatter.ToDiagnosticString(this);
                }

                [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
                public void WriteTo(pb::CodedOutputStream output)
                {
                    if (Name.Length != 0)
                    {
                        // Tag 10 is Name. Tags 16 and 24 are fields 2 and 3 as varints, 2 << 3 | 0
                        // and 3 << 3 | 0.
                        output.WriteRawTag(10);
                        output.WriteString(Name);
                    }
                    if (Architecture != 0)
                    {
                        output.WriteRawTag(16);
                        output.WriteUInt32(Architecture);
                    }
                    if (CoreNumber != 0)
                    {
                        output.WriteRawTag(24);
                        output.WriteUInt32(CoreNumber);
                    }
                }

                [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
                public int CalculateSize()
                {
                    int size = 0;
                    // Name "x" with CoreNumber 8 gives (1 + 1 + 1) + (1 + 1) = 5 bytes.
                    if (Name.Length != 0)
                    {
                        size += 1 + pb::CodedOutputStream.ComputeStringSize(Name);
                    }
                    if (Architecture != 0)
                    {
                        // Values up to 127 take one varint byte and 128 takes two. A CoreNumber of
                        // 8 therefore costs 1 + 1 = 2 bytes.
                        // Both uint fields are varints of 1 to 5 bytes. A CoreNumber of 8 fits in one byte, so
                        // it costs 2 with its tag; 300 needs two bytes, so 3 in all.
                        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(Architecture);
                    }
                    if (CoreNumber != 0)
                    {
                        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(CoreNumber);
                    }
                    return size;
                }

                [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
                public void MergeFrom(Processor other)
                {
                    if (other == null)
                    {
                        return;
                    }
                    if (other.Name.Length != 0)
                    {
                        Name = other.Name;
                    }
                    // A zero in the source never overwrites, so a merge cannot reset Architecture
                    // or CoreNumber to zero.
                    // Zero in other means "not set" and never overwrites a value already here.
                    if (other.Architecture != 0)
                    {
                        Architecture = other.Architecture;
                    }
                    if (other.CoreNumber != 0)
                    {
                        CoreNumber = other.CoreNumber;
                    }
                }

                [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
                public void MergeFrom(pb::CodedInputStream input)
                {
                    uint tag;
                    // Every recognised tag assigns directly, so the last tag-16 or tag-24 record
                    // wins, zero included, unlike MergeFrom(Processor).
                    while ((tag = input.ReadTag()) != 0)
                    {
                        switch (tag)
                        {
                            default:
                                input.SkipLastField();
                                break;
                            case 10:
                                {
                                    Name = input.ReadString();
                                    break;
                                }
                            case 16:
                                {
                                    Architecture = input.ReadUInt32();
                                    break;
                                }
                            case 24:
                                {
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

    #endregion Designer generated code
}
