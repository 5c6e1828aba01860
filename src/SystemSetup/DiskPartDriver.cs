/*
 * Runs the Windows diskpart tool as a child process to list disks and partitions, change them, and
 * create, attach and detach virtual disk files. Each public operation opens its own session with
 * StartSession and writes a short command script ending in "exit" to standard input. It then calls
 * EndSession for the exit code and, when changing anything, AssertOutput to require an empty error
 * stream. Captured text lives in two instance fields that every session clears and refills, so
 * calls on one instance must run one at a time. With virtual-only protection on, each guarded
 * operation first runs a separate check session through IsSelectedDiskVirtual.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using NLog;
using SystemMigrator.Utils;

namespace SystemMigrator.SystemSetup
{
    public class DiskPartDriver
    {
        /// <summary>
        /// Full path of the executable StartSession launches. Both constructors default it to
        /// diskpart.exe in the system folder.
        /// </summary>
        private readonly string m_diskPartExecPath;
        /// <summary>
        /// When true, the mount, unmount, active, inactive, format, create, delete, clean and
        /// convert methods call IsSelectedDiskVirtual first and return false for a disk not
        /// reported as virtual. The virtual disk file methods do not check it.
        /// </summary>
        private readonly bool m_vdiskOnlyProtection;
        /// <summary>
        /// Type that StartSession instantiates for each session through Activator.CreateInstance.
        /// It must implement IProcessProxy and have a parameterless constructor. Both constructors
        /// set it to ProcessProxy.
        /// </summary>
        private Type m_processClassType;
        /// <summary>
        /// Standard output of the current session, one appended line per received event.
        /// StartSession clears it and EndSession trims its trailing line breaks.
        /// </summary>
        private string m_processStdOutput;
        /// <summary>
        /// Standard error of the current session, handled like the output field. Any remaining text
        /// makes the list methods skip parsing and makes AssertOutput return false.
        /// </summary>
        private string m_processStdError;

        /// <summary>
        /// Maps each supported GPT partition kind to the type GUID that CreatePartitionGPT passes
        /// to diskpart as id=. A kind missing from this table is refused with an error log and no
        /// diskpart session.
        /// </summary>
        static Dictionary<DiskPartData.GptPartitionType, Guid> GptTypeToGuid = new Dictionary<DiskPartData.GptPartitionType, Guid>
        {
            { DiskPartData.GptPartitionType.EFI, new Guid("c12a7328-f81f-11d2-ba4b-00a0c93ec93b") },
            { DiskPartData.GptPartitionType.MicrosoftReserved, new Guid("e3c9e316-0b5c-4db8-817d-f92df00215ae") },
            { DiskPartData.GptPartitionType.BasicData, new Guid("ebd0a0a2-b9e5-4433-87c0-68b6b72699c7") },
            { DiskPartData.GptPartitionType.LDMMetadata, new Guid("5808c8aa-7e8f-42e0-85d2-e1e90434cfb3") },
            { DiskPartData.GptPartitionType.LDMData, new Guid("af9b60a0-1431-4f62-bc68-3311714a69ad") },
            { DiskPartData.GptPartitionType.Recovery, new Guid("de94bba4-06d1-4d40-a16a-bfd50179d6ac") },
            { DiskPartData.GptPartitionType.OEM, new Guid("796badd3-6bbf-4d9f-b631-466eb71a4965") }
        };

        static Logger logger = LogManager.GetCurrentClassLogger();

        public DiskPartDriver()
        {
            // Protection is always on with this constructor.
            m_diskPartExecPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System), "diskpart.exe");
            m_vdiskOnlyProtection = true;
            m_processClassType = typeof(ProcessProxy);
        }

        public DiskPartDriver(bool vdiskOnlyProtection = true, string diskPartExecPath = null)
        {
            // A null path falls back to the same system folder location as the parameterless
            // constructor.
            m_diskPartExecPath = diskPartExecPath ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System), "diskpart.exe");
            m_vdiskOnlyProtection = vdiskOnlyProtection;
            m_processClassType = typeof(ProcessProxy);
        }

        /// <summary>
        /// Returns the disks parsed from "list disk". It returns an empty list when the session
        /// exits with code 0 but wrote to stderr, and null when the session could not start or
        /// exited with a nonzero code.
        /// </summary>
        public List<DiskPartDisk> ListDisks()
        {
            bool isSessionOk = false;
            var disks = new List<DiskPartDisk>();
            IProcessProxy diskPartProcess = StartSession();
            if (diskPartProcess != null)
            {
                diskPartProcess.StandardInput.WriteLine("list disk");
                // Without "exit", diskpart keeps reading commands and EndSession's WaitForExit
                // would not return.
                diskPartProcess.StandardInput.WriteLine("exit");
                isSessionOk = (EndSession(diskPartProcess) == 0);
                logger.Debug("DiskPart output: {0}", m_processStdOutput);
                logger.Debug("DiskPart error: {0}", m_processStdError);
                if (isSessionOk && string.IsNullOrEmpty(m_processStdError))
                {
                    // Splitting on both the CR and LF characters with RemoveEmptyEntries drops the
                    // blank pieces, leaving one entry per output line.
                    string[] lines = m_processStdOutput.Split(Environment.NewLine.ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    // Table rows begin only after the dashed separator under the header. Earlier
                    // text is skipped, including the output of StartSession's "help exit" probes,
                    // which stays in the buffer.
                    bool listReached = false;
                    foreach (var line in lines)
                    {
                        if (!listReached)
                        {
                            if (line.StartsWith("  --------"))
                            {
                                listReached = true;
                            }
                        }
                        else
                        {
                            // The next DISKPART prompt marks the end of the table, so nothing
                            // after it is parsed.
                            if (line.StartsWith("DISKPART"))
                            {
                                break;
                            }
                            try
                            {
                                disks.Add(DiskPartDisk.ParseFromString(line));
                            }
                            catch (FormatException)
                            {
                                // A row the parser rejects is logged and skipped, so the list can
                                // hold fewer entries than the table shows.
                                logger.Warn("Diskpart output could not be interpreted as disk entry: {0}", line);
                            }
                        }
                    }
                }
            }
            // isSessionOk is still false both when StartSession returned null and when the exit
            // code was nonzero. Either way the caller gets null, not a partial list.
            if (!isSessionOk) // reset output
            {
                disks = null;
            }
            return disks;
        }

        /// <summary>
        /// Same flow and return rules as ListDisks: null on a failed start or nonzero exit, empty
        /// when stderr has text. Rows are parsed with DiskPartPartition.ParseFromString.
        /// </summary>
        public virtual List<DiskPartPartition> ListPartition(uint diskId)
        {
            bool isSessionOk = false;
            var partitions = new List<DiskPartPartition>();
            IProcessProxy diskPartProcess = StartSession();
            if (diskPartProcess != null)
            {
                // "list partition" works on the selected disk, so this selection must come first
                // in the script.
                diskPartProcess.StandardInput.WriteLine("select disk {0}", diskId);
                diskPartProcess.StandardInput.WriteLine("list partition");
                diskPartProcess.StandardInput.WriteLine("exit");
                isSessionOk = (EndSession(diskPartProcess) == 0);
                logger.Debug("DiskPart output: {0}", m_processStdOutput);
                logger.Debug("DiskPart error: {0}", m_processStdError);
                if (isSessionOk && string.IsNullOrEmpty(m_processStdError))
                {
                    string[] lines = m_processStdOutput.Split(Environment.NewLine.ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    bool listReached = false;
                    foreach (var line in lines)
                    {
                        if (!listReached)
                        {
                            if (line.StartsWith("  --------"))
                            {
                                listReached = true;
                            }
                        }
                        else
                        {
                            if (line.StartsWith("DISKPART"))
                            {
                                break;
                            }
                            try
                            {
                                partitions.Add(DiskPartPartition.ParseFromString(line));
                            }
                            catch (FormatException)
                            {
                                logger.Warn("Diskpart output could not be interpreted as partition entry: {0}", line);
                            }
                        }
                    }
                }
            }
            if (!isSessionOk) // reset output
            {
                partitions = null;
            }
            return partitions;
        }

        /// <summary>
        /// Mounts a specific partition to a letter
        /// </summary>
        /// <param name="diskId">Disk ID</param>
        /// <param name="partitionId">Partition ID</param>
        /// <param name="letter">Desired letter. Leave whitespace for automatic letter selection</param>
        /// <returns></returns>
        public virtual bool MountPartition(uint diskId, uint partitionId, char letter = ' ')
        {
            bool ret = false;
            logger.Info("Mount partition {0} to {1}", partitionId, letter);
            // The check runs in its own diskpart session before this one. StartSession clears the
            // capture fields, so AssertOutput later sees only this session's output.
            if (m_vdiskOnlyProtection && !IsSelectedDiskVirtual(diskId))
            {
                logger.Error("Virtual only disk protection prevented further execution!");
                return false;
            }
            IProcessProxy diskPartProcess = StartSession();
            if (diskPartProcess != null)
            {
                // Letter 'E' gives "assign letter=E". The default space sends a bare "assign",
                // leaving the choice of letter to diskpart.
                string letterString = "assign";
                if (letter != ' ') letterString += $" letter={letter}";
                diskPartProcess.StandardInput.WriteLine("select disk {0}", diskId);
                // Partition commands act on the current selection, so disk then partition are
                // selected before each command.
                diskPartProcess.StandardInput.WriteLine("select partition {0}", partitionId);
                diskPartProcess.StandardInput.WriteLine(letterString);
                diskPartProcess.StandardInput.WriteLine("exit");
                // Success needs exit code 0 from EndSession and an empty error stream. "&=" keeps
                // false once either check fails.
                ret = (EndSession(diskPartProcess) == 0);
                ret &= AssertOutput();
            }
            return ret;
        }

        /// <summary>
        /// Mounts a specific partition to a folder (must be empty, but not the directory root folder)
        /// </summary>
        /// <param name="diskId">Disk ID</param>
        /// <param name="partitionId">Partition ID</param>
        /// <param name="path">Mount path</param>
        /// <returns></returns>
        public virtual bool MountPartition(uint diskId, uint partitionId, string path)
        {
            bool ret = false;
            logger.Info("Mount partition {0} to {1}", partitionId, path);
            if (m_vdiskOnlyProtection && !IsSelectedDiskVirtual(diskId))
            {
                logger.Error("Virtual only disk protection prevented further execution!");
                return false;
            }
            IProcessProxy diskPartProcess = StartSession();
            if (diskPartProcess != null)
            {
                diskPartProcess.StandardInput.WriteLine("select disk {0}", diskId);
                diskPartProcess.StandardInput.WriteLine("select partition {0}", partitionId);
                // SanitizeArgument strips quotes and line breaks from the path before it goes
                // inside the quoted mount= argument.
                diskPartProcess.StandardInput.WriteLine("assign mount=\"{0}\"", SanitizeArgument(path));
                diskPartProcess.StandardInput.WriteLine("exit");
                ret = (EndSession(diskPartProcess) == 0);
                ret &= AssertOutput();
            }
            return ret;
        }

        /// <summary>
        /// Unmounts a partition from a letter
        /// </summary>
        /// <param name="diskId">Disk ID</param>
        /// <param name="partitionId">Partition ID</param>
        /// <param name="letter">Letter to unmount</param>
        /// <returns></returns>
        public virtual bool UnmountPartition(uint diskId, uint partitionId, char letter)
        {
            bool ret = false;
            logger.Info("Unmount partition {0} from {1}", partitionId, letter);
            if (m_vdiskOnlyProtection && !IsSelectedDiskVirtual(diskId))
            {
                logger.Error("Virtual only disk protection prevented further execution!");
                return false;
            }
            IProcessProxy diskPartProcess = StartSession();
            if (diskPartProcess != null)
            {
                diskPartProcess.StandardInput.WriteLine("select disk {0}", diskId);
                diskPartProcess.StandardInput.WriteLine("select partition {0}", partitionId);
                diskPartProcess.StandardInput.WriteLine("remove letter={0}", letter);
                diskPartProcess.StandardInput.WriteLine("exit");
                ret = (EndSession(diskPartProcess) == 0);
                ret &= AssertOutput();
            }
            return ret;
        }

        /// <summary>
        /// Unmounts a partition from a folder
        /// </summary>
        /// <param name="diskId">Disk ID</param>
        /// <param name="partitionId">Partition ID</param>
        /// <param name="path">Mount path. Use final backslash</param>
        /// <returns></returns>
        public virtual bool UnmountPartition(uint diskId, uint partitionId, string path)
        {
            bool ret = false;
            logger.Info("Unmount partition {0} from {1}", partitionId, path);
            if (m_vdiskOnlyProtection && !IsSelectedDiskVirtual(diskId))
            {
                logger.Error("Virtual only disk protection prevented further execution!");
                return false;
            }
            IProcessProxy diskPartProcess = StartSession();
            if (diskPartProcess != null)
            {
                diskPartProcess.StandardInput.WriteLine("select disk {0}", diskId);
                diskPartProcess.StandardInput.WriteLine("select partition {0}", partitionId);
                diskPartProcess.StandardInput.WriteLine("remove mount=\"{0}\"", SanitizeArgument(path));
                diskPartProcess.StandardInput.WriteLine("exit");
                ret = (EndSession(diskPartProcess) == 0);
                ret &= AssertOutput();
            }
            return ret;
        }

        /// <summary>
        /// Sets the active flag on the given partition, with the same guard, session and result
        /// rules as MountPartition.
        /// </summary>
        public virtual bool MarkPartitionActive(uint diskId, uint partitionId)
        {
            bool ret = false;
            logger.Info("Mark partition {0} as active", partitionId);
            if (m_vdiskOnlyProtection && !IsSelectedDiskVirtual(diskId))
            {
                logger.Error("Virtual only disk protection prevented further execution!");
                return false;
            }
            IProcessProxy diskPartProcess = StartSession();
            if (diskPartProcess != null)
            {
                diskPartProcess.StandardInput.WriteLine("select disk {0}", diskId);
                diskPartProcess.StandardInput.WriteLine("select partition {0}", partitionId);
                diskPartProcess.StandardInput.WriteLine("active");
                diskPartProcess.StandardInput.WriteLine("exit");
                ret = (EndSession(diskPartProcess) == 0);
                ret &= AssertOutput();
            }
            return ret;
        }

        /// <summary>
        /// Clears the active flag, with the same guard, session and result rules as
        /// MarkPartitionActive.
        /// </summary>
        public virtual bool MarkPartitionInactive(uint diskId, uint partitionId)
        {
            bool ret = false;
            logger.Info("Mark partition {0} as inactive", partitionId);
            if (m_vdiskOnlyProtection && !IsSelectedDiskVirtual(diskId))
            {
                logger.Error("Virtual only disk protection prevented further execution!");
                return false;
            }
            IProcessProxy diskPartProcess = StartSession();
            if (diskPartProcess != null)
            {
                diskPartProcess.StandardInput.WriteLine("select disk {0}", diskId);
                diskPartProcess.StandardInput.WriteLine("select partition {0}", partitionId);
                diskPartProcess.StandardInput.WriteLine("inactive");
                diskPartProcess.StandardInput.WriteLine("exit");
                ret = (EndSession(diskPartProcess) == 0);
                ret &= AssertOutput();
            }
            return ret;
        }

        public virtual bool FormatPartition(uint diskId, uint partitionId, DiskPartData.FileSystemType type, string label = "", bool quick = false)
        {
            bool ret = false;
            logger.Info("Format partition {0} from disk {1} using fs={2}", partitionId, diskId, type);
            if (m_vdiskOnlyProtection && !IsSelectedDiskVirtual(diskId))
            {
                logger.Error("Virtual only disk protection prevented further execution!");
                return false;
            }
            IProcessProxy diskPartProcess = StartSession();
            if (diskPartProcess != null)
            {
                // The enum member's name is used as the fs= value exactly as written.
                string formatCmd = $"format fs={type.ToString()}";
                // The label is added only when nonempty, and is sanitized and quoted. " quick"
                // always comes last.
                if (!string.IsNullOrEmpty(label)) formatCmd += $" label=\"{SanitizeArgument(label)}\"";
                if (quick) formatCmd += " quick";
                diskPartProcess.StandardInput.WriteLine("select disk {0}", diskId);
                diskPartProcess.StandardInput.WriteLine("select partition {0}", partitionId);
                diskPartProcess.StandardInput.WriteLine(formatCmd);
                diskPartProcess.StandardInput.WriteLine("exit");
                ret = (EndSession(diskPartProcess) == 0);
                ret &= AssertOutput();
            }
            return ret;
        }

        /// <summary>
        /// Creates a partition in MBR format, according to standard disk sector size of 512b
        /// </summary>
        /// <param name="diskId">Disk ID</param>
        /// <param name="sizeInBytes">Size in bytes (will be aligned to 1KB multiplies)</param>
        /// <param name="offsetInBytes">Offset in bytes (will be aligned to 1KB multiplies)</param>
        /// <param name="type">Partition class buffer</param>
        /// <returns>True if successfull, false otherwise</returns>
        public virtual bool CreatePartitionMBR(uint diskId, ulong sizeInBytes, ulong offsetInBytes, DiskPartData.MbrPartitionType type)
        {
            bool ret = false;
            // Enum.IsDefined rejects numbers cast to the enum that match no member. Such a value
            // returns false without starting diskpart.
            if (Enum.IsDefined(typeof(DiskPartData.MbrPartitionType), type))
            {
                // The value is sent as two uppercase hex digits: 7 becomes "07" and 175 becomes
                // "AF".
                string id = $"{(byte)type:X2}";
                ret = CreatePartition(diskId, sizeInBytes, offsetInBytes, id);
            }
            else
            {
                logger.Error("Unrecognized partition type: {0}", type);
            }
            return ret;
        }

        /// <summary>
        /// Creates a partition in MBR format, according to standard disk sector size of 512b
        /// </summary>
        /// <param name="diskId">Disk ID</param>
        /// <param name="sizeInBytes">Size in bytes (will be aligned to 1KB multiplies)</param>
        /// <param name="offsetInBytes">Offset in bytes (will be aligned to 1KB multiplies)</param>
        /// <param name="type">Hexa buffer type of the partition</param>
        /// <returns>True if successfull, false otherwise</returns>
        public virtual bool CreatePartitionMBR(uint diskId, ulong sizeInBytes, ulong offsetInBytes, byte type)
        {
            // Any byte is accepted here without validation, formatted the same way: 0x0C becomes
            // "0C".
            string id = $"{type:X2}";
            return CreatePartition(diskId, sizeInBytes, offsetInBytes, id);
        }

        /// <summary>
        /// Creates a partition in GPT format, according to standard disk sector size of 512b
        /// </summary>
        /// <param name="diskId">Disk ID</param>
        /// <param name="sizeInBytes">Size in bytes (will be aligned to 1KB multiplies)</param>
        /// <param name="offsetInBytes">Offset in bytes (will be aligned to 1KB multiplies)</param>
        /// <param name="type">Partition class buffer</param>
        /// <returns>True if successfull, false otherwise</returns>
        public virtual bool CreatePartitionGPT(uint diskId, ulong sizeInBytes, ulong offsetInBytes, DiskPartData.GptPartitionType type)
        {
            bool ret = false;
            if (GptTypeToGuid.ContainsKey(type) == true)
            {
                // Guid.ToString yields the lowercase, hyphenated 36-character form.
                string id = GptTypeToGuid[type].ToString();
                ret = CreatePartition(diskId, sizeInBytes, offsetInBytes, id);
            }
            else
            {
                logger.Error("Unrecognized partition type: {0}", type);
            }
            return ret;
        }

        /// <summary>
        /// Creates a partition in GPT format, according to standard disk sector size of 512b
        /// </summary>
        /// <param name="diskId">Disk ID</param>
        /// <param name="sizeInBytes">Size in bytes (will be aligned to 1KB multiplies)</param>
        /// <param name="offsetInBytes">Offset in bytes (will be aligned to 1KB multiplies)</param>
        /// <param name="type">GPT partition type GUID buffer</param>
        /// <returns>True if successfull, false otherwise</returns>
        public virtual bool CreatePartitionGPT(uint diskId, ulong sizeInBytes, ulong offsetInBytes, string type)
        {
            bool ret = false;
            try
            {
                // Guid.Parse only validates and its result is discarded, so the caller's string is
                // sent unchanged. A form it accepts, such as one in braces, reaches diskpart as
                // written. A null or malformed string throws, is logged, and returns false.
                Guid.Parse(type);
                ret = CreatePartition(diskId, sizeInBytes, offsetInBytes, type);
            }
            catch (Exception)
            {
                logger.Error("Unrecognized GPT partition type: {0}", type);
            }
            return ret;
        }

        /// <summary>
        /// Creates a partition in either MBR or GPT format, according to standard disk sector size of 512b
        /// </summary>
        /// <param name="diskId">Disk ID</param>
        /// <param name="sizeInBytes">Size in bytes (will be aligned to 1KB multiplies)</param>
        /// <param name="offsetInBytes">Offset in bytes (will be aligned to 1KB multiplies)</param>
        /// <param name="id">String buffer type of the partition</param>
        /// <returns>True if successfull, false otherwise</returns>
        public virtual bool CreatePartition(uint diskId, ulong sizeInBytes, ulong offsetInBytes, string id)
        {
            bool ret = false;
            logger.Info("Create partition on disk {0} [size = {1}, offset = {2}, id = {3}]",
                diskId, sizeInBytes, offsetInBytes, id);
            if (m_vdiskOnlyProtection && !IsSelectedDiskVirtual(diskId))
            {
                logger.Error("Virtual only disk protection prevented further execution!");
                return false;
            }
            IProcessProxy diskPartProcess = StartSession();
            if (diskPartProcess != null)
            {
                // Size is sent in whole megabytes and offset in whole kilobytes, both truncated by
                // integer division. 1,610,612,736 bytes gives size=1536, an offset of 1,048,576
                // bytes gives offset=1024, and any size under 1,048,576 bytes gives size=0.
                ulong partitionSizeInMB = sizeInBytes / 1024 / 1024;
                ulong partitionOffsetInKB = offsetInBytes / 1024;
                // The partition is always created as primary.
                string createCmd = $"create partition primary size={partitionSizeInMB} offset={partitionOffsetInKB}";
                // The id is appended unquoted and without sanitizing.
                if (!string.IsNullOrEmpty(id)) createCmd += $" id={id}";
                diskPartProcess.StandardInput.WriteLine("select disk {0}", diskId);
                diskPartProcess.StandardInput.WriteLine(createCmd);
                diskPartProcess.StandardInput.WriteLine("exit");
                ret = (EndSession(diskPartProcess) == 0);
                ret &= AssertOutput();
            }
            return ret;
        }

        /// <summary>
        /// Deletes a partition from a disk
        /// </summary>
        /// <param name="diskId">Disk ID</param>
        /// <param name="partitionId">Partition ID</param>
        /// <returns>True if successfull, false otherwise</returns>
        public virtual bool DeletePartition(uint diskId, uint partitionId)
        {
            bool ret = false;
            logger.Info("Delete partition {0} from disk {1}", partitionId, diskId);
            if (m_vdiskOnlyProtection && !IsSelectedDiskVirtual(diskId))
            {
                logger.Error("Virtual only disk protection prevented further execution!");
                return false;
            }
            IProcessProxy diskPartProcess = StartSession();
            if (diskPartProcess != null)
            {
                diskPartProcess.StandardInput.WriteLine("select disk {0}", diskId);
                diskPartProcess.StandardInput.WriteLine("select partition {0}", partitionId);
                diskPartProcess.StandardInput.WriteLine("delete partition override");
                diskPartProcess.StandardInput.WriteLine("exit");
                ret = (EndSession(diskPartProcess) == 0);
                ret &= AssertOutput();
            }
            return ret;
        }

        /// <summary>
        /// Cleans a disk, removing all partitions and entries from the MBR 
        /// </summary>
        /// <param name="diskId">Disk ID</param>
        /// <returns>True if successfull, false otherwise</returns>
        public virtual bool CleanDisk(uint diskId)
        {
            bool ret = false;
            logger.Info("Clean disk {0}", diskId);
            if (m_vdiskOnlyProtection && !IsSelectedDiskVirtual(diskId))
            {
                logger.Error("Virtual only disk protection prevented further execution!");
                return false;
            }
            IProcessProxy diskPartProcess = StartSession();
            if (diskPartProcess != null)
            {
                diskPartProcess.StandardInput.WriteLine("select disk {0}", diskId);
                // "clean" acts on the whole selected disk, so no partition is selected.
                diskPartProcess.StandardInput.WriteLine("clean");
                diskPartProcess.StandardInput.WriteLine("exit");
                ret = (EndSession(diskPartProcess) == 0);
                ret &= AssertOutput();
            }
            return ret;
        }

        /// <summary>
        /// Converts the newly added disk to the selected type
        /// </summary>
        /// <param name="diskId">Disk ID</param>
        /// <param name="type">Type of conversion</param>
        /// <returns>True if successfull, false otherwise</returns>
        public virtual bool InitializeType(uint diskId, DiskPartData.DiskType type)
        {
            bool ret = false;
            logger.Info("Converting disk {0} type to {1}", diskId, type.ToString());
            if (m_vdiskOnlyProtection && !IsSelectedDiskVirtual(diskId))
            {
                logger.Error("Virtual only disk protection prevented further execution!");
                return false;
            }
            // Only GPT and MBR produce a command. Any other DiskType returns false, after the
            // protection check but before any conversion session.
            string convertCmd = string.Empty;
            if (type == DiskPartData.DiskType.GPT)
            {
                convertCmd = "GPT";
            }
            else if (type == DiskPartData.DiskType.MBR)
            {
                convertCmd = "MBR";
            }
            if (!String.IsNullOrEmpty(convertCmd))
            {
                IProcessProxy diskPartProcess = StartSession();
                if (diskPartProcess != null)
                {
                    diskPartProcess.StandardInput.WriteLine("select disk {0}", diskId);
                    diskPartProcess.StandardInput.WriteLine("convert {0}", convertCmd);
                    diskPartProcess.StandardInput.WriteLine("exit");
                    ret = (EndSession(diskPartProcess) == 0);
                    ret &= AssertOutput();
                }
            }
            return ret;
        }

        /// <summary>
        /// Creates a file-backed virtual disk. No protection check applies, because it names a file
        /// rather than a disk number.
        /// </summary>
        public bool CreateVirtualDisk(string vhdFile, ulong sizeInBytes)
        {
            bool retval = false;
            logger.Info("Create virtual disk {0} with size {1} bytes", vhdFile, sizeInBytes);
            IProcessProxy diskPartProcess = StartSession();
            if (diskPartProcess != null)
            {
                // The maximum size is truncated to whole megabytes: 10,737,418,240 bytes gives
                // maximum=10240, and under 1,048,576 bytes gives 0.
                ulong vhdSizeInMB = (sizeInBytes / 1024 / 1024);
                diskPartProcess.StandardInput.WriteLine("create vdisk file=\"{0}\" maximum={1}", SanitizeArgument(vhdFile), vhdSizeInMB);
                diskPartProcess.StandardInput.WriteLine("exit");
                retval = (EndSession(diskPartProcess) == 0);
                retval &= AssertOutput();
            }
            return retval;
        }

        public bool AttachVirtualDisk(string vhdFile)
        {
            bool retval = false;
            logger.Info("Attach virtual disk {0}", vhdFile);
            IProcessProxy diskPartProcess = StartSession();
            if (diskPartProcess != null)
            {
                // The file path selects the virtual disk that "attach vdisk" then acts on. The
                // path is sanitized because it sits inside quotes.
                diskPartProcess.StandardInput.WriteLine("select vdisk file=\"{0}\"", SanitizeArgument(vhdFile));
                diskPartProcess.StandardInput.WriteLine("attach vdisk");
                diskPartProcess.StandardInput.WriteLine("exit");
                retval = (EndSession(diskPartProcess) == 0);
                retval &= AssertOutput();
            }
            return retval;
        }

        public bool DetachVirtualDisk(string vhdFile)
        {
            bool retval = false;
            logger.Info("Detach virtual disk {0}", vhdFile);
            IProcessProxy diskPartProcess = StartSession();
            if (diskPartProcess != null)
            {
                // The file is selected the same way as in AttachVirtualDisk before "detach vdisk".
                diskPartProcess.StandardInput.WriteLine("select vdisk file=\"{0}\"", SanitizeArgument(vhdFile));
                diskPartProcess.StandardInput.WriteLine("detach vdisk");
                diskPartProcess.StandardInput.WriteLine("exit");
                retval = (EndSession(diskPartProcess) == 0);
                retval &= AssertOutput();
            }
            return retval;
        }

        /// <summary>
        /// Deletes only the file and runs no diskpart session, so nothing is detached first. A
        /// missing file does not make File.Delete throw and returns true. Any exception is logged
        /// and returns false.
        /// </summary>
        public bool RemoveVirtualDisk(string vhdFile)
        {
            bool retval = false;
            logger.Info("Remove virtual disk {0}", vhdFile);
            try
            {
                File.Delete(vhdFile);
                retval = true;
            }
            catch (Exception ex)
            {
                logger.Error("Unable to remove virtual disk file {0}: {1}", vhdFile, ex.Message);
            }
            return retval;
        }

        /// <summary>
        /// Checks if selected disk is virtual. Uses diskpart detail disk to check.
        /// </summary>
        /// <param name="diskId">ID of disk to check type</param>
        /// <returns>True if selected disk is virtual, false otherwise.</returns>
        private bool IsSelectedDiskVirtual(uint diskId)
        {
            bool ret = false;
            IProcessProxy diskPartProcess = StartSession();
            if (diskPartProcess != null)
            {
                diskPartProcess.StandardInput.WriteLine("select disk {0}", diskId);
                diskPartProcess.StandardInput.WriteLine("detail disk");
                diskPartProcess.StandardInput.WriteLine("exit");
                if (EndSession(diskPartProcess) != 0)
                {
                    ret = false;
                }
                logger.Debug("DiskPart output: {0}", m_processStdOutput);
                logger.Debug("DiskPart error: {0}", m_processStdError);
                if (string.IsNullOrEmpty(m_processStdError))
                {
                    if (m_processStdOutput.Contains(string.Format("Disk {0} is now the selected disk.", diskId)))
                    {
                        if (m_processStdOutput.Contains("Virtual Disk"))
                        {
                            ret = true;
                        }
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Removes CR, LF and double quotes, so a value inside a quoted diskpart argument can
        /// neither close the quotes nor start another command line. C:\a"b becomes C:\ab. A null
        /// value returns null.
        /// </summary>
        private static string SanitizeArgument(string value)
        {
            return value?.Replace("\r", string.Empty).Replace("\n", string.Empty).Replace("\"", string.Empty);
        }

        /// <summary>
        /// Starts the process with no window and all three streams redirected, then waits until
        /// diskpart answers before handing it back. Returns null on any failure, and every caller
        /// checks for that before writing commands.
        /// </summary>
        private IProcessProxy StartSession()
        {
            IProcessProxy diskPartProcess = null;
            // Cleared here so each operation's fields hold only its own session's text.
            m_processStdOutput = string.Empty;
            m_processStdError = string.Empty;
            try
            {
                diskPartProcess = (IProcessProxy)Activator.CreateInstance(m_processClassType);
                diskPartProcess.StartInfo.CreateNoWindow = true;
                diskPartProcess.StartInfo.UseShellExecute = false;
                diskPartProcess.StartInfo.RedirectStandardInput = true;
                diskPartProcess.StartInfo.RedirectStandardOutput = true;
                diskPartProcess.StartInfo.RedirectStandardError = true;
                diskPartProcess.StartInfo.FileName = m_diskPartExecPath;
                diskPartProcess.Start();
                diskPartProcess.BeginOutputReadLine();
                diskPartProcess.OutputDataReceived += (object sender, DataReceivedEventArgs args) =>
                {
                    // Lines arrive asynchronously through these handlers and are appended with a
                    // line break each.
                    m_processStdOutput += args.Data + Environment.NewLine;
                };
                diskPartProcess.BeginErrorReadLine();
                diskPartProcess.ErrorDataReceived += (object sender, DataReceivedEventArgs args) =>
                {
                    m_processStdError += args.Data + Environment.NewLine;
                };
                // Readiness probe: "help exit" is sent every 500 ms until output contains "EXIT".
                // On the 60th attempt, about 30 seconds in, it throws. The catch then logs and
                // returns null.
                int tries = 0;
                do
                {
                    diskPartProcess.StandardInput.WriteLine("help exit");
                    Task.Delay(500).Wait();
                    if (++tries == 60)
                    {
                        throw new Exception("DiskPart is unresponsive");
                    }
                } while (m_processStdOutput.Contains("EXIT") == false);
            }
            catch (Exception ex)
            {
                diskPartProcess.Close();
                diskPartProcess = null;
                logger.Error("Unable to start diskpart IProcessProxy: {0}", ex.Message);
            }
            return diskPartProcess;
        }

        /// <summary>
        /// Blocks until the process exits and always closes it. Returns the exit code, or -1 if
        /// waiting or reading the code throws.
        /// </summary>
        private int EndSession(IProcessProxy diskPartProcess)
        {
            int retval = -1;
            try
            {
                diskPartProcess.WaitForExit();
                retval = diskPartProcess.ExitCode;
                logger.Debug("DiskPart IProcessProxy finished with code {0}", retval);
                // A redirected stream ends with one event whose Data is null, and the handler
                // still appends a line break for it. Trimming turns an unused error stream back
                // into an empty string, which the IsNullOrEmpty checks rely on.
                m_processStdOutput = m_processStdOutput.TrimEnd(Environment.NewLine.ToCharArray());
                m_processStdError = m_processStdError.TrimEnd(Environment.NewLine.ToCharArray());
            }
            catch (Exception ex)
            {
                logger.Error("Unable to finish diskpart IProcessProxy: {0}", ex.Message);
            }
            finally
            {
                diskPartProcess.Close();
                diskPartProcess = null;
            }
            // Every session then waits a fixed five seconds. A guarded operation runs two
            // sessions, so it takes at least ten seconds plus diskpart's own time.
            Task.Delay(5000).Wait();
            return retval;
        }

        /// <summary>
        /// Returns true only when the trimmed error stream is empty. Both buffers are logged on
        /// every call, the error buffer at error level even when it is empty.
        /// </summary>
        private bool AssertOutput()
        {
            bool retval = false;
            logger.Info("DiskPart output: {0}", m_processStdOutput);
            logger.Error("DiskPart error: {0}", m_processStdError);
            if (string.IsNullOrEmpty(m_processStdError))
            {
                retval = true;
            }
            else
            {
                logger.Error("DiskPart session failed");
            }
            return retval;
        }
    }
}
