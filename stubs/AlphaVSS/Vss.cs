// Stand-in for AlphaVSS (Alphaleonis.Win32.Vss): only the members ShadowCopyDriver calls. A
// snapshot of a volume exposes that volume's folder at the mount path, as a link made through the
// AlphaFS stand-in; it is not a frozen copy. Snapshots last for the process, so QuerySnapshots and
// DeleteSnapshot find them from any backup components object.
using System;
using System.Collections.Generic;
using System.Linq;
using Directory = Alphaleonis.Win32.Filesystem.Directory;

namespace Alphaleonis.Win32.Vss
{
    public enum VssSnapshotContext
    {
        Backup = 0,
        AppRollback = 9,
    }

    public enum VssBackupType
    {
        Full = 1,
    }

    [Flags]
    public enum VssVolumeSnapshotAttributes
    {
        ExposedLocally = 0x00040000,
    }

    public class VssSnapshotProperties
    {
        public Guid SnapshotId { get; internal set; }

        public Guid SnapshotSetId { get; internal set; }

        public string OriginalVolumeName { get; internal set; }

        /// <summary>
        /// The snapshot's device, such as \\?\GLOBALROOT\Device\HarddiskVolumeShadowCopy1.
        /// </summary>
        public string SnapshotDeviceObject { get; internal set; }

        /// <summary>
        /// The folder the snapshot is exposed at, and the same with a final backslash; null when
        /// not exposed.
        /// </summary>
        public string ExposedName { get; internal set; }

        public string ExposedPath { get; internal set; }

        internal bool Created { get; set; }
    }

    public interface IVssBackupComponents : IDisposable
    {
        void InitializeForBackup(string bcDocumentXml);
        void SetContext(VssSnapshotContext context);
        void GatherWriterMetadata();
        void SetBackupState(bool selectComponents, bool backupBootableSystemState, VssBackupType backupType, bool partialFileSupport);
        Guid StartSnapshotSet();
        Guid AddToSnapshotSet(string volumeName);
        void PrepareForBackup();
        void DoSnapshotSet();
        VssSnapshotProperties GetSnapshotProperties(Guid snapshotId);
        string ExposeSnapshot(Guid snapshotId, string pathFromRoot, VssVolumeSnapshotAttributes attributes, string expose);
        void AbortBackup();
        IEnumerable<VssSnapshotProperties> QuerySnapshots();
        void DeleteSnapshot(Guid snapshotId, bool forceDelete);
    }

    public interface IVssImplementation
    {
        IVssBackupComponents CreateVssBackupComponents();
    }

    public static class VssUtils
    {
        public static IVssImplementation LoadImplementation()
        {
            return new VssImplementation();
        }
    }

    internal class VssImplementation : IVssImplementation
    {
        public IVssBackupComponents CreateVssBackupComponents()
        {
            return new VssBackupComponents();
        }
    }

    internal class VssBackupComponents : IVssBackupComponents
    {
        /// <summary>
        /// Every snapshot of the process, created or still being set up.
        /// </summary>
        private static readonly List<VssSnapshotProperties> s_snapshots = new List<VssSnapshotProperties>();
        private static int s_deviceNumber;

        private Guid m_snapshotSetId = Guid.Empty;

        public void InitializeForBackup(string bcDocumentXml)
        {
        }

        public void SetContext(VssSnapshotContext context)
        {
        }

        public void GatherWriterMetadata()
        {
        }

        public void SetBackupState(bool selectComponents, bool backupBootableSystemState, VssBackupType backupType, bool partialFileSupport)
        {
        }

        public Guid StartSnapshotSet()
        {
            m_snapshotSetId = Guid.NewGuid();
            return m_snapshotSetId;
        }

        public Guid AddToSnapshotSet(string volumeName)
        {
            if (m_snapshotSetId == Guid.Empty)
            {
                throw new InvalidOperationException("No snapshot set was started");
            }
            if (!Directory.Exists(volumeName))
            {
                throw new ArgumentException("The volume is not available: " + volumeName);
            }
            var snapshot = new VssSnapshotProperties { SnapshotId = Guid.NewGuid(), SnapshotSetId = m_snapshotSetId, OriginalVolumeName = volumeName };
            lock (s_snapshots)
            {
                s_snapshots.Add(snapshot);
            }
            return snapshot.SnapshotId;
        }

        public void PrepareForBackup()
        {
        }

        public void DoSnapshotSet()
        {
            lock (s_snapshots)
            {
                foreach (VssSnapshotProperties snapshot in s_snapshots.Where(s => s.SnapshotSetId == m_snapshotSetId && !s.Created))
                {
                    snapshot.Created = true;
                    snapshot.SnapshotDeviceObject = @"\\?\GLOBALROOT\Device\HarddiskVolumeShadowCopy" + ++s_deviceNumber;
                }
            }
        }

        public VssSnapshotProperties GetSnapshotProperties(Guid snapshotId)
        {
            lock (s_snapshots)
            {
                return s_snapshots.Single(s => s.SnapshotId == snapshotId && s.Created);
            }
        }

        /// <summary>
        /// Exposes the snapshot at an existing empty folder.
        /// </summary>
        public string ExposeSnapshot(Guid snapshotId, string pathFromRoot, VssVolumeSnapshotAttributes attributes, string expose)
        {
            VssSnapshotProperties snapshot = GetSnapshotProperties(snapshotId);
            Directory.Delete(expose);
            Directory.CreateSymbolicLink(expose, snapshot.OriginalVolumeName, Filesystem.PathFormat.FullPath);
            snapshot.ExposedName = expose;
            snapshot.ExposedPath = expose + @"\";
            return expose;
        }

        /// <summary>
        /// Drops the snapshots of the set that were not made yet.
        /// </summary>
        public void AbortBackup()
        {
            lock (s_snapshots)
            {
                s_snapshots.RemoveAll(s => s.SnapshotSetId == m_snapshotSetId && !s.Created);
            }
        }

        public IEnumerable<VssSnapshotProperties> QuerySnapshots()
        {
            lock (s_snapshots)
            {
                return s_snapshots.Where(s => s.Created).ToList();
            }
        }

        /// <summary>
        /// Deletes a snapshot; an exposed one leaves its folder empty, as it was before.
        /// </summary>
        public void DeleteSnapshot(Guid snapshotId, bool forceDelete)
        {
            VssSnapshotProperties snapshot = GetSnapshotProperties(snapshotId);
            if (snapshot.ExposedName != null)
            {
                Directory.Delete(snapshot.ExposedName);
                Directory.CreateDirectory(snapshot.ExposedName);
            }
            lock (s_snapshots)
            {
                s_snapshots.Remove(snapshot);
            }
        }

        public void Dispose()
        {
        }
    }
}
