/*
 * Builds and exposes the file descriptor for the MigrationFilterSystemPaths message and its nested
 * Error enum. It registers five properties in field order: ErrorCode, DriveID, PartitionID,
 * SystemPaths and SystemIgnoredPaths.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace SystemMigrator.Message {

  /// <summary>Holder for reflection information generated from MigrationFilterSystemPaths.proto</summary>
  public static partial class MigrationFilterSystemPathsReflection {
    #region Descriptor
    /// <summary>File descriptor for MigrationFilterSystemPaths.proto</summary>
    public static pbr::FileDescriptor Descriptor {
      // The runtime runs the static constructor before this getter executes, so the returned
      // descriptor is already built.
      get { return descriptor; }
    }
    private static pbr::FileDescriptor descriptor;

    static MigrationFilterSystemPathsReflection() {
      // The bytes are a serialized file descriptor. FromGeneratedCode parses them with no
      // dependency files, then binds the message class, its Parser, the property names and the
      // Error enum type listed below.
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "CiBNaWdyYXRpb25GaWx0ZXJTeXN0ZW1QYXRocy5wcm90bxIWU3lzdGVtTWln",
            "cmF0b3IuTWVzc2FnZSL/AQoaTWlncmF0aW9uRmlsdGVyU3lzdGVtUGF0aHMS",
            "SwoJRXJyb3JDb2RlGAEgASgOMjguU3lzdGVtTWlncmF0b3IuTWVzc2FnZS5N",
            "aWdyYXRpb25GaWx0ZXJTeXN0ZW1QYXRocy5FcnJvchIPCgdEcml2ZUlEGAIg",
            "ASgNEhMKC1BhcnRpdGlvbklEGAMgASgNEhMKC1N5c3RlbVBhdGhzGAQgAygJ",
            "EhoKElN5c3RlbUlnbm9yZWRQYXRocxgFIAMoCSI9CgVFcnJvchILCgdTVUND",
            "RVNTEAASCgoGRkFJTEVEEAESCAoEQlVTWRACEhEKDUlOVkFMSURfU1RBVEUQ",
            "A0ICSANiBnByb3RvMw=="));
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { },
          new pbr::GeneratedClrTypeInfo(null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::SystemMigrator.Message.MigrationFilterSystemPaths), global::SystemMigrator.Message.MigrationFilterSystemPaths.Parser, new[]{ "ErrorCode", "DriveID", "PartitionID", "SystemPaths", "SystemIgnoredPaths" }, null, new[]{ typeof(global::SystemMigrator.Message.MigrationFilterSystemPaths.Types.Error) }, null)
          }));
    }
    #endregion
  }
}

#endregion Designer generated code
