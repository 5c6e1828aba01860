/*
 * Copies a directory tree from a source root to a destination root and keeps a progress report
 * that callers read as a snapshot. MigratePartition enables backup, restore, security and
 * symbolic-link privileges and loads the filter lists into case-insensitive sets. It then walks
 * the source depth-first, creating each directory's subfolders at the destination before copying
 * that directory's files. A file with several hard-link names is copied once and its other names
 * are recreated as links to that copy; directory reparse points are collected and recreated only
 * after the walk. A single MigrationTask serves as a cursor: its SourcePath and DestinationPath
 * are rewritten for each entry before each MigrationUtils call.
 */
using System;
using System.Collections.Generic;
using NLog;
using System.Threading;
using Alphaleonis.Win32.Filesystem;
using Alphaleonis.Win32.Security;
using System.Linq;
using System.Text.RegularExpressions;

namespace SystemMigrator.Migration
{
    public class MigrationService : IMigrationService
    {
        private static Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Length of the current SourceRoot, including its trailing separator. It is set at the
        /// start of MigratePartition and read by IsDirectoryInSystemPath. Because it is static, it
        /// holds the value from the latest run on any instance.
        /// </summary>
        private static int m_sourceRootLength;

        /// <summary>
        /// LoadFilters rebuilds these three sets on every run, and all of them compare ignoring
        /// case. m_filteredPaths holds full paths that exclude a directory subtree or a single
        /// file. m_systemPaths holds directories whose files bypass the extension and path filters.
        /// </summary>
        private HashSet<string> m_filteredExtensions;
        private HashSet<string> m_filteredPaths;
        private HashSet<string> m_systemPaths;
        /// <summary>
        /// Replaced by a fresh report at each run and by ClearReport. Report hands out copies, so
        /// readers get a snapshot rather than the live lists.
        /// </summary>
        private MigrationServiceReport m_report;

        public MigrationService()
        {
            m_report = new MigrationServiceReport();
        }

        public void MigratePartition(MigrationTask task, MigrationFilters filters, CancellationToken token)
        {
            // Set before any path work, because IsDirectoryInSystemPath starts its prefix scan
            // from this length.
            m_sourceRootLength = task.SourceRoot.Length;

            // A new report per run, so counters and faulted lists from an earlier call do not
            // carry over.
            m_report = new MigrationServiceReport();

            logger.Info("Migration environment:");
            logger.Info("\t Source root: {0}", task.SourceRoot);
            logger.Info("\t Destination root: {0}", task.DestinationRoot);

            // Granting privileges
            logger.Debug("Raising priviliges");
            m_report.Phase = MigrationServiceReport.MigrationPhase.RaisingPrivileges;
            // Enables the four privileges for the whole copy; they stay active until Dispose is
            // called below.
            var privilegeEnabler = new PrivilegeEnabler(Privilege.Backup, new[] { Privilege.Security, Privilege.CreateSymbolicLink, Privilege.Restore });

            // Filters
            logger.Debug("Loading migration filters");
            m_report.Phase = MigrationServiceReport.MigrationPhase.LoadingMigrationFilters;
            // Must run before the copy, because the walk reads all three filter sets.
            LoadFilters(filters, task.SourceRoot);   

            // Migrate
            logger.Debug("Starting file copy");
            m_report.Phase = MigrationServiceReport.MigrationPhase.CopyingFiles;
            // Blocks until the walk ends or the token is cancelled. A cancelled run still goes on
            // through the revoking and finished phases below.
            FileCopyProcess(task, token);

            // Revoking privileges
            logger.Debug("Revoking priviliges");
            m_report.Phase = MigrationServiceReport.MigrationPhase.RevokingPrivileges;
            privilegeEnabler.Dispose();

            logger.Info("Migration finished");
            m_report.Phase = MigrationServiceReport.MigrationPhase.Finished;
            logger.Info(m_report.ToString());

        }

        public void ClearReport()
        {
            m_report = new MigrationServiceReport();
        }

        public MigrationServiceReport Report()
        {
            // Returns a copy, so a caller on another thread can read counters and faulted lists
            // while the walk keeps updating m_report.
            return new MigrationServiceReport(m_report);
        }

