/*
 * Builds the protobuf descriptor for MigrationFilter once, in its static constructor, from
 * serialized descriptor text, and exposes it through Descriptor for reflection and formatting.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;

namespace SystemMigrator.Message
{
    /// <summary>Holder for reflection information generated from MigrationFilter.proto</summary>
    public static class MigrationFilterReflection
    {
        #region Descriptor

        private static pbr::FileDescriptor descriptor;

        public static pbr::FileDescriptor Descriptor
        {
            get { return descriptor; }
        }

        static MigrationFilterReflection()
        {
            byte[] descriptorData = global::System.Convert.FromBase64String(
                string.Concat(
                    "ChVNaWdyYXRpb25GaWx0ZXIucHJvdG8SFlN5c3RlbU1pZ3JhdG9yLk1lc3Nh",
                    "Z2UiSQoPTWlncmF0aW9uRmlsdGVyEg0KBVBhdGhzGAEgAygJEhIKCkV4dGVu",
                    "c2lvbnMYAiADKAkSEwoLU3lzdGVtUGF0aHMYAyADKAlCAkgDYgZwcm90bzM="));

            // No dependencies; the type info pairs MigrationFilter and its parser with the
            // property names Paths, Extensions and SystemPaths by position, and declares no
            // oneofs, nested enums or nested messages.
            descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
                new pbr::FileDescriptor[] { },
                new pbr::GeneratedClrTypeInfo(null, new pbr::GeneratedClrTypeInfo[] {
                    new pbr::GeneratedClrTypeInfo(typeof(global::SystemMigrator.Message.MigrationFilter), global::SystemMigrator.Message.MigrationFilter.Parser, new[]{ "Paths", "Extensions", "SystemPaths" }, null, null, null)
                }));
        }

        #endregion Descriptor
    }
}

#endregion Designer generated code
