// Stand-in for Windows' diskpart.exe, run by DiskPartDriver. It reads commands from standard
// input and acts on the simulated machine: wmi.xml (MSFT_Disk, MSFT_Partition, MSFT_Volume),
// the volume folders (volumes/<guid>) and the drive links (drives/<X>), so that the next WMI
// query shows the change. Commands: help, select disk|partition N, assign [letter=X|mount=path],
// remove letter=X|mount=path, active, inactive, format fs=FAT|FAT32|NTFS [label="x"] [quick],
// create partition primary size=MB offset=KB [id=hex|GUID], delete partition [override], clean,
// convert gpt|mbr, exit. Errors go to standard error, and the exit code is then 1.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace StandIn
{
    public static class DiskPart
    {
        private const string StorageNamespace = @"root\Microsoft\Windows\Storage";
        private const string BasicDataType = "{ebd0a0a2-b9e5-4433-87c0-68b6b72699c7}";
        private const string ReservedType = "{e3c9e316-0b5c-4db8-817d-f92df00215ae}";
        private const ulong MB = 1024 * 1024;

        private static XDocument s_wmi;
        private static XElement s_storage;
        private static uint? s_disk;
        private static uint? s_partition;
        private static bool s_failed;

        public static int Main()
        {
            Console.WriteLine("Microsoft DiskPart version 10.0.19041.964 (stand-in)");
            string line;
            while ((line = Console.In.ReadLine()) != null)
            {
                string command = line.Trim();
                if (command.Length == 0)
                {
                    continue;
                }
                if (command.Equals("exit", StringComparison.OrdinalIgnoreCase))
                {
                    Console.WriteLine("Leaving DiskPart...");
                    break;
                }
                try
                {
                    Load();
                    Run(command);
                    s_wmi.Save(WmiPath);
                }
                catch (InvalidOperationException ex)
                {
                    Console.Error.WriteLine("Virtual Disk Service error:");
                    Console.Error.WriteLine(ex.Message);
                    s_failed = true;
                }
            }
            return s_failed ? 1 : 0;
        }

        private static string WmiPath
        {
            get { return Path.Combine(Machine.Root, "wmi.xml"); }
        }

        private static void Load()
        {
            s_wmi = XDocument.Load(WmiPath);
            s_storage = s_wmi.Root.Elements("namespace").Single(n => string.Equals((string)n.Attribute("name"), StorageNamespace, StringComparison.OrdinalIgnoreCase));
        }

        private static void Run(string command)
        {
            string lower = command.ToLowerInvariant();
            Match match;
            if (lower.StartsWith("help"))
            {
                // Only the EXIT line is listed, unlike diskpart, whose help lists every command.
                Console.WriteLine("Microsoft DiskPart version 10.0.19041.964");
                Console.WriteLine();
                Console.WriteLine("EXIT        - Exit DiskPart.");
            }
            else if ((match = Regex.Match(lower, @"^select\s+disk\s+(\d+)$")).Success)
            {
                uint number = uint.Parse(match.Groups[1].Value);
                if (Disk(number) == null)
                {
                    throw new InvalidOperationException("The disk you specified is not valid.");
                }
                s_disk = number;
                s_partition = null;
                Console.WriteLine("Disk {0} is now the selected disk.", number);
            }
            else if ((match = Regex.Match(lower, @"^select\s+partition\s+(\d+)$")).Success)
            {
                uint number = uint.Parse(match.Groups[1].Value);
                if (Partitions().All(p => Get<uint>(p, "PartitionNumber") != number))
                {
                    throw new InvalidOperationException("The partition you specified is not valid.");
                }
                s_partition = number;
                Console.WriteLine("Partition {0} is now the selected partition.", number);
            }
            else if ((match = Regex.Match(lower, @"^assign(?:\s+letter=([a-z])|\s+mount=(.+))?$")).Success)
            {
                Assign(match.Groups[1].Success ? char.ToUpperInvariant(match.Groups[1].Value[0]) : (char?)null,
                    match.Groups[2].Success ? command.Substring(command.IndexOf('=') + 1).Trim().Trim('"') : null);
            }
            else if ((match = Regex.Match(lower, @"^remove\s+(?:letter=([a-z])|mount=(.+))$")).Success)
            {
                // A letter or a mount path is required, unlike diskpart, where a bare remove takes
                // away the first drive letter or mount point it finds.
                Remove(match.Groups[1].Success ? char.ToUpperInvariant(match.Groups[1].Value[0]) + @":\" : command.Substring(command.IndexOf('=') + 1).Trim().Trim('"'));
            }
            else if (lower == "active" || lower == "inactive")
            {
                XElement partition = SelectedPartition();
                if (Get<ushort>(Disk(s_disk.Value), "PartitionStyle") != 1)
                {
                    throw new InvalidOperationException("The selected disk is not a fixed MBR disk.");
                }
                foreach (XElement other in Partitions())
                {
                    Set(other, "IsActive", "bool", lower == "active" && other == partition ? "true" : "false");
                }
                Console.WriteLine("DiskPart marked the current partition as {0}.", lower);
            }
            else if ((match = Regex.Match(command, @"^format\s+fs=(\w+)(?:\s+label=""([^""]*)"")?(\s+quick)?$", RegexOptions.IgnoreCase)).Success)
            {
                // The fs= part is required and quick is read but ignored, so a full format empties
                // the volume folder just as a quick one does. In diskpart, fs is optional, and a
                // format without quick is a full format that also checks the disk.
                Format(match.Groups[1].Value.ToUpperInvariant(), match.Groups[2].Value);
            }
            else if ((match = Regex.Match(lower, @"^create\s+partition\s+primary\s+size=(\d+)\s+offset=(\d+)(?:\s+id=(\S+))?$")).Success)
            {
                // Both size in MB and offset in KB are required, unlike diskpart, where both are
                // optional. For example, size=100 offset=1024 becomes 104857600 bytes at offset
                // 1048576.
                Create(ulong.Parse(match.Groups[1].Value) * MB, ulong.Parse(match.Groups[2].Value) * 1024, match.Groups[3].Success ? match.Groups[3].Value : null);
            }
            else if (Regex.IsMatch(lower, @"^delete\s+partition(\s+override)?$"))
            {
                // Override is matched but has no effect, so any selected partition is deleted.
                // Diskpart refuses to delete some protected partitions unless override is given.
                Delete(SelectedPartition());
                s_partition = null;
                Console.WriteLine("DiskPart successfully deleted the selected partition.");
            }
            else if (lower == "clean")
            {
                foreach (XElement partition in Partitions().ToList())
                {
                    Delete(partition);
                }
                Set(SelectedDisk(), "PartitionStyle", "uint16", "0");
                Console.WriteLine("DiskPart succeeded in cleaning the disk.");
            }
            else if ((match = Regex.Match(lower, @"^convert\s+(gpt|mbr)$")).Success)
            {
                Convert(match.Groups[1].Value);
            }
            else
            {
                throw new InvalidOperationException("The arguments specified for this command are not valid: " + command);
            }
        }

        private static void Assign(char? letter, string mountPath)
        {
            XElement partition = SelectedPartition();
            XElement volume = VolumeOf(partition);
            if (volume == null)
            {
                throw new InvalidOperationException("There is no volume specified.");
            }
            string accessPath;
            if (mountPath != null)
            {
                accessPath = mountPath.TrimEnd('\\') + @"\";
                string link = Machine.ToHost(accessPath);
                if (Directory.Exists(link))
                {
                    Directory.Delete(link);
                }
                CreateLink(link, VolumeFolder(volume));
            }
            else
            {
                char drive = letter ?? Enumerable.Range('D', 23).Select(c => (char)c).First(c => !File.Exists(DriveLink(c)) && !Directory.Exists(DriveLink(c)));
                if (File.Exists(DriveLink(drive)) || Directory.Exists(DriveLink(drive)) || Get<char>(partition, "DriveLetter") != '\0')
                {
                    throw new InvalidOperationException("The specified drive letter is not free to be assigned.");
                }
                CreateLink(DriveLink(drive), VolumeFolder(volume));
                Set(partition, "DriveLetter", "char16", drive.ToString());
                Set(volume, "DriveLetter", "char16", drive.ToString());
                accessPath = drive + @":\";
            }
            SetAccessPaths(partition, AccessPaths(partition).Concat(new[] { accessPath }));
            Console.WriteLine("DiskPart successfully assigned the drive letter or mount point.");
        }

        private static void Remove(string accessPath)
        {
            XElement partition = SelectedPartition();
            List<string> paths = AccessPaths(partition);
            if (!paths.Remove(paths.FirstOrDefault(p => string.Equals(p.TrimEnd('\\'), accessPath.TrimEnd('\\'), StringComparison.OrdinalIgnoreCase))))
            {
                throw new InvalidOperationException("The drive letter or mount point is not assigned to this volume.");
            }
            SetAccessPaths(partition, paths);
            if (accessPath.Length == 3 && accessPath[1] == ':')
            {
                File.Delete(DriveLink(accessPath[0]));
                Set(partition, "DriveLetter", "char16", "");
                XElement volume = VolumeOf(partition);
                if (volume != null)
                {
                    Set(volume, "DriveLetter", "char16", "");
                }
            }
            else
            {
                string link = Machine.ToHost(accessPath);
                File.Delete(link);
                Directory.CreateDirectory(link);
            }
            Console.WriteLine("DiskPart successfully removed the drive letter or mount point.");
        }

        /// <summary>
        /// Gives the partition a new empty volume of the file system, or empties its volume.
        /// </summary>
        private static void Format(string fileSystem, string label)
        {
            if (fileSystem != "NTFS" && fileSystem != "FAT32" && fileSystem != "FAT")
            {
                throw new InvalidOperationException("The file system is not supported: " + fileSystem);
            }
            XElement partition = SelectedPartition();
            XElement volume = VolumeOf(partition);
            ulong size = Get<ulong>(partition, "Size");
            if (volume == null)
            {
                string path = @"\\?\Volume{" + Guid.NewGuid() + @"}\";
                volume = new XElement("instance", new XAttribute("class", "MSFT_Volume"));
                s_storage.Add(volume);
                Set(volume, "Path", null, path);
                Set(volume, "DriveLetter", "char16", "");
                SetAccessPaths(partition, AccessPaths(partition).Concat(new[] { path }));
            }
            string folder = VolumeFolder(volume);
            if (Directory.Exists(folder))
            {
                Directory.Delete(folder, true);
            }
            Directory.CreateDirectory(folder);
            Set(volume, "FileSystem", null, fileSystem);
            Set(volume, "FileSystemLabel", null, label);
            Set(volume, "Size", "uint64", size.ToString());
            Set(volume, "SizeRemaining", "uint64", size.ToString());
            Console.WriteLine("  100 percent completed");
            Console.WriteLine("DiskPart successfully formatted the volume.");
        }

        private static void Create(ulong size, ulong offset, string id)
        {
            XElement disk = SelectedDisk();
            ushort style = Get<ushort>(disk, "PartitionStyle");
            if (style == 0)
            {
                // An uninitialized disk becomes MBR, as diskpart does.
                style = 1;
                Set(disk, "PartitionStyle", "uint16", "1");
            }
            if (size == 0 || offset + size > Get<ulong>(disk, "Size") || Partitions().Any(p => offset < Get<ulong>(p, "Offset") + Get<ulong>(p, "Size") && Get<ulong>(p, "Offset") < offset + size))
            {
                throw new InvalidOperationException("There is not enough usable space for this operation.");
            }
            string gptType = null;
            string mbrType = null;
            if (style == 2)
            {
                Guid type;
                if (id != null && !Guid.TryParse(id, out type))
                {
                    throw new InvalidOperationException("The specified type is not in the correct format.");
                }
                gptType = id == null ? BasicDataType : "{" + Guid.Parse(id) + "}";
            }
            else
            {
                byte type;
                if (id != null && !byte.TryParse(id, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out type))
                {
                    throw new InvalidOperationException("The specified type is not in the correct format.");
                }
                mbrType = id == null ? "7" : byte.Parse(id, NumberStyles.HexNumber).ToString();
            }
            uint number = AddPartition(s_disk.Value, Partitions().Select(p => Get<uint>(p, "PartitionNumber")).DefaultIfEmpty(0u).Max() + 1, offset, size, gptType, mbrType);
            s_partition = number;
            Console.WriteLine("DiskPart succeeded in creating the specified partition.");
        }

        private static uint AddPartition(uint disk, uint number, ulong offset, ulong size, string gptType, string mbrType)
        {
            XElement partition = new XElement("instance", new XAttribute("class", "MSFT_Partition"));
            s_storage.Add(partition);
            Set(partition, "DiskNumber", "uint32", disk.ToString());
            Set(partition, "PartitionNumber", "uint32", number.ToString());
            Set(partition, "Offset", "uint64", offset.ToString());
            Set(partition, "Size", "uint64", size.ToString());
            Set(partition, "DriveLetter", "char16", "");
            SetAccessPaths(partition, new string[0]);
            Set(partition, "GptType", null, gptType);
            Set(partition, "Guid", null, gptType == null ? null : "{" + Guid.NewGuid() + "}");
            Set(partition, "MbrType", mbrType == null ? null : "uint16", mbrType);
            foreach (string flag in new[] { "IsActive", "IsSystem", "IsBoot", "IsHidden", "NoDefaultDriveLetter", "IsShadowCopy", "IsReadOnly" })
            {
                Set(partition, flag, "bool", flag == "NoDefaultDriveLetter" && gptType == ReservedType ? "true" : "false");
            }
            return number;
        }

        private static void Delete(XElement partition)
        {
            XElement volume = VolumeOf(partition);
            char letter = Get<char>(partition, "DriveLetter");
            if (letter != '\0')
            {
                File.Delete(DriveLink(letter));
            }
            if (volume != null)
            {
                Directory.Delete(VolumeFolder(volume), true);
                volume.Remove();
            }
            partition.Remove();
        }

        private static void Convert(string style)
        {
            XElement disk = SelectedDisk();
            if (Partitions().Any())
            {
                throw new InvalidOperationException("The specified disk is not convertible. Only empty disks can be converted.");
            }
            Set(disk, "PartitionStyle", "uint16", style == "gpt" ? "2" : "1");
            // A GPT disk larger than 16 GB gets a Microsoft reserved partition, as diskpart makes.
            if (style == "gpt" && Get<ulong>(disk, "Size") > 16 * 1024 * MB)
            {
                AddPartition(s_disk.Value, 1, MB, 16 * MB, ReservedType, null);
            }
            Console.WriteLine("DiskPart successfully converted the selected disk to {0} format.", style.ToUpperInvariant());
        }

        private static XElement Disk(uint number)
        {
            return s_storage.Elements("instance").FirstOrDefault(i => (string)i.Attribute("class") == "MSFT_Disk" && Get<uint>(i, "Number") == number);
        }

        private static XElement SelectedDisk()
        {
            if (s_disk == null)
            {
                throw new InvalidOperationException("There is no disk selected.");
            }
            return Disk(s_disk.Value);
        }

        private static IEnumerable<XElement> Partitions()
        {
            uint disk = Get<uint>(SelectedDisk(), "Number");
            return s_storage.Elements("instance").Where(i => (string)i.Attribute("class") == "MSFT_Partition" && Get<uint>(i, "DiskNumber") == disk);
        }

        private static XElement SelectedPartition()
        {
            XElement partition = s_partition == null ? null : Partitions().FirstOrDefault(p => Get<uint>(p, "PartitionNumber") == s_partition.Value);
            if (partition == null)
            {
                throw new InvalidOperationException("There is no partition selected.");
            }
            return partition;
        }

        private static XElement VolumeOf(XElement partition)
        {
            string path = AccessPaths(partition).FirstOrDefault(p => p.StartsWith(@"\\?\Volume", StringComparison.OrdinalIgnoreCase));
            return path == null ? null : s_storage.Elements("instance").FirstOrDefault(i => (string)i.Attribute("class") == "MSFT_Volume" && string.Equals(Get<string>(i, "Path"), path, StringComparison.OrdinalIgnoreCase));
        }

        private static string VolumeFolder(XElement volume)
        {
            return Machine.ToHost(Get<string>(volume, "Path"));
        }

        private static string DriveLink(char letter)
        {
            return Path.Combine(Machine.Root, "drives", letter.ToString());
        }

        /// <summary>
        /// A relative link, made as the AlphaFS stand-in makes links, so a copy of the machine keeps it.
        /// </summary>
        private static void CreateLink(string link, string target)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(link));
            try
            {
                Alphaleonis.Win32.Filesystem.Directory.CreateSymbolicLink(link, target, Alphaleonis.Win32.Filesystem.PathFormat.FullPath);
            }
            catch (IOException ex)
            {
                throw new InvalidOperationException("Unable to link " + link + ": " + ex.Message);
            }
        }

        private static List<string> AccessPaths(XElement partition)
        {
            XElement paths = partition.Elements("p").FirstOrDefault(p => (string)p.Attribute("n") == "AccessPaths");
            return paths == null ? new List<string>() : paths.Elements("v").Select(v => v.Value).ToList();
        }

        private static void SetAccessPaths(XElement partition, IEnumerable<string> paths)
        {
            Set(partition, "AccessPaths", "string[]", null);
            partition.Elements("p").Single(p => (string)p.Attribute("n") == "AccessPaths").Add(paths.Select(p => new XElement("v", p)));
        }

        private static T Get<T>(XElement instance, string name)
        {
            XElement property = instance.Elements("p").FirstOrDefault(p => (string)p.Attribute("n") == name);
            if (typeof(T) == typeof(char))
            {
                return (T)(object)(property == null || property.Value.Length == 0 ? '\0' : property.Value[0]);
            }
            if (property == null || (property.IsEmpty && property.Attribute("t") == null))
            {
                return default(T);
            }
            return (T)System.Convert.ChangeType(property.Value, typeof(T), CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Sets a typed property; a null value without a type makes it null.
        /// </summary>
        private static void Set(XElement instance, string name, string type, string value)
        {
            XElement property = instance.Elements("p").FirstOrDefault(p => (string)p.Attribute("n") == name);
            if (property == null)
            {
                property = new XElement("p", new XAttribute("n", name));
                instance.Add(property);
            }
            property.RemoveNodes();
            property.SetAttributeValue("t", type);
            if (value != null)
            {
                property.Value = value;
            }
        }
    }
}
