/*
 * Serves SMART attribute data read from semicolon-separated text files instead of a drive, keeping
 * one id-keyed attribute table per disk name. AddSmartDataForDisk must load a disk before
 * GetSmartData or GetSmartAttribute ask for it, and unknown disk names make both throw
 * SystemException. A file loads all or nothing, so a bad row leaves no partial table behind. The
 * self-test call always throws NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Linq;

namespace SystemMigrator.Smart
{
    public class SmartDataFileMockService : ISmartDataService
    {
        private static NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Outer key is the disk name and inner key is the attribute id widened to int; a plain
        /// Dictionary with no locking of its own.
        /// </summary>
        private Dictionary<string, Dictionary<Int32, SmartAttribute>> m_smartData;

        public SmartDataFileMockService()
        {
            m_smartData = new Dictionary<string, Dictionary<int, SmartAttribute>>();
        }


        public bool AddSmartDataForDisk(string diskInstanceName, string mockFilePath)
        {
            logger.Info("Creating SMART data service mock for disk {0} by using data from file {1}", diskInstanceName, mockFilePath);

            bool isError = false;
            bool isAdded = false;

            try
            {

                // Throws if the disk name is already present. That is caught below as a parse
                // failure, and the data loaded before is kept.
                m_smartData.Add(diskInstanceName, new Dictionary<Int32, SmartAttribute>());
                // Set only after Add succeeds, so the cleanup below removes only an entry this
                // call created.
                isAdded = true;


                using (System.IO.StreamReader file = new System.IO.StreamReader(mockFilePath))
                {
                    // The first line is skipped as a header. A file with no lines at all still
                    // succeeds and leaves the disk with an empty table.
                    file.ReadLine(); // Read CSV header

                    while (file.Peek() >= 0)
                    {

                        // Expected columns are hex id, hex status, then decimal value, worst and
                        // threshold, then six dash-separated hex bytes, for example
                        // C2;0022;36;45;0;01-02-03-04-05-06. A short row or bad number throws and
                        // aborts the whole file.
                        string[] rowColumns = file.ReadLine().Split(';');

                        SmartAttribute smartAttribute = new SmartAttribute();
                        smartAttribute.Id = Byte.Parse(rowColumns[0], System.Globalization.NumberStyles.HexNumber);
                        smartAttribute.Status = UInt16.Parse(rowColumns[1], System.Globalization.NumberStyles.HexNumber);
                        smartAttribute.Value = Byte.Parse(rowColumns[2]);
                        smartAttribute.Worst = Byte.Parse(rowColumns[3]);
                        smartAttribute.Threshold = Byte.Parse(rowColumns[4]);

                        string[] rawData = rowColumns[5].Split('-');
                        for (int i = 0; i < 6; ++i)
                        {
                            smartAttribute.VendorData[5 - i] = Byte.Parse(rawData[i], System.Globalization.NumberStyles.HexNumber); // add in reverse order to ensure valid bytes for conversions
                        }

                        // A repeated id in one file makes Add throw, which discards the whole disk
                        // as well.
                        m_smartData[diskInstanceName].Add(smartAttribute.Id, smartAttribute);

                    }
                }
            }
            catch(Exception)
            {
                logger.Error("Unable to parse SMART data from file: {0}", mockFilePath);
                isError = true;
            }
            finally
            {
                // Drops the partly filled table so the disk name is free for a later retry.
                if (isError && isAdded)
                {
                    m_smartData.Remove(diskInstanceName);
                }
            }

            return (!isError);
        }

        public Dictionary<int, SmartAttribute> GetSmartData(UInt32 driveId, string requestedDiskInstanceName)
        {
            if ( m_smartData.Keys.Contains(requestedDiskInstanceName) )
            {
                logger.Debug("SMART attributes of disk {0}", requestedDiskInstanceName);
                foreach (var attribute in m_smartData[requestedDiskInstanceName].Values)
                {
                    logger.Debug(attribute.ToString());
                }
            }
            else
            {
                throw new System.SystemException("Disk not found");
            }

            // Returns the stored dictionary itself, so changes made by the caller show up in later
            // calls.
            return m_smartData[requestedDiskInstanceName];
        }

        public SmartAttribute GetSmartAttribute(UInt32 driveId, string requestedDiskInstanceName, Byte attributeId)
        {
            SmartAttribute attribute = null;

            if (m_smartData.Keys.Contains(requestedDiskInstanceName))
            {
                // An id missing from the disk's table throws KeyNotFoundException to the caller
                // rather than yielding null.
                attribute = m_smartData[requestedDiskInstanceName][attributeId];

                logger.Debug("SMART attribute {0} of disk {1}",  attributeId, requestedDiskInstanceName);
                logger.Debug(attribute.ToString());
            }
            else
            {
                throw new System.SystemException("Disk not found");
            }

            return attribute;
        }

        public bool ExecuteSmartShortSelfTest(UInt32 driveId, string targetDiskInstanceName)
        {
            throw new NotSupportedException("Self test is not supported by the file mock");
        }
    }

}
