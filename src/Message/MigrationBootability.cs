/*
 * Carries a status code from the Error enum together with drive, system partition and boot
 * partition numbers, and converts it to and from the protobuf binary format.
 * MigrationBootabilityReflection builds the file descriptor once in its static constructor, and
 * MigrationBootability.Descriptor reads from it, so reflection and JSON formatting of the message
 * rely on that class. Serialization runs through CalculateSize and then WriteTo, and parsing runs
 * through Parser and MergeFrom(CodedInputStream). Zero values are treated as absent throughout.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;

namespace SystemMigrator.Message
{
    /// <summary>Holder for reflection information generated from MigrationBootability.proto</summary>
    public static class MigrationBootabilityReflection
    {
        #region Descriptor

        /// <summary>
        /// Set once by the static constructor, which the runtime runs before the first access to
        /// Descriptor, so the getter returns the built descriptor.
        /// </summary>
        private static pbr::FileDescriptor descriptor;

        public static pbr::FileDescriptor Descriptor
        {
            get { return descriptor; }
        }

        static MigrationBootabilityReflection()
        {
            // Holds the serialized file descriptor handed to FromGeneratedCode; it must agree with
            // the field numbers and enum values that the message class writes as literals.
            byte[] descriptorData = global::System.Convert.FromBase64String(
                string.Concat(
                    "ChpNaWdyYXRpb25Cb290YWJpbGl0eS5wcm90bxIWU3lzdGVtTWlncmF0b3Iu",
                    "TWVzc2FnZSKnBAoUTWlncmF0aW9uQm9vdGFiaWxpdHkSRQoJRXJyb3JDb2Rl",
                    "GAEgASgOMjIuU3lzdGVtTWlncmF0b3IuTWVzc2FnZS5NaWdyYXRpb25Cb290",
                    "YWJpbGl0eS5FcnJvchIPCgdEcml2ZUlEGAIgASgNEhkKEVN5c3RlbVBhcnRp",
                    "dGlvbklEGAMgASgNEhcKD0Jvb3RQYXJ0aXRpb25JRBgEIAEoDSKCAwoFRXJy",
                    "b3ISCwoHU1VDQ0VTUxAAEggKBEJVU1kQARIRCg1JTlZBTElEX1NUQVRFEAIS",
                    "FQoRSU5BQ0NFU1NJQkxFX0JPT1QQAxIXChNJTkFDQ0VTU0lCTEVfU1lTVEVN",
                    "EAQSGwoXTUFSS19CT09UX0FDVElWRV9GQUlMRUQQBRIVChFNT1VOVF9CT09U",
                    "X0ZBSUxFRBAGEhkKFUJDRF9HRU5FUkFUSU9OX0ZBSUxFRBAHEhsKF0JDRF9T",
                    "VE9SRV9VUERBVEVfRkFJTEVEEAgSFwoTVU5NT1VOVF9CT09UX0ZBSUxFRBAJ",
                    "EhcKE01PVU5UX1NZU1RFTV9GQUlMRUQQChIYChRSRUdJU1RSWV9MT0FEX0ZB",
                    "SUxFRBALEhwKGE1PVU5UX1RBQkxFX0NMRUFOX0ZBSUxFRBAMEhgKFFJFR0lT",
                    "VFJZX1NBVkVfRkFJTEVEEA0SGQoVVU5NT1VOVF9TWVNURU1fRkFJTEVEEA4S",
                    "FAoQVU5ERUZJTklFRF9FUlJPUhBkQgJIA2IGcHJvdG8z"));

            // The empty array means the descriptor depends on no other proto files; the type info
            // pairs MigrationBootability with its parser, its four property names by position, no
            // oneofs, the nested Error enum and no nested messages.
            descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
                new pbr::FileDescriptor[] { },
                new pbr::GeneratedClrTypeInfo(null, new pbr::GeneratedClrTypeInfo[] {
                    new pbr::GeneratedClrTypeInfo(typeof(global::SystemMigrator.Message.MigrationBootability), global::SystemMigrator.Message.MigrationBootability.Parser, new[]{ "ErrorCode", "DriveID", "SystemPartitionID", "BootPartitionID" }, null, new[]{ typeof(global::SystemMigrator.Message.MigrationBootability.Types.Error) }, null)
                }));
        }

        #endregion Descriptor
    }

    #region Messages

    /// <summary>
    /// Under proto3 rules, a field holding zero counts as unset, so it is left out of the wire
    /// bytes, the hash and merges.
    /// </summary>
    public sealed class MigrationBootability : pb::IMessage<MigrationBootability>
    {
        /// <summary>
        /// Shared parser whose factory makes an empty message that parsing then fills.
        /// </summary>
        private static readonly pb::MessageParser<MigrationBootability> _parser = new pb::MessageParser<MigrationBootability>(() => new MigrationBootability());

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static pb::MessageParser<MigrationBootability> Parser { get { return _parser; } }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static pbr::MessageDescriptor Descriptor
        {
            // MessageTypes[0] is the one message registered in the type info above.
            get { return global::SystemMigrator.Message.MigrationBootabilityReflection.Descriptor.MessageTypes[0]; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        pbr::MessageDescriptor pb::IMessage.Descriptor
        {
            get { return Descriptor; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public MigrationBootability()
        {
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public MigrationBootability(MigrationBootability other) : this()
        {
            // All four fields are value types, so plain assignment gives an independent copy.
            errorCode_ = other.errorCode_;
            driveID_ = other.driveID_;
            systemPartitionID_ = other.systemPartitionID_;
            bootPartitionID_ = other.bootPartitionID_;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public MigrationBootability Clone()
        {
            return new MigrationBootability(this);
        }

        public const int ErrorCodeFieldNumber = 1;
        /// <summary>
        /// The default 0 is Success, so an unset error code reads back as Success and is never
        /// written.
        /// </summary>
        private global::SystemMigrator.Message.MigrationBootability.Types.Error errorCode_ = 0;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public global::SystemMigrator.Message.MigrationBootability.Types.Error ErrorCode
        {
            get { return errorCode_; }
            set
            {
                errorCode_ = value;
            }
        }

        public const int DriveIDFieldNumber = 2;
        private uint driveID_;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public uint DriveID
        {
            get { return driveID_; }
            set
            {
                driveID_ = value;
            }
        }

        public const int SystemPartitionIDFieldNumber = 3;
        private uint systemPartitionID_;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public uint SystemPartitionID
        {
            get { return systemPartitionID_; }
            set
            {
                systemPartitionID_ = value;
            }
        }

        public const int BootPartitionIDFieldNumber = 4;
        private uint bootPartitionID_;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public uint BootPartitionID
        {
            get { return bootPartitionID_; }
            set
            {
                bootPartitionID_ = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override bool Equals(object other)
        {
            return Equals(other as MigrationBootability);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool Equals(MigrationBootability other)
        {
            if (ReferenceEquals(other, null))
            {
                return false;
            }
            if (ReferenceEquals(other, this))
            {
                return true;
            }
            if (ErrorCode != other.ErrorCode) return false;
            if (DriveID != other.DriveID) return false;
            if (SystemPartitionID != other.SystemPartitionID) return false;
            if (BootPartitionID != other.BootPartitionID) return false;
            return true;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override int GetHashCode()
        {
            int hash = 1;
            // XOR of the nonzero fields only, so a zero field hashes the same as an absent one and
            // equal messages get equal hashes.
            if (ErrorCode != 0) hash ^= ErrorCode.GetHashCode();
            if (DriveID != 0) hash ^= DriveID.GetHashCode();
            if (SystemPartitionID != 0) hash ^= SystemPartitionID.GetHashCode();
            if (BootPartitionID != 0) hash ^= BootPartitionID.GetHashCode();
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
            if (ErrorCode != 0)
            {
                // 8 is (1 << 3) | 0: field 1 as a varint; the enum is written as its number, e.g.
                // BcdGenerationFailed as 7.
                output.WriteRawTag(8);
                output.WriteEnum((int)ErrorCode);
            }
            if (DriveID != 0)
            {
                // 16, 24 and 32 are fields 2, 3 and 4 as varints.
                output.WriteRawTag(16);
                output.WriteUInt32(DriveID);
            }
            if (SystemPartitionID != 0)
            {
                output.WriteRawTag(24);
                output.WriteUInt32(SystemPartitionID);
            }
            if (BootPartitionID != 0)
            {
                output.WriteRawTag(32);
                output.WriteUInt32(BootPartitionID);
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int CalculateSize()
        {
            int size = 0;
            if (ErrorCode != 0)
            {
                // The enum is sized like an int32; UndefiniedError at 100 fits in one varint byte,
                // so it adds 2.
                size += 1 + pb::CodedOutputStream.ComputeEnumSize((int)ErrorCode);
            }
            if (DriveID != 0)
            {
                // One tag byte plus the varint: an id up to 127 adds 2 bytes, and an id up to
                // 16383 adds 3.
                size += 1 + pb::CodedOutputStream.ComputeUInt32Size(DriveID);
            }
            if (SystemPartitionID != 0)
            {
                size += 1 + pb::CodedOutputStream.ComputeUInt32Size(SystemPartitionID);
            }
            if (BootPartitionID != 0)
            {
                size += 1 + pb::CodedOutputStream.ComputeUInt32Size(BootPartitionID);
            }
            return size;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void MergeFrom(MigrationBootability other)
        {
            if (other == null)
            {
                return;
            }
            if (other.ErrorCode != 0)
            {
                // Zero in the source means unset and never overwrites, so a merge cannot set the
                // error code back to Success.
                ErrorCode = other.ErrorCode;
            }
            if (other.DriveID != 0)
            {
                DriveID = other.DriveID;
            }
            if (other.SystemPartitionID != 0)
            {
                SystemPartitionID = other.SystemPartitionID;
            }
            if (other.BootPartitionID != 0)
            {
                BootPartitionID = other.BootPartitionID;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void MergeFrom(pb::CodedInputStream input)
        {
            uint tag;
            while ((tag = input.ReadTag()) != 0)
            {
                switch (tag)
                {
                    default:
                        // Unknown tags are skipped and dropped, so they do not survive being
                        // written out again.
                        input.SkipLastField();
                        break;
                    case 8:
                        {
                            // Sets the backing field directly after an unchecked cast, so a number
                            // outside the enum, such as 50, is kept as an unnamed Error.
                            errorCode_ = (global::SystemMigrator.Message.MigrationBootability.Types.Error)input.ReadEnum();
                            break;
                        }
                    case 16:
                        {
                            // If a tag appears again, its later value overwrites the earlier one,
                            // so the last value on the wire wins.
                            DriveID = input.ReadUInt32();
                            break;
                        }
                    case 24:
                        {
                            SystemPartitionID = input.ReadUInt32();
                            break;
                        }
                    case 32:
                        {
                            BootPartitionID = input.ReadUInt32();
                            break;
                        }
                }
            }
        }

        #region Nested types

        /// <summary>Container for nested types declared in the MigrationBootability message type.</summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static class Types
        {
            /// <summary>
            /// The numbers are part of the wire format: renumbering a member would make existing
            /// messages decode to a different error.
            /// </summary>
            public enum Error
            {
                /// <summary>
                /// Success is 0, the proto3 default, so it is never written, and a message with no
                /// error field decodes as Success.
                /// </summary>
                [pbr::OriginalName("SUCCESS")] Success = 0,
                [pbr::OriginalName("BUSY")] Busy = 1,
                [pbr::OriginalName("INVALID_STATE")] InvalidState = 2,
                [pbr::OriginalName("INACCESSIBLE_BOOT")] InaccessibleBoot = 3,
                [pbr::OriginalName("INACCESSIBLE_SYSTEM")] InaccessibleSystem = 4,
                [pbr::OriginalName("MARK_BOOT_ACTIVE_FAILED")] MarkBootActiveFailed = 5,
                [pbr::OriginalName("MOUNT_BOOT_FAILED")] MountBootFailed = 6,
                [pbr::OriginalName("BCD_GENERATION_FAILED")] BcdGenerationFailed = 7,
                [pbr::OriginalName("BCD_STORE_UPDATE_FAILED")] BcdStoreUpdateFailed = 8,
                [pbr::OriginalName("UNMOUNT_BOOT_FAILED")] UnmountBootFailed = 9,
                [pbr::OriginalName("MOUNT_SYSTEM_FAILED")] MountSystemFailed = 10,
                [pbr::OriginalName("REGISTRY_LOAD_FAILED")] RegistryLoadFailed = 11,
                [pbr::OriginalName("MOUNT_TABLE_CLEAN_FAILED")] MountTableCleanFailed = 12,
                [pbr::OriginalName("REGISTRY_SAVE_FAILED")] RegistrySaveFailed = 13,
                [pbr::OriginalName("UNMOUNT_SYSTEM_FAILED")] UnmountSystemFailed = 14,
                /// <summary>
                /// 100 sits apart from the 1 to 14 range and is still encoded as a single varint
                /// byte.
                /// </summary>
                [pbr::OriginalName("UNDEFINIED_ERROR")] UndefiniedError = 100,
            }

        }
        #endregion Nested types

    }

#endregion Messages
}

#endregion Designer generated code
