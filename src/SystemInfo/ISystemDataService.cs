/*
 * Exposes the disk data, keyed by uint disk id, and a system report, each with its own reload
 * method. It also mounts or unmounts volumes by mount point, maps a disk id to a device instance
 * path, and pairs a start/stop watcher with SystemConfigChangedEvent.
 */
using System;
using System.Collections.Generic;

namespace SystemMigrator.SystemInfo
{
    # region Public interface

    public interface ISystemDataService
    {
        # region -> Events

        event EventHandler SystemConfigChangedEvent;

        # endregion

        # region -> Functions

        bool StartSystemWatcher();

        void StopSystemWatcher();

        void MountVolume(string mountPoint, string volumeGuid);

        void UnmountVolume(string mountPoint);

        string DiskIdToDeviceInstancePath(uint id);

        void ReloadDiskData();

        void ReloadSystemReport();

        Dictionary<uint, Disk> DiskData();

        SystemReport SystemReport();

        # endregion
    }

    # endregion
}
