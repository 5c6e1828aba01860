// Stand-in for AlphaFS 2.2 (Alphaleonis.Win32.Filesystem), over System.IO; only the members the
// service calls. Windows paths are mapped onto the simulated machine as the other stand-ins do
// (StandIn.Machine.ToHost) and results keep the form of the path they were asked with. Links are
// host symbolic and hard links (through libc); a host has no Windows ACLs, EFS encryption or NTFS
// compression, so security descriptors read empty and are not stored, and nothing reads as
// encrypted or compressed.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.AccessControl;
using StandIn;
using IO = System.IO;

namespace Alphaleonis.Win32.Filesystem
{
    public enum PathFormat
    {
        RelativePath,
        FullPath,
        LongFullPath,
    }

    [Flags]
    public enum DirectoryEnumerationOptions
    {
        None = 0,
        Folders = 1,
        Files = 2,
        FilesAndFolders = Folders | Files,
        SkipReparsePoints = 4,
        ContinueOnException = 8,
        Recursive = 16,
    }

    [Flags]
    public enum ExtendedFileAttributes
    {
        None = 0,
        SequentialScan = 0x08000000,
        BackupSemantics = 0x02000000,
    }

    /// <summary>
    /// Host calls for links, which System.IO lacks.
    /// </summary>
    internal static class Native
    {
        [DllImport("libc", SetLastError = true)]
        private static extern int symlink(string target, string linkPath);

        [DllImport("libc", SetLastError = true)]
        private static extern int link(string target, string linkPath);

        [DllImport("libc", SetLastError = true)]
        private static extern IntPtr readlink(string path, byte[] buffer, IntPtr size);

        [DllImport("libc", SetLastError = true)]
        private static extern int stat(string path, byte[] buffer);

        public static void Check(int result, string path)
        {
            if (result != 0)
            {
                throw new IOException(string.Format("{0}: error {1}", path, Marshal.GetLastWin32Error()));
            }
        }

        public static void Symlink(string target, string linkPath)
        {
            Check(symlink(target, linkPath), linkPath);
        }

        public static void Link(string target, string linkPath)
        {
            Check(link(target, linkPath), linkPath);
        }

        public static string ReadLink(string path)
        {
            byte[] buffer = new byte[4096];
            long length = (long)readlink(path, buffer, (IntPtr)buffer.Length);
            Check(length < 0 ? -1 : 0, path);
            return System.Text.Encoding.UTF8.GetString(buffer, 0, (int)length);
        }

        /// <summary>
        /// Inode and link count of a file (struct stat of x86-64 Linux: st_ino at 8, st_nlink at 16).
        /// </summary>
        public static void FileIdentity(string path, out ulong inode, out ulong links)
        {
            byte[] buffer = new byte[256];
            Check(stat(path, buffer), path);
            inode = BitConverter.ToUInt64(buffer, 8);
            links = BitConverter.ToUInt64(buffer, 16);
        }
    }

    public class LinkTargetInfo
    {
        internal LinkTargetInfo(string substituteName)
        {
            SubstituteName = substituteName;
            PrintName = substituteName.StartsWith(@"\??\") ? substituteName.Substring(4) : substituteName;
        }

        public string SubstituteName { get; private set; }

        public string PrintName { get; private set; }
    }

    public class FileSystemEntryInfo
    {
        internal FileSystemEntryInfo(string fullPath, string hostPath)
        {
            FullPath = fullPath;
            HostPath = hostPath;
            Attributes = IO.File.GetAttributes(hostPath);
            IsDirectory = (Attributes & FileAttributes.Directory) != 0;
            FileSize = IsDirectory ? 0 : new IO.FileInfo(hostPath).Length;
        }

        internal string HostPath { get; private set; }

        public string FullPath { get; private set; }

        public string FileName
        {
            get
            {
                string path = FullPath.TrimEnd('\\', '/');
                return path.Substring(path.LastIndexOfAny(new[] { '\\', '/' }) + 1);
            }
        }

        /// <summary>
        /// The extension with its dot, as AlphaFS gives it (".txt"); empty for none.
        /// </summary>
        public string Extension
        {
            get { return IO.Path.GetExtension(FileName); }
        }

        public FileAttributes Attributes { get; private set; }

        public long FileSize { get; private set; }

        public bool IsDirectory { get; private set; }

        public bool IsHidden
        {
            get { return (Attributes & FileAttributes.Hidden) != 0; }
        }

        public bool IsSystem
        {
            get { return (Attributes & FileAttributes.System) != 0; }
        }