        private void FileCopyProcess(MigrationTask task, CancellationToken token)
        {
            // Maps each not-yet-reached name of a multiply linked file to the path already copied;
            // an entry is removed when its name is reached.
            Dictionary<string, string> hardlinks = new Dictionary<string, string>();
            // Directory reparse points are not descended into; they are gathered here and
            // recreated after the walk.
            List<string> directoryReparsePoints = new List<string>();
            Stack<string> stack = new Stack<string>(20);

            // Start copy from source path root
            stack.Push(task.SourceRoot);

            // Depth-first walk. Cancellation is checked once per popped directory, so the current
            // directory's files finish copying before the loop stops.
            while (stack.Count > 0 && !token.IsCancellationRequested)
            {
                string directory = stack.Pop();

                // If current source is a reparse point, don't process it
                bool isReparsePoint = false;
                var directoryInfo = new DirectoryInfo(directory);
                var directoryEntryInfo = directoryInfo.EntryInfo;
                // When EntryInfo is null the directory is treated as ordinary, and any read
                // failure surfaces in the listing below.
                if (directoryEntryInfo != null)
                {
                    isReparsePoint = directoryEntryInfo.IsReparsePoint;

                    // Root should never be a reparse point
                    if (isReparsePoint && directory == task.SourceRoot)
                    {
                        // Without this override, a root that is itself a reparse point would be
                        // skipped and nothing would be copied.
                        isReparsePoint = false;
                    }
                }

                if (!isReparsePoint)
                {
                    IEnumerable<string> subEntries;
                    try
                    {
                        // Listed here in full, so a directory that cannot be read fails inside this try.
                        subEntries = Directory.EnumerateFileSystemEntryInfos<string>(directory, "*", DirectoryEnumerationOptions.Folders).ToList();
                    }

                    catch (UnauthorizedAccessException e)
                    {
                        // Each of these failures records the directory as faulted and skips it, so
                        // neither its subfolders nor its files are copied.
                        logger.Error(e, "Unauthorized access exception during directory enumeration");
                        task.SourcePath = directory;
                        SaveFaultedDirectory(task);
                        continue;
                    }

                    catch (System.IO.DirectoryNotFoundException e)
                    {
                        logger.Error(e, "Directory not found");
                        task.SourcePath = directory;
                        SaveFaultedDirectory(task);
                        continue;
                    }

                    catch (Exception e)
                    {
                        logger.Error(e, "Unexpected exception during directory enumeration");
                        task.SourcePath = directory;
                        SaveFaultedDirectory(task);
                        continue;
                    }

                    // Stack subdirectories for further processing
                    foreach (var subEntry in subEntries)
                    {
                        // An exact, case-insensitive match on the full path skips the directory
                        // and, because it is never pushed, its whole subtree. System paths do not
                        // exempt directories from this filter.
                        if (IsDirectoryIgnoredWithFilters(subEntry))
                        {
                            continue;
                        }

                        DirectoryInfo subDirInfo = new DirectoryInfo(subEntry);
                        // A linked subdirectory is neither created nor walked now, so the walk
                        // does not follow a link into another tree.
                        if (subDirInfo.EntryInfo.IsReparsePoint)
                        {
                            logger.Info("Path is a reparse point: {0}", subEntry);
                            directoryReparsePoints.Add(subEntry);
                            continue;
                        }

                        // Enqueue direcory for further processing
                        stack.Push(subEntry);

                        // Get paths
                        task.SourcePath = subEntry;
                        // Replace swaps every occurrence of the root text. For example, with roots
                        // C:\ and E:\, C:\Data\Logs becomes E:\Data\Logs.
                        task.DestinationPath = subEntry.Replace(task.SourceRoot, task.DestinationRoot);

                        // Create folder
                        try
                        {
                            // The folder is created before the child is popped, so it exists by
                            // the time the child's files are copied. If creation fails, the
                            // failure is recorded but the child stays on the stack, so its
                            // contents are still attempted.
                            MigrationUtils.CreateFolder(task);
                            m_report.DirectoriesProcessed++;
                        }
                        catch (Exception e)
                        {
                            logger.Error(e, "Unable to create folder {0}", task.SourcePath);
                            SaveFaultedDirectory(task);
                        }
                    }

                    // Copy files for each directory
                    CopyFilesFromDirectory(directory, task, hardlinks);
                }
            }

            // Names still in the map were linked to a copied file but never reached by the walk,
            // for instance because they lie under a skipped directory.
            logger.Debug("Remaining hardlinks: {0}", hardlinks.Count);

            //
            // Process Directory Reparse Point
            //
            foreach (var reparsePointDir in directoryReparsePoints)
            {
                task.SourcePath = reparsePointDir;
                task.DestinationPath = reparsePointDir.Replace(task.SourceRoot, task.DestinationRoot);

                try
                {
                    // Failures here are only logged; they are not added to FaultedDirectories.
                    MigrationUtils.CreateFolderReparsePoint(task, null);
                    m_report.DirectoriesProcessed++;
                }
                catch (Exception e)
                {
                    logger.Error("Unable to create directory reparse point: {0} [{1}]", task.SourcePath, e.Message);
                }
            }
        }

