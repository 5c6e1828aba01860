using Alphaleonis.Win32.Filesystem;
using NLog;
using System;
using System.IO;
using System.Security.AccessControl;
using System.Text.RegularExpressions;
using File = Alphaleonis.Win32.Filesystem.File;
using Directory = Alphaleonis.Win32.Filesystem.Directory;
using FileInfo = Alphaleonis.Win32.Filesystem.FileInfo;
using DirectoryInfo = Alphaleonis.Win32.Filesystem.DirectoryInfo;

namespace SystemMigrator.Migration
{
    /// <summary>
    /// Copies single source entries to the destination tree, carrying over the security descriptor,
    /// attributes and compression state. Each method handles one MigrationTask, and filesystem
    /// errors propagate unless noted.
    /// </summary>
    static class MigrationUtils
    {
        private static Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Recreates one directory. Encrypted directories go through a raw export and import via
        /// "&lt;destination&gt;.tmp". FileMode.CreateNew makes this throw if that file already
        /// exists, and DeleteOnClose removes it when the stream is disposed.
        /// </summary>
        public static void CreateFolder(MigrationTask task)
        {
            logger.Trace("Create directory from {0} to {1}", task.SourcePath, task.DestinationPath);

            DirectoryInfo sourceInfo = new DirectoryInfo(task.SourcePath);
            DirectoryInfo destInfo = null;

            // DirectorySecurity is derived from NativeObjectSecurity as SACL is required
            DirectorySecurity sourceSecurity = sourceInfo.GetAccessControl(AccessControlSections.All);

            // New object must be used to enforce correct SID mapping
            DirectorySecurity destSecurity = new DirectorySecurity();
            // The descriptor is moved in binary form, so owner, group, DACL and SACL are copied
            // byte for byte into a fresh object.
            destSecurity.SetSecurityDescriptorBinaryForm(sourceSecurity.GetSecurityDescriptorBinaryForm());

            if(!sourceInfo.EntryInfo.IsEncrypted)
            {
                // Directory can be simply created
                Directory.CreateDirectory(task.DestinationPath, destSecurity);
                destInfo = new DirectoryInfo(task.DestinationPath);

                if(destInfo.EntryInfo.IsEncrypted)
                {
                    // Decrypt when required
                    Directory.Decrypt(task.DestinationPath);
                }
            }
            else
            {
                // Use temporary file with access for import and export
                using(FileStream fs = new FileStream(
                    task.DestinationPath + ".tmp",
                    FileMode.CreateNew,
                    FileAccess.ReadWrite,
                    FileShare.ReadWrite,
                    4096,
                    FileOptions.DeleteOnClose))
                {
                    Directory.ExportEncryptedDirectoryRaw(task.SourcePath, fs);

                    // Export leaves the position at the end. Without rewinding, the import would
                    // start at end of stream and read nothing.
                    fs.Seek(0, SeekOrigin.Begin);
                    Directory.ImportEncryptedDirectoryRaw(fs, task.DestinationPath);
                }
                destInfo = new DirectoryInfo(task.DestinationPath);
                // The imported directory gets the source's descriptor, as a created one does.
                destInfo.SetAccessControl(destSecurity);
            }

            // Copy attributes, encryption & compression are applied
            destInfo.Attributes = sourceInfo.Attributes;

            // Synchornize compression with source
            if(sourceInfo.EntryInfo.IsCompressed)
            {
                // Compression is reconciled last, after the attributes are set, so the destination
                // ends with the source's compression state whichever way it started.
                Directory.Compress(task.DestinationPath);
            }
            else
            {
                if(destInfo.EntryInfo.IsCompressed)
                    Directory.Decompress(task.DestinationPath);
            }
        }

