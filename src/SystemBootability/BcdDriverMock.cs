/*
 * Stands in for the BCD driver: each override only logs its arguments at Info level and reports
 * success, so callers carry on as if the boot store had been generated, updated or exported while
 * nothing is written.
 */
using NLog;
using System.Diagnostics.CodeAnalysis;

namespace SystemMigrator.SystemBootability
{
    [ExcludeFromCodeCoverage]
    public class BcdDriverMock : BcdDriver
    {
        private static Logger logger = LogManager.GetCurrentClassLogger();

        public BcdDriverMock()
        {
            // Logged at Warn when the mock is constructed, so a run that uses it shows up in the
            // log.
            logger.Warn("BCD DRIVER MOCKED");
        }

        public override bool GenerateDefaultBcdStore(char bootVolume, BcdFirmwareType firmwareType = BcdFirmwareType.DEFAULT)
        {
            logger.Info("GenerateDefaultBcdStore mock [{0}, {1}]", bootVolume, firmwareType);
            // The result is true whatever bootVolume and firmwareType are.
            return true;
        }

        public override bool UpdateBcdSystemPartition(uint systemDiskId, uint systemPartitionId, string storePath = null)
        {
            logger.Info("UpdateBcdSystemPartition mock [{0}, {1}, {2}]", systemDiskId, systemPartitionId, storePath);
            return true;
        }

        public override bool SetBcdStoreProperty(string id, string property, string value, string storePath = null)
        {
            logger.Info("SetBcdStoreProperty mock [{0}, {1}, {2}, {3}]", id, property, value, storePath);
            return true;
        }

        public override bool ExportSystemBcdStore(string exportPath)
        {
            logger.Info("ExportSystemBcdStore mock [{0}]", exportPath);
            return true;
        }
    }
}
