/*
 * Reads SMART data for a drive, either one attribute by its byte id or all attributes keyed by
 * int, and starts a short self-test. Each call identifies the drive by both a numeric id and a
 * disk instance name.
 */
using System.Collections.Generic;

namespace SystemMigrator.Smart
{
    public interface ISmartDataService
    {
        bool ExecuteSmartShortSelfTest(uint driveId, string targetDiskInstanceName);

        SmartAttribute GetSmartAttribute(uint driveId, string requestedDiskInstanceName, byte attributeId);

        Dictionary<int, SmartAttribute> GetSmartData(uint driveId, string requestedDiskInstanceName);
    }
}