        /// <summary>
        /// Recreates a directory symlink or junction that points to the same place on the
        /// destination volume. A caller may pass sourceLinkPath to skip reading the link target.
        /// Throws ArgumentException when the source is not a reparse point.
        /// </summary>
        public static void CreateFolderReparsePoint(MigrationTask task, string sourceLinkPath = null)
        {
            logger.Trace("Copy reparse point folder from {0} to {1}", task.SourcePath, task.DestinationPath);

            DirectoryInfo sourceInfo = new DirectoryInfo(task.SourcePath);

            if (!sourceInfo.EntryInfo.IsReparsePoint)
            {
                logger.Error("Source folder is not a reparse point: {0}", task.SourcePath);
                throw new ArgumentException("Source folder is not a known reparse point");
            }

            // Get link target
            if (sourceLinkPath == null)
            {
                sourceLinkPath = Directory.GetLinkTargetInfo(task.SourcePath).SubstituteName;
            }

            // A relative target (no prefix, drive or leading backslash) stays relative to the link.
            bool isRelativeTarget = !Regex.IsMatch(sourceLinkPath, @"^(\\|[a-zA-Z]:|Volume\{)");

            // Strip standard prefix
            if (sourceLinkPath.StartsWith(@"\??\"))
            {
                // Example: "\??\C:\Users\Public" becomes "C:\Users\Public" here, and
                // "Users\Public" after the drive strip below.
                sourceLinkPath = sourceLinkPath.Remove(0, @"\??\".Length);
            }

            // Strip volume root or drive specifier
            if (sourceLinkPath.StartsWith("Volume"))
            {
                string volumePath = $@"Volume{{{task.SourceVolume}}}\";

                // A volume path naming a volume other than SourceVolume is left unchanged.
                if (sourceLinkPath.StartsWith(volumePath))
                {
                    sourceLinkPath = sourceLinkPath.Remove(0, volumePath.Length);
                }
            }
            else
            {
                Regex driveStrip = new Regex(@"^[a-zA-Z]:\\");
                sourceLinkPath = driveStrip.Replace(sourceLinkPath, string.Empty);

                // Order matters here. The drive letter is removed first, and then any leading
                // backslash left on a rootless path, so "\Users" becomes "Users".
                if (sourceLinkPath.StartsWith(@"\"))
                {
                    sourceLinkPath = sourceLinkPath.Remove(0, 1);
                }
            }


            // Re-create same EntryInfo type - Important when using Symlink to .\
            if (sourceInfo.EntryInfo.IsSymbolicLink)
            {
                // For an absolute target, the leading backslash makes it relative to the root
                // directory rather than tied to a drive letter, e.g. "\Users\Public".
                string symbolicPath = isRelativeTarget ? sourceLinkPath : $@"\{sourceLinkPath}";
                Directory.CreateSymbolicLink(task.DestinationPath, symbolicPath, PathFormat.FullPath);
            }
            else
            { 
                // Junction targets are absolute, so the target is rebuilt on DestinationVolume,
                // e.g. "\??\Volume{<destination GUID>}\Users\Public".
                string junctionTarget = $@"\??\Volume{{{task.DestinationVolume.ToString()}}}\{sourceLinkPath}";
                Directory.CreateJunction(task.DestinationPath, junctionTarget, PathFormat.LongFullPath);
            }

            // Set DACL and SACL

            // DirectorySecurity is derived from NativeObjectSecurity as SACL is required
            DirectorySecurity sourceSecurity = sourceInfo.GetAccessControl(AccessControlSections.All);

            // New object must be used to enforce correct SID mapping
            DirectorySecurity destSecurity = new DirectorySecurity();
            // Security is copied only after the link exists, because it is set on the link object
            // itself.
            destSecurity.SetSecurityDescriptorBinaryForm(sourceSecurity.GetSecurityDescriptorBinaryForm());

            DirectoryInfo destInfo = new DirectoryInfo(task.DestinationPath);
            destInfo.SetAccessControl(destSecurity);

            // As Hardlink are not implemented yet, complete reparse implementation requires to set 
            // FILE_ATTRIBUTE_REPARSE_POINT
            destInfo.Attributes = sourceInfo.Attributes;
        }

        /// <summary>
        /// Copies one file's data, attributes, DACL and SACL. Encrypted files use the same
        /// "&lt;destination&gt;.tmp" raw export and import as CreateFolder, and throw if that file
        /// already exists.
        /// </summary>
        public static void CopyFile(MigrationTask task)
        {
            logger.Trace("Copy file from {0} to {1}", task.SourcePath, task.DestinationPath);

            FileInfo sourceInfo = new FileInfo(task.SourcePath);
            FileInfo destInfo = null;

            // Copy or recreate encrypted file
            if (!sourceInfo.EntryInfo.IsEncrypted)
            {
                // Copy file from source to destination
                File.Copy(task.SourcePath, task.DestinationPath);

                destInfo = new FileInfo(task.DestinationPath);
                if (destInfo.EntryInfo.IsEncrypted)  // Possible with certain NTFS setting
                {
                    // Decrypt when required
                    File.Decrypt(task.DestinationPath);
                }
            }
            else
            {
                // Use temporary file with access for import and export
                using (FileStream fs = new FileStream(
                    task.DestinationPath + ".tmp",
                    FileMode.CreateNew,
                    FileAccess.ReadWrite,
                    FileShare.ReadWrite,
                    4096,
                    FileOptions.DeleteOnClose))
                {
                    // Export and import RAW
                    File.ExportEncryptedFileRaw(task.SourcePath, fs);

                    // Rewind so the import reads the whole exported stream.
                    fs.Seek(0, SeekOrigin.Begin);
                    File.ImportEncryptedFileRaw(fs, task.DestinationPath);
                }
                destInfo = new FileInfo(task.DestinationPath);
            }

            // Copy attributes, encryption or compression are applied
            destInfo.Attributes = sourceInfo.Attributes;

            // Copy DACL and SACL
            FileSecurity destSecurity = sourceInfo.GetAccessControl(AccessControlSections.All);

            // Enforce inherited rights are preserved (destination file has different parent)
            destSecurity.SetAccessRuleProtection(true, true);

            // Set ACLs
            destInfo.SetAccessControl(destSecurity);

            // Synchornize compression with source
            if (sourceInfo.EntryInfo.IsCompressed)
            {
                // Compression is reconciled after the attributes and the ACL have been applied, so
                // it ends matching the source.
                File.Compress(task.DestinationPath);
            }
            else
            {
                if (destInfo.EntryInfo.IsCompressed)
                    File.Decompress(task.DestinationPath);
            }
        }

        /// <summary>
        /// Copies file data through backup-semantics handles in 4096-byte chunks. FileMode.Create
        /// overwrites an existing destination. Errors while copying data or ACLs propagate, but
        /// attribute errors are only logged.
        /// </summary>
        public static void CopyFileWithBackupSemantics(MigrationTask task)
        {
            logger.Trace("Copy file from {0} to {1} [BACKUP]", task.SourcePath, task.DestinationPath);

            // Buffer for copy
            byte[] buffer = new byte[4096];

            // Note: Encrypted files we use backup semantics. Use FileStream approach for better control.
            using (FileStream sourceStream = File.Open(
                task.SourcePath, FileMode.Open,
                FileSystemRights.Read, FileShare.ReadWrite,
                4096, ExtendedFileAttributes.BackupSemantics | ExtendedFileAttributes.SequentialScan))
            {
                using (FileStream destStream = File.Open(
                    task.DestinationPath, FileMode.Create,
                    FileSystemRights.FullControl, FileShare.ReadWrite,
                    4096, ExtendedFileAttributes.BackupSemantics | ExtendedFileAttributes.SequentialScan))
                {
                    // Copy data
                    int read = 0;
                    // Read returns 0 only at end of file. Each chunk writes exactly `read` bytes,
                    // so a short final chunk is not padded.
                    while ((read = sourceStream.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        destStream.Write(buffer, 0, read);
                    }

                    // Copy DACL and SACL
                    FileSecurity destSecurity = sourceStream.GetAccessControl();

                    // Enforce inherited rights are preserved (destination file has different parent)
                    destSecurity.SetAccessRuleProtection(true, true);

                    // The ACL is set through the still-open destination handle, before either
                    // stream is closed.
                    destStream.SetAccessControl(destSecurity);
                }
            }

            // Copy attributes, encryption & compression are removed on stream close
            try
            {
                System.IO.FileAttributes sourceAttributes = File.GetAttributes(task.SourcePath);

                File.SetAttributes(task.DestinationPath, sourceAttributes);

                // The Compressed flag is taken from the source. The else branch re-reads the
                // destination after SetAttributes to decide whether to decompress.
                if((sourceAttributes & System.IO.FileAttributes.Compressed) == System.IO.FileAttributes.Compressed)
                {
                    File.Compress(task.DestinationPath);
                }
                else if((File.GetAttributes(task.DestinationPath) & System.IO.FileAttributes.Compressed) == System.IO.FileAttributes.Compressed)
                {
                    File.Decompress(task.DestinationPath);
                }
            }
            catch (Exception e)
            {
               // The exception is not rethrown, so the method returns normally with the data
               // already copied.
               logger.Error(e, "Unable to modify file attributes: {0}", task.DestinationPath);
            }
        }
        /// <summary>
        /// Handles file symlinks and hard links. Any source that is not a symlink is treated as a
        /// hard link.
        /// </summary>
        public static void CopyFileReparsePoint(MigrationTask task, string sourceLinkPath = null)
        {
            // Symbolic Link -> Resolve URI and Create
            // Junction      -> ? (Not possible on files)
            // Hardlink      -> Discover others and create

            logger.Trace( "Copy reparse point file from {0} to {1}", task.SourcePath, task.DestinationPath);

            FileInfo sourceInfo = new FileInfo(task.SourcePath);

            // Symbolic link to a file
            if (sourceInfo.EntryInfo.IsSymbolicLink)
            {
                logger.Trace("Reparse file is symbolic link");

                // Get link target
                if(sourceLinkPath == null)
                {
                    // Same target normalisation as CreateFolderReparsePoint: "\??\C:\Data\a.txt"
                    // ends as "Data\a.txt", and the link is created as "\Data\a.txt".
                    sourceLinkPath = File.GetLinkTargetInfo(task.SourcePath).SubstituteName;
                }

                // A relative target stays relative to the link, as for folder links.
                bool isRelativeTarget = !Regex.IsMatch(sourceLinkPath, @"^(\\|[a-zA-Z]:|Volume\{)");

                // Strip standard prefix
                if (sourceLinkPath.StartsWith(@"\??\"))
                {
                    sourceLinkPath = sourceLinkPath.Remove(0, @"\??\".Length);
                }

                // Strip volume root or drive specifier
                if (sourceLinkPath.StartsWith("Volume"))
                {
                    string volumePath = $@"Volume{{{task.SourceVolume}}}\";

                    if (sourceLinkPath.StartsWith(volumePath))
                    {
                        sourceLinkPath = sourceLinkPath.Remove(0, volumePath.Length);
                    }
                }
                else
                {
                    Regex driveStrip = new Regex(@"^[a-zA-Z]:\\");
                    sourceLinkPath = driveStrip.Replace(sourceLinkPath, string.Empty);

                    if(sourceLinkPath.StartsWith(@"\"))
                    {
                        sourceLinkPath = sourceLinkPath.Remove(0, 1);
                    }
                }

                // Define relative to root directory, unless the target was relative
                string symbolicPath = isRelativeTarget ? sourceLinkPath : $@"\{sourceLinkPath}";
                File.CreateSymbolicLink(task.DestinationPath, symbolicPath, PathFormat.FullPath);

                // Set DACL and SACL
                FileInfo destInfo = new FileInfo(task.DestinationPath);
                // AccessControlSections.All covers owner, group, DACL and SACL.
                FileSecurity destSecurity = sourceInfo.GetAccessControl(AccessControlSections.All);

                // Enforce inherited rights are preserved (destination file has different parent)
                destSecurity.SetAccessRuleProtection(true, true);
                destInfo.SetAccessControl(destSecurity);

                // Attributes are set last, after the link and its ACL exist.
                File.SetAttributes(task.DestinationPath, sourceInfo.Attributes);
            }
            else // Must be Hardlink
            {
                // Hardlink is extended alias of file, reparse tag not required

                logger.Trace("Reparse file is hard link");

                string relativeTargetPath;
                // For hard links, sourceLinkPath is the full source path of another link to the
                // same file. SourceRoot in it is swapped for DestinationRoot to find the
                // already-migrated file to link to.
                if (sourceLinkPath == null)
                {
                    // Get hardlinks to file
                    foreach(string link in File.EnumerateHardlinks(task.SourcePath))
                    {
                        // Link path will already be relative to volume, use source root
                        string extendedFullPath = task.SourceRoot + link.Substring(1);

                        // Found another path of source file
                        if (extendedFullPath != task.SourcePath)
                        {
                            // Only use path if already migrated
                            if (File.Exists(extendedFullPath.Replace(task.SourceRoot, task.DestinationRoot)))
                            {
                                // Only a sibling whose destination copy already exists is taken.
                                // For example, with SourceRoot "X:\" and link "\Data\a.txt", the
                                // candidate is "X:\Data\a.txt".
                                sourceLinkPath = extendedFullPath;
                                break;
                            }
                        }
                    }

                    // When no other link of the file has been migrated yet, this throws, so the
                    // first path of a hard-link set cannot be created by this branch.
                    if( sourceLinkPath == null)
                    {
                        logger.Error("Source file is not a reparse point: {0}", task.SourcePath);
                        throw new ArgumentException("Source file is not a reparse point");
                    }
                }

                // Relative volume path of target (validated above to exist)
                relativeTargetPath = sourceLinkPath.Replace(task.SourceRoot, task.DestinationRoot);
                                
                // Create link
                File.CreateHardlink(task.DestinationPath, relativeTargetPath, PathFormat.FullPath);
            }   
        }
    }
}
