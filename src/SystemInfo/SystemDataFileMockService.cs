/*
 * Serves disk layout data read from XML files written by DataContractSerializer. AddDisk registers
 * files, ReloadDiskData rebuilds the in-memory map of disks from them under a lock, and DiskData
 * hands out copies of that map. A FileSystemWatcher on the last added file's directory raises
 * SystemConfigChangedEvent when a registered file changes, but nothing reloads by itself:
 * listeners must call ReloadDiskData. The expected order is AddDisk, then ReloadDiskData and
 * StartSystemWatcher.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using SystemMigrator.SystemInfo;
using System.Xml;
using System.Runtime.Serialization;
using NLog;

namespace SystemMigrator.SystemInfo
{
    public class SystemDataFileMockService : ISystemDataService
    {
        private static Logger logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Disks keyed by Id, read and rebuilt only under m_systemDataAccessLock.
        /// </summary>
        private Dictionary<uint, Disk> m_diskData;
        private List<String> m_systemDataFileMocks;
        private object m_systemDataAccessLock;
        private FileSystemWatcher m_watcher;

        public SystemDataFileMockService()
        {
            m_systemDataFileMocks = new List<string>();
            m_diskData = new Dictionary<uint, Disk>();
            m_systemDataAccessLock = new object();

            m_watcher = new FileSystemWatcher();
            m_watcher.Changed += OnSystemFileMockChanged;
            // Only .txt files raise events, so a registered file with another extension is never
            // reported as changed.
            m_watcher.Filter = "*.txt";
            m_watcher.NotifyFilter = NotifyFilters.FileName | NotifyFilters.LastWrite;
        }

        public event EventHandler SystemConfigChangedEvent;


        /// <summary>
        /// Writes disk as indented XML, using its runtime type. A failure while writing returns
        /// false, but an error opening the file is outside the try block and propagates.
        /// FileMode.Create truncates an existing file first.
        /// </summary>
        public static Boolean SerializeDisk(Disk disk, String filepath)
        {
            Boolean result = true;
            using (FileStream fs = new FileStream(filepath, FileMode.Create))
            {
                try
                {
                    XmlWriterSettings settings = new XmlWriterSettings();
                    settings.Indent = true;
                    XmlWriter writer = XmlWriter.Create(fs, settings);
                    DataContractSerializer serializer = new DataContractSerializer(disk.GetType());
                    serializer.WriteObject(writer, disk);

                    // Closing the writer flushes its buffer into the stream before the using block
                    // disposes it; without this the file could end up incomplete.
                    writer.Close();
                }
                catch
                {
                    result = false;
                }
            }
            return result;
        }


        public Boolean AddDisk(String filepath)
        {
            Boolean result = false;
            if (File.Exists(filepath))
            {
                m_systemDataFileMocks.Add(filepath);
                // The watcher follows one directory, so each call moves it to this file's folder,
                // and changes to files added earlier in other folders go unseen.
                m_watcher.Path = Path.GetDirectoryName(filepath);
                result = true;
                logger.Info("Disk file mock was added");

            }
            else
            {
                logger.Error("Unable to add disk as specified path does not exist: {0}", filepath);
            }
            return result;
        }

        public string DiskIdToDeviceInstancePath(uint id)
        {
            string result = String.Empty;
            lock (m_systemDataAccessLock)
            {
                if (m_diskData.ContainsKey(id))
                {
                    result = m_diskData[id].DeviceInstancePath;
                }
            }
            return result;
        }


        public void ReloadDiskData()
        {
            lock (m_systemDataAccessLock)
            {
                logger.Info("Reloading system data (disk and partitions layout)...");
                m_diskData.Clear();
                // Any failure for one file (missing, unreadable XML, or a disk whose Id is already
                // loaded) is swallowed and that file skipped. For example, two files with Id 0
                // leave one disk and log a count of 1.
                foreach (String filepath in m_systemDataFileMocks)
                {
                    try
                    {
                        logger.Debug("Loading disk info from file: {0}", filepath);
                        using (FileStream fs = new FileStream(filepath, FileMode.Open))
                        {
                            DataContractSerializer serializer = new DataContractSerializer(typeof(Disk));
                            Disk disk = (Disk)serializer.ReadObject(fs);
                            m_diskData.Add(disk.Id, disk);
                            logger.Debug(disk.ToString());
                        }
                    }
                    catch
                    {
                    }
                }
                logger.Info("Completed. {0} disk(s) detected.", m_diskData.Count);
            }
        }

        /// <summary>
        /// Needs AddDisk first, since the watcher path is set there. Returns whether watching is
        /// now on.
        /// </summary>
        public Boolean StartSystemWatcher()
        {
            if (!String.IsNullOrEmpty(m_watcher.Path))
            {
                m_watcher.EnableRaisingEvents = true;
            }
            else
            {
                logger.Error("Unable to start system watcher as no data source was added");
            }
            return m_watcher.EnableRaisingEvents;
        }

        public void StopSystemWatcher()
        {
            m_watcher.EnableRaisingEvents = false;
        }


        public void MountVolume(string mountPoint, string volumeGuid)
        {
        }
        public void UnmountVolume(string mountPoint)
        {
        }


        /// <summary>
        /// The mock has no report source: the report stays the default one.
        /// </summary>
        public void ReloadSystemReport()
        {
        }

        public SystemReport SystemReport()
        {
            return new SystemReport();
        }

        /// <summary>
        /// Copies the map under the lock so callers can change it freely, though the Disk objects
        /// inside are the same instances the service holds.
        /// </summary>
        public Dictionary<uint, Disk> DiskData()
        {
            Dictionary<uint, Disk> disk;
            lock (m_systemDataAccessLock)
            {
                disk = new Dictionary<uint, Disk>(m_diskData);
            }
            return disk;
        }


        private void OnSystemFileMockChanged(object sender, FileSystemEventArgs e)
        {
            // Compares e.FullPath as a plain, case-sensitive string with the registered paths, so
            // a path registered in another form does not match.
            if (m_systemDataFileMocks.Contains(e.FullPath))
            {
                logger.Info("System configuration changed, notyfing listeners...");
                SystemConfigChangedEvent?.Invoke(this, new EventArgs());
            }
        }



    }
}
