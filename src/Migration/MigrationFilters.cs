using System.Collections.Generic;

namespace SystemMigrator.Migration
{
    /// <summary>
    /// What a migration leaves out. Paths start with RootPath, the source partition's root, which
    /// the service replaces with the root it copies from.
    /// </summary>
    public class MigrationFilters
    {
        public MigrationFilters()
        {
            RootPath = string.Empty;
            PathFilters = new List<string>();
            ExtensionFilters = new List<string>();
            SystemPaths = new List<string>();
        }

        public string RootPath { get; set; }

        /// <summary>
        /// Folders and files that are not copied.
        /// </summary>
        public List<string> PathFilters { get; private set; }

        /// <summary>
        /// File extensions with their dot (".tmp") that are not copied.
        /// </summary>
        public List<string> ExtensionFilters { get; private set; }

        public List<string> SystemPaths { get; private set; }
    }
}
