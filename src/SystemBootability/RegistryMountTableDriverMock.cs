/*
 * Replaces the registry mount table driver without reading or writing any hive: each override logs
 * its call and reports success, and none calls the base class, so m_hive stays null.
 */
using NLog;
using System;
using System.Diagnostics.CodeAnalysis;

namespace SystemMigrator.SystemBootability
{
    [ExcludeFromCodeCoverage]
    class RegistryMountTableDriverMock : RegistryMountTableDriver
    {
        private static Logger logger = LogManager.GetCurrentClassLogger();

        public RegistryMountTableDriverMock()
        {
            logger.Warn("REGISTRY MOUNT TABLE DRIVER MOCKED");
        }

        public override bool LoadHive(string hivePath)
        {
            logger.Info("LoadHive {0}", hivePath);
            return true;
        }

        public override bool ClearSystemMountTable(out uint entriesFound, out uint entriesRemoved)
        {
            logger.Info("ClearSystemMountTable");
            // Fixed counts of seven found and seven removed are reported regardless of any real
            // table.
            entriesFound = 7;
            entriesRemoved = 7;
            return true;
        }

        public override bool MountSystemDriveGPT(Guid systemVolumeName)
        {
            logger.Info("MountSystemDriveGPT {0}", systemVolumeName.ToString());
            return true;
        }

        public override bool SaveHive()
        {
            logger.Info("SaveHive");
            return true;
        }

        public override void CloseHive()
        {
            // Only logs; the inherited Dispose calls this override, so disposing the mock closes
            // nothing.
            logger.Info("CloseHive");
        }
    }
}