        public bool IsReparsePoint
        {
            get { return (Attributes & FileAttributes.ReparsePoint) != 0; }
        }

        /// <summary>
        /// Every host link is a symbolic link; none is a junction or a mount point.
        /// </summary>
        public bool IsSymbolicLink
        {
            get { return IsReparsePoint; }
        }

        public bool IsMountPoint
        {
            get { return false; }
        }

        public bool IsEncrypted
        {
            get { return (Attributes & FileAttributes.Encrypted) != 0; }
        }

        public bool IsCompressed
        {
            get { return (Attributes & FileAttributes.Compressed) != 0; }
        }
    }

    public class FileInfo
    {
        private readonly string m_path;

        public FileInfo(string fileName)
        {
            m_path = fileName;
        }

        public FileSystemEntryInfo EntryInfo
        {
            get { return new FileSystemEntryInfo(m_path, Machine.ToHost(m_path)); }
        }

        public FileAttributes Attributes
        {
            get { return File.GetAttributes(m_path); }
            set { File.SetAttributes(m_path, value); }
        }

        public long Length
        {
            get { return new IO.FileInfo(Machine.ToHost(m_path)).Length; }
        }

        /// <summary>
        /// Always gives an empty FileSecurity, whatever sections are asked for, where AlphaFS reads
        /// the file's descriptor. SetAccessControl below drops its argument, where AlphaFS writes
        /// it to the file.
        /// </summary>
        public FileSecurity GetAccessControl(AccessControlSections includeSections)
        {
            return new FileSecurity();
        }

        public void SetAccessControl(FileSecurity fileSecurity)
        {
        }
    }

    public class DirectoryInfo
    {
        private readonly string m_path;

        public DirectoryInfo(string path)
        {
            m_path = path;
        }

        public FileSystemEntryInfo EntryInfo
        {
            get { return new FileSystemEntryInfo(m_path, Machine.ToHost(m_path)); }
        }

        public FileAttributes Attributes
        {
            get { return File.GetAttributes(m_path); }
            set { File.SetAttributes(m_path, value | FileAttributes.Directory); }
        }

        public DirectorySecurity GetAccessControl(AccessControlSections includeSections)
        {
            return new DirectorySecurity();
        }

        public void SetAccessControl(DirectorySecurity directorySecurity)
        {
        }
    }

    public class DriveInfo
    {
        internal DriveInfo(string name)
        {
            Name = name;
        }