        /// <summary>
        /// Copies the files of one directory, choosing for each file among recreating a symbolic
        /// link, recreating a hard link to an earlier copy, a plain copy, or a copy with backup
        /// semantics when plain access is denied.
        /// </summary>
        private void CopyFilesFromDirectory(string currentDir, MigrationTask task, Dictionary<string, string> hardlinks)
        {
            // Computed once per directory; when true, the extension and path filters are skipped
            // for every file here.
            bool isInSystemPath = IsDirectoryInSystemPath(currentDir);

            // Copy files for each directory
            var subFiles = Directory.EnumerateFileSystemEntryInfos<FileSystemEntryInfo>(currentDir, "*", DirectoryEnumerationOptions.Files);

            foreach (var file in subFiles)
            {
                // Do not apply extension and path filters for directories present in system paths
                if (!isInSystemPath && IsFileIgnoredWithFilters(file))
                {
                    continue;
                }

                task.SourcePath = file.FullPath;
                task.DestinationPath = file.FullPath.Replace(task.SourceRoot, task.DestinationRoot);

                // Symbolic links are recreated rather than followed. Their reported size counts
                // toward bytes processed; a link that cannot be recreated is a faulted file.
                if (file.IsSymbolicLink)
                {
                    logger.Info("File is a symbolic link: {0}", file.FullPath);
                    try
                    {
                        MigrationUtils.CopyFileReparsePoint(task, null);
                        m_report.BytesProcessed += (ulong)file.FileSize;
                        m_report.FilesProcessed++;
                    }
                    catch (Exception e)
                    {
                        logger.Error(e, "Unable to create file symbolic link: {0}", task.SourcePath);
                        SaveFaultedFile(task);
                    }
                }
                else
                {
                    bool enumerateHardlinks = false;

                    try
                    {
                        // First, try copying file directly
                        if (hardlinks.ContainsKey(file.FullPath))
                        {
                            enumerateHardlinks = false;
                            MigrationUtils.CopyFileReparsePoint(task, hardlinks[file.FullPath]);
                            hardlinks.Remove(file.FullPath);
                        }
                        else
                        {
                            // Set before CopyFile, so that a file copied through the backup
                            // fallback still has its other names enumerated.
                            enumerateHardlinks = true;
                            MigrationUtils.CopyFile(task);
                            m_report.BytesProcessed += (ulong)file.FileSize;
                        }
                        m_report.FilesProcessed++;
                    }
                    catch (UnauthorizedAccessException)
                    {
                        // Fallback to copy with backup semantics
                        logger.Debug("File will be copied with explicit backup privilige: {0}", task.SourcePath);

                        try
                        {
                            // Relies on the Backup privilege raised in MigratePartition to read
                            // files whose security blocks normal access.
                            MigrationUtils.CopyFileWithBackupSemantics(task);
                            m_report.BytesProcessed += (ulong)file.FileSize;
                            m_report.FilesProcessed++;
                        }
                        catch (Exception e)
                        {
                            logger.Error(e, "File could not be copied: {0}", task.SourcePath);
                            SaveFaultedFile(task);
                            enumerateHardlinks = false;
                        }
                    }
                    catch (System.IO.FileNotFoundException e)
                    {
                        logger.Warn(e, "File not found: {0}", task.SourcePath);
                        SaveFaultedFile(task);
                        enumerateHardlinks = false;
                    }
                    catch (Exception e)
                    {
                        logger.Error(e, "Unexpected error during file copy {0}", task.SourcePath);
                        SaveFaultedFile(task);
                        enumerateHardlinks = false;
                    }
                    // Find hardlinks
                    finally
                    {
                        // Runs after any catch. The flag is true only when the file was copied in
                        // full, either directly or through the fallback.
                        if (enumerateHardlinks)
                        {
                            // Add other hardlinks to dictionary for future processing
                            try
                            {
                                var fsLinks = Alphaleonis.Win32.Filesystem.File.EnumerateHardlinks(file.FullPath);
                                foreach (var link in fsLinks)
                                {
                                    // Each other name is stored against this file's path, so
                                    // reaching that name later creates a link instead of a second
                                    // copy. The file's own name is left out.
                                    string fullLink = GetFullHardlinkPath(task.SourceRoot, link);
                                    if (fullLink != file.FullPath)
                                    {
                                        // Dictionary.Add throws on a name that is already present.
                                        // The catch below turns that into a warning, and no
                                        // further names of this file are recorded.
                                        hardlinks.Add(fullLink, file.FullPath);
                                    }
                                }
                            }
                            catch (Exception e)
                            {
                                logger.Warn(e, "Unable to enumerate hardlinks for file: {0}", task.SourcePath);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Drops the link's first character and prefixes the source root, whose trailing separator
        /// takes its place. For example, root D:\ and link \Users\a.txt give D:\Users\a.txt.
        /// </summary>
        private string GetFullHardlinkPath(string sourceRoot, string hardlink)
        {
            return sourceRoot + hardlink.Substring(1);
        }

        /// <summary>
        /// Rebuilds the three filter sets and rebases path and system entries onto sourceRoot. With
        /// RootPath C:\, entry C:\Windows\Temp and source root D:\, the first literal,
        /// case-sensitive match is replaced, giving D:\Windows\Temp; an entry that does not contain
        /// RootPath is kept unchanged. Without RootPath, the entry is appended to sourceRoot, so
        /// D:\ plus Windows\Temp gives D:\Windows\Temp.
        /// </summary>
        private void LoadFilters(MigrationFilters filters, string sourceRoot)
        {
            // Extensions filters
            logger.Debug("Extension filters:");
            // A null filter list leaves the matching set empty, so that list filters nothing.
            m_filteredExtensions = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            if (filters.ExtensionFilters != null)
            {
                foreach (var extension in filters.ExtensionFilters)
                {
                    m_filteredExtensions.Add(extension);
                    logger.Debug("\t {0}", extension);
                }
            }

            // Path filters
            logger.Debug("Path filters:");
            m_filteredPaths = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            if (filters.PathFilters != null)
            {
                foreach (var path in filters.PathFilters)
                {
                    // Replace first match with orginal source root, remove case sensitivity, escape special chars. 
                    string finalPath = null;
                    if (!string.IsNullOrEmpty(filters.RootPath))
                    {
                        Regex pattern = new Regex(Regex.Escape(filters.RootPath));
                        finalPath = pattern.Replace(path, sourceRoot, 1);
                    }
                    else
                    {
                        finalPath = sourceRoot + path;
                    }

                    m_filteredPaths.Add(finalPath);
                    logger.Debug("\t {0}", finalPath);
                }
            }

            // System paths
            logger.Debug("System filters:");
            // Entries must not end with a separator to match, because IsDirectoryInSystemPath
            // tests prefixes that stop just before a separator.
            m_systemPaths = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            if (filters.SystemPaths != null)
            {
                foreach (var path in filters.SystemPaths)
            	{
                    // Replace first match with orginal source root, remove case sensitivity, escape special chars. 
                    string finalPath = null;
                    if (!string.IsNullOrEmpty(filters.RootPath))
                    {
                        Regex pattern = new Regex(Regex.Escape(filters.RootPath));
                        finalPath = pattern.Replace(path, sourceRoot, 1);
                    }
                    else
                    {
                        finalPath = sourceRoot + path;
                    }

                    m_systemPaths.Add(finalPath);
                    logger.Debug("\t {0}", finalPath);
                }
            }
        }

        private bool IsDirectoryIgnoredWithFilters(string directory)
        {
            return m_filteredPaths.Contains(directory);
        }

        private bool IsFileIgnoredWithFilters(FileSystemEntryInfo file)
        {
            // Extension and full path are checked independently, and either match skips the file.
            return m_filteredExtensions.Contains(file.Extension) || m_filteredPaths.Contains(file.FullPath);
        }

        /// <summary>
        /// Tests the directory and each of its ancestors up to the source root against
        /// m_systemPaths. With source root D:\ (length 3) and directory D:\Windows\System32,
        /// offsets 2, 10 and 19 yield D:, D:\Windows and D:\Windows\System32; the next IndexOf
        /// returns -1 and ends the loop.
        /// </summary>
        private bool IsDirectoryInSystemPath(string directory)
        {
            bool isSystemPath = false;
            // The appended separator makes the last IndexOf land just after the directory's full
            // name, so the directory itself is also tested.
            string finalpath = directory + "\\";
            int strCmpOffset = m_sourceRootLength - 1;

            while (strCmpOffset != -1)
            {
                if (m_systemPaths.Contains(finalpath.Substring(0, strCmpOffset)))
                {
                    isSystemPath = true;
                    break;
                }

                strCmpOffset = finalpath.IndexOf("\\", strCmpOffset + 1);
            }
            return isSystemPath;
        }

        /// <summary>
        /// Stores the path relative to the source root; for example, C:\Data\a.txt under root C:\
        /// is recorded as Data\a.txt.
        /// </summary>
        private void SaveFaultedFile(MigrationTask task)
        {
            m_report.FaultedFiles.Add(task.SourcePath.Substring(task.SourceRoot.Length));
        }

        /// <summary>
        /// Uses the task's current SourcePath, so callers must set SourcePath to the failed
        /// directory first.
        /// </summary>
        private void SaveFaultedDirectory(MigrationTask task)
        {
            m_report.FaultedDirectories.Add(task.SourcePath.Substring(task.SourceRoot.Length));
        }

    }
}
