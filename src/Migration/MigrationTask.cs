/*
 * Describes one migration between two roots and also serves as the cursor the service rewrites for
 * each entry. The constructor makes both roots end with a backslash, which path rebasing and
 * relative fault paths rely on. It also tries to read the GUID of each root's volume. Equality and
 * hashing use the roots and current paths but not the volume GUIDs.
 */
using Alphaleonis.Win32.Filesystem;
using System;

namespace SystemMigrator.Migration
{
    public class MigrationTask
    {
        public MigrationTask(string sourceRoot, string destinationRoot)
        {
            SourceRoot = sourceRoot;
            DestinationRoot = destinationRoot;

            if (!SourceRoot.EndsWith("\\"))
            {
                SourceRoot += "\\";
            }

            if (!DestinationRoot.EndsWith("\\"))
            {
                DestinationRoot += "\\";
            }

            try
            {
                // Takes the 36 characters after the first '{' of the volume's GUID string, which
                // is the length of a GUID in "D" format. Any exception during the lookup or parse
                // leaves SourceVolume as Guid.Empty.
                VolumeInfo info = Volume.GetVolumeInfo(Path.GetPathRoot(SourceRoot));
                string guid = info.Guid;
                int start = info.Guid.IndexOf('{') + 1;
                string volumeGuid = guid.Substring(start, Guid.Empty.ToString("D").Length);
                SourceVolume = new Guid(volumeGuid);
            }
            catch (Exception)
            {
            }

            try
            {
                // Same extraction as for the source; a failure leaves DestinationVolume as
                // Guid.Empty.
                VolumeInfo info = Volume.GetVolumeInfo(Path.GetPathRoot(DestinationRoot));
                string guid = info.Guid;
                int start = info.Guid.IndexOf('{') + 1;
                string volumeGuid = guid.Substring(start, Guid.Empty.ToString("D").Length);
                DestinationVolume = new Guid(volumeGuid);
            }
            catch (Exception)
            {
            }
        }

        public string SourceRoot { get; private set; }
        public string DestinationRoot { get; private set; }
        public string SourcePath { get; set; }
        public string DestinationPath { get; set; }
        public Guid SourceVolume { get; set; }
        public Guid DestinationVolume { get; set; }

        public override bool Equals(object obj)
        {
            bool result = false;
            if (null != obj && GetType() == obj.GetType())
            {
                result = true;
                MigrationTask other = (MigrationTask)obj;
                if (SourceRoot != other.SourceRoot)
                {
                    result = false;
                }

                if (SourcePath != other.SourcePath)
                {
                    result = false;
                }

                if (DestinationRoot != other.DestinationRoot)
                {
                    result = false;
                }

                if (DestinationPath != other.DestinationPath)
                {
                    result = false;
                }
            }

            return result;
        }

        /// <summary>
        /// XORs the same fields that Equals compares, skipping null paths, so equal tasks hash
        /// alike. Because the service rewrites the paths for each entry, a task's hash changes as
        /// it is used.
        /// </summary>
        public override int GetHashCode()
        {
            int result = 0;
            result ^= SourceRoot.GetHashCode();
            result ^= DestinationRoot.GetHashCode();

            if (SourcePath != null)
            {
                result ^= SourcePath.GetHashCode();
            }

            if (DestinationPath != null)
            {
                result ^= DestinationPath.GetHashCode();
            }

            return result;
        }

    }
}