        /// <summary>
        /// The root of the drive, such as "C:\".
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// The machine's lettered volumes.
        /// </summary>
        public static DriveInfo[] GetDrives()
        {
            string drives = IO.Path.Combine(Machine.Root, "drives");
            return (IO.Directory.Exists(drives) ? IO.Directory.GetFileSystemEntries(drives) : new string[0])
                .Select(d => IO.Path.GetFileName(d)).Where(d => d.Length == 1).OrderBy(d => d)
                .Select(d => new DriveInfo(d + @":\")).ToArray();
        }
    }

    public class VolumeInfo
    {
        internal VolumeInfo(string guid)
        {
            Guid = guid;
        }

        /// <summary>
        /// The volume's name, such as \\?\Volume{...}\.
        /// </summary>
        public string Guid { get; private set; }
    }

    public static class Volume
    {
        /// <summary>
        /// The volume that a root path (drive or mount folder) leads to.
        /// </summary>
        public static VolumeInfo GetVolumeInfo(string volumePath)
        {
            string target = IO.Path.GetFullPath(Machine.ToHost(volumePath));
            string resolved = target;
            if ((IO.File.GetAttributes(target) & FileAttributes.ReparsePoint) != 0)
            {
                resolved = IO.Path.GetFullPath(IO.Path.Combine(IO.Path.GetDirectoryName(target), Native.ReadLink(target)));
            }
            string volumes = IO.Path.GetFullPath(IO.Path.Combine(Machine.Root, "volumes")) + "/";
            if (!resolved.StartsWith(volumes))
            {
                throw new IOException("Not a volume root: " + volumePath);
            }
            return new VolumeInfo(@"\\?\Volume" + resolved.Substring(volumes.Length).Split('/')[0] + @"\");
        }
    }

    public static class Path
    {
        /// <summary>
        /// Joins Windows paths with backslashes; a rooted part starts over.
        /// </summary>
        public static string Combine(params string[] paths)
        {
            string result = string.Empty;
            foreach (string path in paths)
            {
                if (path.StartsWith(@"\") || (path.Length >= 2 && path[1] == ':') || result.Length == 0)
                {
                    result = path;
                }
                else if (path.Length > 0)
                {
                    result = result.TrimEnd('\\') + @"\" + path;
                }
            }
            return result;
        }

        /// <summary>
        /// The root of a path ("C:\" of "C:\Windows"). An empty path, as Mono gives for the system
        /// folder, has the root of the machine's system volume, the drive that holds Windows.
        /// </summary>
        public static string GetPathRoot(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                DriveInfo system = DriveInfo.GetDrives().FirstOrDefault(d => IO.Directory.Exists(Machine.ToHost(d.Name + "Windows")));
                return system == null ? string.Empty : system.Name;
            }
            if (path.Length >= 2 && path[1] == ':')
            {
                return path.Substring(0, 2) + @"\";
            }
            return IO.Path.GetPathRoot(path);
        }
    }

    public static class File
    {
        public static bool Exists(string path)
        {
            return IO.File.Exists(Machine.ToHost(path));
        }

        public static void Copy(string sourceFileName, string destinationFileName)
        {
            Copy(sourceFileName, destinationFileName, false);
        }

        public static void Copy(string sourceFileName, string destinationFileName, bool overwrite)
        {
            IO.File.Copy(Machine.ToHost(sourceFileName), Machine.ToHost(destinationFileName), overwrite);
        }

        public static void Delete(string path, bool ignoreReadOnly)
        {
            string host = Machine.ToHost(path);
            if (ignoreReadOnly && IO.File.Exists(host))
            {
                IO.File.SetAttributes(host, FileAttributes.Normal);
            }
            IO.File.Delete(host);
        }

        public static FileAttributes GetAttributes(string path)
        {
            return IO.File.GetAttributes(Machine.ToHost(path));
        }

        public static void SetAttributes(string path, FileAttributes fileAttributes)
        {
            IO.File.SetAttributes(Machine.ToHost(path), fileAttributes);
        }

        /// <summary>
        /// Only WriteData in rights and SequentialScan in attributes have an effect here. AlphaFS
        /// passes every right and flag, such as BackupSemantics, to CreateFile.
        /// </summary>
        public static FileStream Open(string path, FileMode mode, FileSystemRights rights, FileShare share, int bufferSize, ExtendedFileAttributes attributes)
        {
            FileAccess access = (rights & FileSystemRights.WriteData) != 0 ? FileAccess.ReadWrite : FileAccess.Read;
            FileOptions options = (attributes & ExtendedFileAttributes.SequentialScan) != 0 ? FileOptions.SequentialScan : FileOptions.None;
            return new FileStream(Machine.ToHost(path), mode, access, share, bufferSize, options);
        }

        public static LinkTargetInfo GetLinkTargetInfo(string path)
        {
            return LinkTarget(path);
        }

        public static void CreateSymbolicLink(string symlinkFileName, string targetFileName, PathFormat pathFormat)
        {
            Links.CreateSymbolicLink(symlinkFileName, targetFileName);
        }

        public static void CreateHardlink(string fileName, string existingFileName, PathFormat pathFormat)
        {
            Native.Link(Machine.ToHost(existingFileName), Machine.ToHost(fileName));
        }

        /// <summary>
        /// Every name of the file on its volume, relative to the volume root ("\Data\a.txt").
        /// </summary>
        public static IEnumerable<string> EnumerateHardlinks(string path)
        {
            string host = IO.Path.GetFullPath(Machine.ToHost(path));
            ulong inode, links;
            Native.FileIdentity(host, out inode, out links);
            string volume = Links.VolumeRoot(host);
            if (links <= 1 || volume == null)
            {
                return new[] { @"\" + (volume == null ? IO.Path.GetFileName(host) : host.Substring(volume.Length).Replace('/', '\\')) };
            }
            return IO.Directory.EnumerateFiles(volume, "*", SearchOption.AllDirectories)
                .Where(f => { ulong i, n; Native.FileIdentity(f, out i, out n); return i == inode; })
                .Select(f => @"\" + f.Substring(volume.Length).Replace('/', '\\')).ToList();
        }

        /// <summary>
        /// This and the Decompress, Decrypt and raw EFS export and import methods always throw
        /// NotSupportedException, where AlphaFS carries them out on NTFS.
        /// </summary>
        public static void Compress(string path)
        {
            throw new NotSupportedException("NTFS compression is not available on this host: " + path);
        }

        public static void Decompress(string path)
        {
            throw new NotSupportedException("NTFS compression is not available on this host: " + path);
        }

        public static void Decrypt(string path)
        {
            throw new NotSupportedException("EFS is not available on this host: " + path);
        }

        public static void ExportEncryptedFileRaw(string fileName, Stream outputStream)
        {
            throw new NotSupportedException("EFS is not available on this host: " + fileName);
        }

        public static void ImportEncryptedFileRaw(Stream inputStream, string destinationFilePath)
        {
            throw new NotSupportedException("EFS is not available on this host: " + destinationFilePath);
        }

        internal static LinkTargetInfo LinkTarget(string path)
        {
            string host = Machine.ToHost(path);
            string target = Native.ReadLink(host);
            string full = IO.Path.GetFullPath(IO.Path.Combine(IO.Path.GetDirectoryName(host), target));
            return new LinkTargetInfo(@"\??\" + Links.ToWindows(full));
        }
    }

    public static class Directory
    {
        public static bool Exists(string path)
        {
            return IO.Directory.Exists(Machine.ToHost(path));
        }

        public static void CreateDirectory(string path)
        {
            IO.Directory.CreateDirectory(Machine.ToHost(path));
        }

        /// <summary>
        /// The security argument is ignored, so the folder gets default host permissions; AlphaFS
        /// applies the given descriptor to the new folder.
        /// </summary>
        public static void CreateDirectory(string path, DirectorySecurity directorySecurity)
        {
            CreateDirectory(path);
        }

        public static void Delete(string path)
        {
            string host = Machine.ToHost(path);
            if ((IO.File.GetAttributes(host) & FileAttributes.ReparsePoint) != 0)
            {
                IO.File.Delete(host);
            }
            else
            {
                IO.Directory.Delete(host);
            }
        }

        public static IEnumerable<string> EnumerateDirectories(string path, string searchPattern, SearchOption searchOption)
        {
            return EnumerateFileSystemEntryInfos<string>(path, searchPattern,
                DirectoryEnumerationOptions.Folders | (searchOption == SearchOption.AllDirectories ? DirectoryEnumerationOptions.Recursive : 0));
        }

        /// <summary>
        /// The entries below a folder, as full paths (T string) or FileSystemEntryInfo.
        /// </summary>
        public static IEnumerable<T> EnumerateFileSystemEntryInfos<T>(string path, string searchPattern, DirectoryEnumerationOptions options)
        {
            foreach (FileSystemEntryInfo entry in Enumerate(path, Machine.ToHost(path), searchPattern, options))
            {
                yield return typeof(T) == typeof(string) ? (T)(object)entry.FullPath : (T)(object)entry;
            }
        }

        public static LinkTargetInfo GetLinkTargetInfo(string path)
        {
            return File.LinkTarget(path);
        }

        public static void CreateSymbolicLink(string symlinkDirectoryName, string targetDirectoryName, PathFormat pathFormat)
        {
            Links.CreateSymbolicLink(symlinkDirectoryName, targetDirectoryName);
        }

        /// <summary>
        /// Makes a host symbolic link, not an NTFS junction as AlphaFS does. Entries reached
        /// through it therefore read as symbolic links, and IsMountPoint stays false.
        /// </summary>
        public static void CreateJunction(string junctionPath, string directoryPath, PathFormat pathFormat)
        {
            Links.CreateSymbolicLink(junctionPath, directoryPath);
        }

        public static void Compress(string path)
        {
            File.Compress(path);
        }

        public static void Decompress(string path)
        {
            File.Decompress(path);
        }

        public static void Decrypt(string path)
        {
            File.Decrypt(path);
        }

        public static void ExportEncryptedDirectoryRaw(string fileName, Stream outputStream)
        {
            File.ExportEncryptedFileRaw(fileName, outputStream);
        }

        public static void ImportEncryptedDirectoryRaw(Stream inputStream, string destinationDirectoryPath)
        {
            File.ImportEncryptedFileRaw(inputStream, destinationDirectoryPath);
        }

        private static IEnumerable<FileSystemEntryInfo> Enumerate(string path, string host, string searchPattern, DirectoryEnumerationOptions options)
        {
            bool continueOnException = (options & DirectoryEnumerationOptions.ContinueOnException) != 0;
            string separator = path.Contains("/") && !path.Contains(@"\") ? "/" : @"\";
            List<FileSystemEntryInfo> entries = new List<FileSystemEntryInfo>();
            try
            {
                foreach (string child in IO.Directory.EnumerateFileSystemEntries(host, searchPattern).OrderBy(c => c, StringComparer.Ordinal))
                {
                    entries.Add(new FileSystemEntryInfo(path.TrimEnd('\\', '/') + separator + IO.Path.GetFileName(child), child));
                }
            }
            catch (Exception ex) when (continueOnException && (ex is IOException || ex is UnauthorizedAccessException))
            {
            }

            foreach (FileSystemEntryInfo entry in entries)
            {
                if (entry.IsReparsePoint && (options & DirectoryEnumerationOptions.SkipReparsePoints) != 0)
                {
                    continue;
                }
                if (entry.IsDirectory ? (options & DirectoryEnumerationOptions.Folders) != 0 : (options & DirectoryEnumerationOptions.Files) != 0)
                {
                    yield return entry;
                }
                if (entry.IsDirectory && !entry.IsReparsePoint && (options & DirectoryEnumerationOptions.Recursive) != 0)
                {
                    foreach (FileSystemEntryInfo below in Enumerate(entry.FullPath, entry.HostPath, searchPattern, options))
                    {
                        yield return below;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Windows link targets on the host.
    /// </summary>
    internal static class Links
    {
        /// <summary>
        /// The volume folder (ending with a slash) that holds a host path, or null.
        /// </summary>
        public static string VolumeRoot(string hostPath)
        {
            string volumes = IO.Path.GetFullPath(IO.Path.Combine(Machine.Root, "volumes")) + "/";
            string full = RealPath(hostPath);
            if (!full.StartsWith(volumes))
            {
                return null;
            }
            int end = full.IndexOf('/', volumes.Length);
            return end < 0 ? full + "/" : full.Substring(0, end + 1);
        }

        /// <summary>
        /// A host path inside a volume as "Volume{g}\a\b", any other as it is.
        /// </summary>
        public static string ToWindows(string hostPath)
        {
            string volume = VolumeRoot(hostPath);
            if (volume == null)
            {
                return hostPath;
            }
            string full = RealPath(hostPath);
            return "Volume" + IO.Path.GetFileName(volume.TrimEnd('/')) + @"\" + full.Substring(volume.Length).Replace('/', '\\');
        }

        /// <summary>
        /// A link to a target path: "\a\b" is relative to the root of the link's volume, a full
        /// Windows path is mapped. The host link is relative, so a copy of the machine keeps it.
        /// </summary>
        public static void CreateSymbolicLink(string linkPath, string targetPath)
        {
            string linkHost = IO.Path.GetFullPath(Machine.ToHost(linkPath));
            string targetHost;
            if (targetPath.StartsWith(@"\") && !targetPath.StartsWith(@"\\") && !targetPath.StartsWith(@"\??\"))
            {
                string volume = VolumeRoot(IO.Path.GetDirectoryName(linkHost)) ?? "/";
                targetHost = volume + targetPath.TrimStart('\\').Replace('\\', '/');
            }
            else
            {
                targetHost = IO.Path.GetFullPath(Machine.ToHost(targetPath));
            }
            Uri from = new Uri(RealPath(IO.Path.GetDirectoryName(linkHost)) + "/");
            string relative = Uri.UnescapeDataString(from.MakeRelativeUri(new Uri(targetHost)).ToString());
            Native.Symlink(relative, linkHost);
        }

        private static string RealPath(string hostPath)
        {
            string full = IO.Path.GetFullPath(hostPath);
            string resolved = "/";
            foreach (string part in full.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string next = IO.Path.Combine(resolved, part);
                for (int hops = 0; hops < 40 && (IO.File.Exists(next) || IO.Directory.Exists(next)) && (IO.File.GetAttributes(next) & FileAttributes.ReparsePoint) != 0; hops++)
                {
                    next = IO.Path.GetFullPath(IO.Path.Combine(IO.Path.GetDirectoryName(next), Native.ReadLink(next)));
                }
                resolved = next;
            }
            return resolved;
        }
    }
}

namespace Alphaleonis.Win32.Security
{
    public enum Privilege
    {
        Backup,
        Restore,
        Security,
        CreateSymbolicLink,
    }

    /// <summary>
    /// A host process has no Windows privileges to enable: holding one changes nothing.
    /// </summary>
    public sealed class PrivilegeEnabler : IDisposable
    {
        public PrivilegeEnabler(Privilege privilege, params Privilege[] privileges)
        {
        }

        public void Dispose()
        {
        }
    }
}
