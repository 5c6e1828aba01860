/*
 * Converts fields of an NVMe health information log into SmartAttribute values, so NVMe drives can
 * be reported under the same attribute ids as other SMART data. There is one static method per
 * attribute. Each creates a new SmartAttribute, sets its Id and fills VendorData with a raw or
 * derived value.
 */
using NLog;
using SystemMigrator.Utils;
using static SystemMigrator.Utils.WinApi.DiskApi;
using System;

namespace SystemMigrator.Smart.NVME
{
    internal static class NvmeSmartConverter
    {
        private static Logger logger = LogManager.GetCurrentClassLogger();

        public static SmartAttribute Temperature(NVME_HEALTH_INFO_LOG nvmeHealthInfo)
        {
            // The two bytes form a little-endian temperature in kelvin. For example, bytes 0x3C
            // and 0x01 give 316 - 273 = 43 °C. Only the low byte of the result is stored.
            int temp = ((nvmeHealthInfo.Temperature[1] << 8) | nvmeHealthInfo.Temperature[0]) - 273;

            SmartAttribute attr = new SmartAttribute();
            attr.Id = 194;
            attr.VendorData[0] = (byte)temp;

            return attr;
        }

        public static SmartAttribute LifeRemaining(NVME_HEALTH_INFO_LOG nvmeHealthInfo)
        {
            logger.Debug(@"Percentage used {0}", nvmeHealthInfo.PercentageUsed);

            SmartAttribute attr = new SmartAttribute();
            attr.Id = 231;
            // Remaining life is 100 minus the percentage used, floored at 0 because the used
            // figure can exceed 100. For example, 7 gives 93 and 120 gives 0.
            attr.VendorData[0] = (byte)Math.Max(100 - nvmeHealthInfo.PercentageUsed, 0);

            return attr;
        }

        public static SmartAttribute PowerOnHours(NVME_HEALTH_INFO_LOG nvmeHealthInfo)
        {
            SmartAttribute attr = new SmartAttribute();
            attr.Id = 9;
            // Only as many leading bytes of the counter as VendorData holds are copied, in their
            // original order.
            Array.Copy(nvmeHealthInfo.PowerOnHours, attr.VendorData, attr.VendorData.Length);

            return attr;
        }

        public static SmartAttribute PowerOnCycles(NVME_HEALTH_INFO_LOG nvmeHealthInfo)
        {
            SmartAttribute attr = new SmartAttribute();
            attr.Id = 12;
            Array.Copy(nvmeHealthInfo.PowerCycle, attr.VendorData, attr.VendorData.Length);

            return attr;
        }

        public static SmartAttribute BadSectors(NVME_HEALTH_INFO_LOG nvmeHealthInfo)
        {
            logger.Debug(@"Available spare {0}", nvmeHealthInfo.AvailableSpare);

            SmartAttribute attr = new SmartAttribute();
            attr.Id = 5;
            // This stores 100 minus the available spare percentage, so a full spare pool reports 0
            // and 90% spare reports 10.
            attr.VendorData[0] = (byte)Math.Max(100 - nvmeHealthInfo.AvailableSpare, 0);

            return attr;
        }

        public static SmartAttribute TotalLBAWritten(NVME_HEALTH_INFO_LOG nvmeHealthInfo)
        {
            // The data unit count is multiplied by 512 and then divided by 1024 twice, with
            // integer truncation. For example, 2,048,000 units give 1,048,576,000, then 1,024,000,
            // then 1,000.
            UInt64 totalWrites = LittleEndianBitConverter.BytesToUlong(nvmeHealthInfo.DataUnitWritten) * 512 / 1024 / 1024;

            SmartAttribute attr = new SmartAttribute();
            attr.Id = 241;
            // Only as many bytes of the converted value as VendorData holds are copied.
            Array.Copy(LittleEndianBitConverter.GetBytes(totalWrites), attr.VendorData, attr.VendorData.Length);

            return attr;
        }
    }
}
