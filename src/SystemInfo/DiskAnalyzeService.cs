/*
 * Totals the bytes of files on a disk or partition by registered file types, in the background.
 * Callers register integer type ids with either extension filters or path filters, then start an
 * analysis. A pool task walks each lettered partition, adds each file's size to the slot of its
 * type or to an unclassified total, and counts the used space of other non-container partitions as
 * unclassified. When the walk ends, DiskAnalyzeFinished is raised with the totals. The
 * registrations and the result array are shared with that worker, so ClearFileTypes refuses to run
 * while it is active, and StopAnalyze cancels the worker and waits for it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using NLog;
using Alphaleonis.Win32.Filesystem;
using Alphaleonis.Win32.Security;

namespace SystemMigrator.SystemInfo
{
    public class DiskAnalyzeService : IDiskAnalyzeService
    {
        private static Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Maps each extension to the type id that owns it, compared ignoring case; an extension
        /// belongs to at most one type.
        /// </summary>
        private Dictionary<string, int> m_extensionLookup;
        /// <summary>
        /// Type id to the paths registered for it; a path is either relative to the drive root or
        /// already starts with the drive string, and AnalyzeDriveFilesExtended turns both into full
        /// paths.
        /// </summary>
        private Dictionary<int, List<string>> m_fileTypePaths;
        /// <summary>
        /// Every registered id of either kind, in registration order; it fixes the keys and order
        /// of DiskAnalyzeResults.
        /// </summary>
        private List<int> m_fileTypeIds;

        /// <summary>
        /// Indexed by the type id itself and sized to the largest id plus one, so ids must be
        /// non-negative; with ids 2 and 5 the array has six slots and slots 0, 1, 3 and 4 stay
        /// zero. Null until an analysis starts and again after ClearFileTypes.
        /// </summary>
        private long[] m_fileTypeSizeResult;
        /// <summary>
        /// Bytes that matched no type, plus the used space of partitions that have no letter and
        /// are not MBR extended containers.
        /// </summary>
        private long m_unclassifiedSize;

        /// <summary>
        /// A new source is made for each start; the worker polls it between directories and between
        /// files.
        /// </summary>
        private CancellationTokenSource m_analyzeTaskToken;
        private Task m_analyzeTask;
        /// <summary>
        /// Read from caller threads and written by the worker and its continuation; volatile makes
        /// each write visible to the other threads without a lock.
        /// </summary>
        private volatile bool m_isTaskRunning;
        /// <summary>
        /// True only after a walk ended without cancellation or exception; reset when a new
        /// analysis starts and when StopAnalyze runs.
        /// </summary>
        private volatile bool m_isTaskCompleted;

        public event DiskAnalyzeEventHandler DiskAnalyzeFinished;

        public DiskAnalyzeService()
        {
            m_fileTypeIds = new List<int>();
            m_extensionLookup = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
            m_fileTypePaths = new Dictionary<int, List<string>>();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Registers a type matched by file extension. A repeated id is refused and changes
        /// nothing. An extension already owned by another type stays with that type, is logged and
        /// makes the result false, while the remaining extensions and the id itself are still
        /// registered: type 3 given two extensions, one owned by type 1, gets the id and the other
        /// extension and returns false.
        /// </summary>
        public bool AddFileTypeWithExtensionFilter(int fileTypeId, string[] extensions)
        {
            bool bRet = true;
            if (m_fileTypeIds.Contains(fileTypeId) == false)
            {
                logger.Info("Adding new file type {0} represented by extensions filters", fileTypeId);
                m_fileTypeIds.Add(fileTypeId);
                foreach (var ext in extensions)
                {
                    try
                    {
                        // Dictionary.Add throws ArgumentException on a key that is already
                        // present, in any case, which is how an extension taken by another type is
                        // detected here.
                        m_extensionLookup.Add(ext, fileTypeId);
                    }
                    catch (System.ArgumentException)
                    {
                        logger.Warn("Extension {0} already registered for type {1}",
                            ext, m_extensionLookup[ext]
                        );
                        bRet = false;
                    }
                }
            }
            else
            {
                logger.Error("File type {0} is already registered", fileTypeId);
                bRet = false;
            }
            return bRet;
        }

        /// <summary>
        /// Registers a type matched by location: files under a listed directory, or a listed file
        /// itself, count toward this type regardless of extension. A repeated id is refused; a path
        /// already listed for an earlier type is skipped and makes the result false, while the
        /// other paths are kept.
        /// </summary>
        public bool AddFileTypeWithPathFilter(int fileTypeId, string[] entries)
        {
            bool bRet = true;
            if (m_fileTypeIds.Contains(fileTypeId) == false)
            {
                logger.Info("Adding new file type {0} represented by Path filters", fileTypeId);
                m_fileTypeIds.Add(fileTypeId);
                m_fileTypePaths.Add(fileTypeId, new List<string>());
                // The snapshot is taken before any path of this call is added, so it holds only
                // paths of other types; its Contains is ordinal and case-sensitive, unlike the
                // case-insensitive lookup used during the walk.
                List<string> registeredPaths = m_fileTypePaths.Values.SelectMany(x => x).ToList();
                foreach (var path in entries)
                {
                    if (registeredPaths.Contains(path) == false)
                    {
                        m_fileTypePaths[fileTypeId].Add(path);
                    }
                    else
                    {
                        logger.Warn("File {0} already registered for another type", path);
                        bRet = false;
                    }
                }
            }
            else
            {
                logger.Error("File type {0} is already registered", fileTypeId);
                bRet = false;
            }
            return bRet;
        }

        /// <summary>
        /// Also drops the last results, which belong to the cleared types.
        /// </summary>
        public bool ClearFileTypes()
        {
            bool bRet = true;
            // The worker reads these collections and the result array, so they stay unchanged
            // while it runs.
            if (m_isTaskRunning == false)
            {
                logger.Info("Clearing all registered file types");
                m_fileTypeIds.Clear();
                m_extensionLookup.Clear();
                m_fileTypePaths.Clear();
                m_fileTypeSizeResult = null;
            }
            else
            {
                logger.Error("Cannot clear file types as analyze is in progress");
                bRet = false;
            }
            return bRet;
        }

        public bool IsDiskAnalyzeInProgress()
        {
            return m_isTaskRunning;
        }

        public bool HasDiskAnalyzeCompleted()
        {
            return m_isTaskCompleted;
        }

        /// <summary>
        /// Builds a new dictionary with one entry per registered id plus the unclassified total
        /// under the key one above the largest id; with ids 2 and 5, unclassified appears under key
        /// 6. It stays empty while no result array exists.
        /// </summary>
        public Dictionary<int, long> DiskAnalyzeResults()
        {
            Dictionary<int, long> results = new Dictionary<int, long>();
            if (m_fileTypeSizeResult != null)
            {
                foreach (int fileTypeId in m_fileTypeIds)
                {
                    results.Add(fileTypeId, m_fileTypeSizeResult[fileTypeId]);
                }
                results.Add(m_fileTypeIds.Max() + 1, m_unclassifiedSize);
            }
            return results;
        }

        public bool StartDiskAnalyze(Disk diskToAnalyze)
        {
            return StartAnalyze(diskToAnalyze);
        }

        public bool StartDiskAnalyze(Partition partitionToAnalyze)
        {
            return StartAnalyze(partitionToAnalyze);
        }

        /// <summary>
        /// Returns false when nothing runs. m_analyzeTask is the continuation, so the wait lasts
        /// until the DiskAnalyzeFinished handlers have returned; the flags are then set so the
        /// partial totals are not reported as complete.
        /// </summary>
        public bool StopAnalyze()
        {
            bool bRet = true;
            if (m_isTaskRunning == true)
            {
                m_analyzeTaskToken.Cancel();
                if (m_analyzeTask.IsCompleted == false)
                {
                    m_analyzeTask.Wait();
                }
                m_isTaskRunning = false;
                m_isTaskCompleted = false;
                logger.Info("Disk analyze task was stopped");
            }
            else
            {
                logger.Info("Disk analyze task is already stopped");
                bRet = false;
            }
            return bRet;
        }

        /// <summary>
        /// Cancels and waits for a running analysis before disposing the token source, so the
        /// worker never polls a disposed source.
        /// </summary>
        protected void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (m_isTaskRunning)
                {
                    m_analyzeTaskToken.Cancel();
                    m_analyzeTask.Wait();
                }
                if (m_analyzeTaskToken != null)
                {
                    m_analyzeTaskToken.Dispose();
                }
            }
        }

        /// <summary>
        /// Shared by both StartDiskAnalyze overloads; sorting the object into a disk or a partition
        /// is left to DiskAnalyzeTask. A null object or a start while one runs is refused without
        /// changing any state.
        /// </summary>
        private bool StartAnalyze(Object storageToAnalyze)
        {
            bool bRet = true;
            if (m_isTaskRunning == false)
            {
                if (storageToAnalyze != null)
                {
                    m_analyzeTaskToken = new CancellationTokenSource();
                    // Set before the task starts, which may finish before Task.Run returns.
                    m_isTaskRunning = true;
                    m_isTaskCompleted = false;
                    // DiskAnalyzeTask runs synchronously inside the pool task and returns an
                    // already completed task, which Task.Run unwraps. The continuation runs
                    // whether the walk finished, was cancelled or threw; it clears the running
                    // flag and raises DiskAnalyzeFinished on a pool thread with the totals as they
                    // stand.
                    m_analyzeTask = Task.Run(() => DiskAnalyzeTask(storageToAnalyze))
                    .ContinueWith(delegate (Task task)
                    {
                        logger.Debug("Disk analyze finished, invoking notification");
                        m_isTaskRunning = false;
                        DiskAnalyzeFinished?.Invoke(this, DiskAnalyzeResults());
                    });

                    logger.Info("Disk analyze task is running");
                }
                else
                {
                    logger.Error("Storage object is null");
                    bRet = false;
                }
            }
            else
            {
                logger.Error("Disk analyze task is already running");
                bRet = false;
            }
            return bRet;
        }

        /// <summary>
        /// Resets the totals, picks the partitions of the target and walks them under raised
        /// privileges, then logs the totals. Every failure is caught here, so the continuation
        /// always runs with m_isTaskCompleted telling whether the run finished.
        /// </summary>
        private Task DiskAnalyzeTask(Object storageToAnalyze)
        {
            try
            {
                // Max throws on an empty id list, which the general catch below reports as an
                // interrupted, incomplete run.
                m_fileTypeSizeResult = new long[m_fileTypeIds.Max() + 1];
                m_unclassifiedSize = 0;

                // AlphaFS enables these privileges while the using block is open and reverts them
                // when it is disposed; the backup privilege lets the walk read directories whose
                // access lists would otherwise deny it.
                using (new PrivilegeEnabler(Privilege.Backup, Privilege.Security))
                {
                    List<Partition> partitions = null;
                    // The disk test needs the exact type Disk, and the partition test accepts a
                    // class whose direct base is Partition. Any other object leaves partitions
                    // null, so nothing is counted and the run is still marked complete.
                    if (storageToAnalyze.GetType() == typeof(Disk))
                    {
                        partitions = ((Disk)storageToAnalyze).PartitionTable.Values.ToList<Partition>();
                    }
                    else if (storageToAnalyze.GetType().BaseType == typeof(Partition))
                    {
                        Partition partition = (Partition)storageToAnalyze;
                        partitions = new List<Partition>() { partition };
                    }

                    if (partitions != null)
                    {
                        foreach (Partition partition in partitions)
                        {
                            // Only partitions with a letter can be walked file by file; the other
                            // two branches account for partitions without one.
                            if (partition.Letter != string.Empty)
                            {
                                AnalyzeDriveFilesExtended(partition.Letter);
                            }
                            // omit extended MBR containers, logical partitions will be analyzed separately
                            else if (partition.Type == Partition.PartitionType.MBR && ((PartitionMbr)partition).IsExtended() == true)
                            {
                                logger.Debug("Partition {0} is of MBR extended type and will be omitted (container only)", partition.Id);
                            }
                            else
                            {
                                // handle reserved or non-mounted partitions, use 'used' value as pessimistic approach
                                logger.Debug("Unmounted partition {0} used space ({1}) will be added to unclassified group", partition.Id, partition.Used);
                                // Unlettered partitions are counted by their used size alone, so
                                // their bytes never reach any type slot.
                                m_unclassifiedSize += (long)partition.Used;
                            }
                        }
                    }
                }
                // A walk ended by StopAnalyze is not complete.
                m_analyzeTaskToken.Token.ThrowIfCancellationRequested();
                // Reached only when no exception occurred and no stop was requested.
                m_isTaskCompleted = true;
            }
            catch (OperationCanceledException)
            {
                m_isTaskCompleted = false;
                logger.Warn("Analyze disk process task was interrupted");
            }
            catch(Exception ex)
            {
                m_isTaskCompleted = false;
                logger.Warn("Analyze disk process task was interrupted by exception {0}", ex.ToString());
            }

            logger.Info("Analyze process has finished");

            // The MB figures use integer division, so 5,000,000 bytes logs as 4 MB.
            foreach (int fileTypeId in m_fileTypeIds)
            {
                logger.Info("File type {0} size: {1} [{2} MB]", fileTypeId, m_fileTypeSizeResult[fileTypeId], m_fileTypeSizeResult[fileTypeId] / 1024 / 1024);
            }
            logger.Info("Unclassified size {0} [{1} MB]", m_unclassifiedSize, m_unclassifiedSize / 1024 / 1024);

            // Also cleared here, not only in the continuation, so IsDiskAnalyzeInProgress turns
            // false as soon as the walk ends.
            m_isTaskRunning = false;

            return Task.CompletedTask;
        }

        // hard link aware version, slower
        private void AnalyzeDriveFilesExtended(string drive)
        {
            // Walks one drive depth-first with an explicit stack. A directory whose full path is a
            // registered type path has all its files at any depth counted to that type, and no
            // type paths or extensions are checked below it. Any other directory has its
            // subdirectories pushed and its own files counted by exact registered path, then by
            // extension, else as unclassified.
            logger.Debug("Analyzing drive {0} [EXTENDED]", drive);

            // simple comparer cannot be used as all different entries are analyzed
            HashSet<string> visited = new HashSet<string>();

            // Keys are full paths compared ignoring case; relative registered paths get the drive
            // string prepended.
            Dictionary<string, int> typePaths = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
            foreach (KeyValuePair<int, List<string>> entry in m_fileTypePaths)
            {
                foreach (string path in entry.Value)
                {
                    if (path.StartsWith(drive) == false)
                    {
                        // The same full path registered twice, in another case or in both forms,
                        // keeps the type registered last.
                        typePaths[drive + path] = entry.Key;
                    }
                    else
                    {
                        typePaths[path] = entry.Key;
                    }
                }
            }

            Stack<string> stack = new Stack<string>(20);
            stack.Push(drive);
            // Cancellation is checked here before each directory and again after each file, so a
            // stop takes effect within one file.
            while (stack.Count > 0 && m_analyzeTaskToken.IsCancellationRequested == false)
            {
                string current = stack.Pop();

                int fileTypeId = 0;
                // A match on a directory path selects the recursive branch; a match on a file path
                // is found later in the per-file lookup, because only directories are pushed.
                if (typePaths.TryGetValue(current, out fileTypeId))
                {
                    // SkipReparsePoints keeps junctions and symbolic links from being followed,
                    // which could count targets twice or loop; ContinueOnException skips entries
                    // that cannot be read instead of ending the enumeration.
                    var filter = DirectoryEnumerationOptions.Files | DirectoryEnumerationOptions.SkipReparsePoints |
                        DirectoryEnumerationOptions.ContinueOnException | DirectoryEnumerationOptions.Recursive;

                    // we are directly in the designated type path and will account all files until specified recursion level
                    foreach (var file in Alphaleonis.Win32.Filesystem.Directory.EnumerateFileSystemEntryInfos<FileSystemEntryInfo>(
                        current, "*", filter))
                    {
                        // The first name of a file that the walk reaches is counted and each of
                        // its other names goes into visited; when one of those names is reached
                        // later, it is skipped and removed. A file with names A and B is thus
                        // counted once, under whichever name comes first. Membership is
                        // case-sensitive.
                        if (visited.Contains(file.FullPath) == false)
                        {
                            // get hardlinks and add them to visited
                            try
                            {
                                foreach (string hardlink in Alphaleonis.Win32.Filesystem.File.EnumerateHardlinks(file.FullPath))
                                {
                                    // replace leading separator of hardlink with the drive
                                    string link = drive + hardlink.Substring(1);
                                    // add hardlinks that are different from our current file
                                    if (link != file.FullPath)
                                    {
                                        visited.Add(link);
                                    }
                                }
                            }
                            catch (Exception) { } // skip files that do not support hardlinks

                            try
                            {
                                m_fileTypeSizeResult[fileTypeId] += file.FileSize;
                            }
                            catch (Exception ex)
                            {
                                logger.Warn("Exception {0} during disk analyze: {1}", ex.GetType(), ex.Message);
                            }
                        }
                        else
                        {
                            // already analyzed - remove from the hash set to save memory
                            visited.Remove(file.FullPath);
                        }

                        if (m_analyzeTaskToken.IsCancellationRequested)
                            break;
                    }
                }
                else
                {
                    // add all subdirectories to process them
                    foreach (var dir in Alphaleonis.Win32.Filesystem.Directory.EnumerateFileSystemEntryInfos<string>(
                        current, "*", DirectoryEnumerationOptions.Folders | DirectoryEnumerationOptions.SkipReparsePoints | DirectoryEnumerationOptions.ContinueOnException))
                    {
                        // Subdirectories are pushed before this directory's files are counted and
                        // are popped last-in first-out, so the most recently enumerated one is
                        // processed next.
                        stack.Push(dir);
                    }

                    // current folder contains files with unclassified extension and possibly designated type
                    var filter = DirectoryEnumerationOptions.Files | DirectoryEnumerationOptions.SkipReparsePoints | DirectoryEnumerationOptions.ContinueOnException;

                    foreach (var file in Alphaleonis.Win32.Filesystem.Directory.EnumerateFileSystemEntryInfos<FileSystemEntryInfo>(
                        current, "*", filter))
                    {
                        if (visited.Contains(file.FullPath) == false)
                        {
                            // get hardlinks and add them to visited
                            try
                            {
                                foreach (string hardlink in Alphaleonis.Win32.Filesystem.File.EnumerateHardlinks(file.FullPath))
                                {
                                    // replace leading separator of hardlink with the drive
                                    string link = drive + hardlink.Substring(1);
                                    // add hardlinks that are different from our current file
                                    if (link != file.FullPath)
                                    {
                                        visited.Add(link);
                                    }
                                }
                            }
                            catch (Exception) { } // skip files that do not support hardlinks

                            // A registered file path is checked before the extension, so a file
                            // listed for one type counts there even when its extension belongs to
                            // another type.
                            try
                            {
                                // check for designated paths
                                if (typePaths.TryGetValue(file.FullPath, out fileTypeId))
                                {
                                    m_fileTypeSizeResult[fileTypeId] += file.FileSize;
                                }
                                // check for file extensions
                                else if (m_extensionLookup.TryGetValue(file.Extension, out fileTypeId))
                                {
                                    m_fileTypeSizeResult[fileTypeId] += file.FileSize;
                                }
                                else
                                {
                                    m_unclassifiedSize += file.FileSize;
                                }
                            }
                            catch (Exception ex)
                            {
                                logger.Warn("Exception {0} during disk analyze: {1}", ex.GetType(), ex.Message);
                            }
                        }
                        else
                        {
                            // already analyzed
                            visited.Remove(file.FullPath);
                        }

                        if (m_analyzeTaskToken.IsCancellationRequested)
                            break;
                    }
                }
            }

            // Names left in visited are other links of counted files that the walk did not reach.
            logger.Debug("Hardlinks count {0}", visited.Count);

            logger.Info("Drive {0} analyze finished [EXTENDED]", drive);
        }

        // analyze in parallel, faster but does not take NTFS hardlinks into account
        [Obsolete("AnalyzeDriveFiles is obsolete as it does not take NTFS hardlinks into account, use AnalyzeDriveFilesExtended instead.", true)]
        private void AnalyzeDriveFiles(string drive)
        {
            // The true flag on Obsolete makes any call to this method a compile error. It counts
            // every file outside the excluded top-level entries by extension in parallel, then
            // adds the files of each registered path to its type; a file with several hard links
            // is counted once per name.
            logger.Debug("Analyzing drive {0}", drive);
            // Lowercased so that the Contains checks below match regardless of case.
            List<string> excludedPaths = m_fileTypePaths.Values.SelectMany(x => x).ToList().ConvertAll(p => p.ToLower());

            var rootFilter = DirectoryEnumerationOptions.Files | DirectoryEnumerationOptions.SkipReparsePoints | DirectoryEnumerationOptions.ContinueOnException;
            var files = Alphaleonis.Win32.Filesystem.Directory.EnumerateFileSystemEntryInfos
                <Alphaleonis.Win32.Filesystem.FileSystemEntryInfo>(drive, "*", rootFilter)
                .Where(f => excludedPaths.Contains(f.FileName.ToLower()) == false);

            // Root files are excluded by file name and top-level directories by their path with
            // the drive string removed.
            foreach (var dir in Alphaleonis.Win32.Filesystem.Directory.EnumerateDirectories(drive, "*", System.IO.SearchOption.TopDirectoryOnly))
            {
                if (excludedPaths.Contains(dir.Replace(drive, string.Empty).ToLower()) == false)
                {
                    var dirFilter = DirectoryEnumerationOptions.Files | DirectoryEnumerationOptions.SkipReparsePoints
                        | DirectoryEnumerationOptions.ContinueOnException | DirectoryEnumerationOptions.Recursive;
                    var dirFiles = Alphaleonis.Win32.Filesystem.Directory.EnumerateFileSystemEntryInfos
                        <Alphaleonis.Win32.Filesystem.FileSystemEntryInfo>(dir, "*", dirFilter);

                    files = files.Concat(dirFiles);
                }
            }
            logger.Debug("Analyzing files by extensions");
            ParallelOptions opt = new ParallelOptions();
            opt.MaxDegreeOfParallelism = Environment.ProcessorCount;
            opt.CancellationToken = m_analyzeTaskToken.Token;
            // Parallel workers share the totals, hence Interlocked.Add in place of +=.
            Parallel.ForEach(files, opt, file =>
            {
                try
                {
                    int fileTypeId = 0;

                    // check for file extensions
                    if (m_extensionLookup.TryGetValue(file.Extension, out fileTypeId))
                    {
                        Interlocked.Add(ref m_fileTypeSizeResult[fileTypeId], file.FileSize);
                    }
                    else
                    {
                        Interlocked.Add(ref m_unclassifiedSize, file.FileSize);
                    }
                }
                catch (Exception ex)
                {
                    logger.Warn("Exception {0} during disk analyze: {1}", ex.GetType(), ex.Message);
                }
            }
            );

            logger.Debug("Analyzing directory and file paths");
            foreach (var entry in m_fileTypePaths)
            {
                foreach (var path in entry.Value)
                {
                    // Path.Combine joins the drive and the registered path; a registered path that
                    // is rooted replaces the drive.
                    var realPath = Alphaleonis.Win32.Filesystem.Path.Combine(drive, path);
                    if (Alphaleonis.Win32.Filesystem.Directory.Exists(realPath))
                    {
                        var folderFilter = DirectoryEnumerationOptions.Files | DirectoryEnumerationOptions.SkipReparsePoints
                            | DirectoryEnumerationOptions.ContinueOnException | DirectoryEnumerationOptions.Recursive;

                        var typeFiles = Alphaleonis.Win32.Filesystem.Directory.EnumerateFileSystemEntryInfos
                            <Alphaleonis.Win32.Filesystem.FileSystemEntryInfo>(realPath, "*", folderFilter);

                        int fileTypeId = entry.Key;

                        Parallel.ForEach(typeFiles, opt, file =>
                            {
                                try
                                {
                                    Interlocked.Add(ref m_fileTypeSizeResult[fileTypeId], file.FileSize);
                                }
                                catch (Exception ex)
                                {
                                    logger.Warn("Exception {0} during disk analyze: {1}", ex.GetType(), ex.Message);
                                }
                            }
                            );
                    }
                    else if (Alphaleonis.Win32.Filesystem.File.Exists(realPath))
                    {
                        // A registered single file; this branch is reached only when the path is
                        // not a directory.
                        m_fileTypeSizeResult[entry.Key] += new Alphaleonis.Win32.Filesystem.FileInfo(realPath).Length;
                    }
                }
            }

            logger.Info("Drive {0} analyze finished", drive);
        }

    }
}
