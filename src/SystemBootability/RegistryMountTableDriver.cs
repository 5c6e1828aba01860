/*
 * Edits the MountedDevices key of an offline registry hive held in m_hive. Callers open a hive
 * with LoadHive, then clear the table and/or add a C: entry, then SaveHive to write the changes
 * back, and finally CloseHive or Dispose. Each editing and saving method checks m_hive first and
 * returns false with an error log when no hive is open. Most failures are logged and reported
 * through the bool results, but calls outside the try blocks, such as opening the hive and writing
 * the temporary save file, can throw to the caller.
 */
using Alphaleonis.Win32.Filesystem;
using Alphaleonis.Win32.Security;
using NLog;
using SystemMigrator.SystemBootability.RegistryHive;
using SystemMigrator.Utils.OffregApi;
using System;

namespace SystemMigrator.SystemBootability
{
    public class RegistryMountTableDriver : IDisposable
    {
        private static Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Set by LoadHive and reset to null by CloseHive; null means no hive is open.
        /// </summary>
        private RegistryHive.RegistryHive m_hive;

        public RegistryMountTableDriver()
        {
            // Default constructor
        }

        /// <summary>
        /// Disposes the Registry.
        /// </summary>
        public void Dispose()
        {
            // Dispose of unmanaged resources.
            Dispose(true);
            // Suppress finalization.
            GC.SuppressFinalize(this);
        }

        public virtual bool LoadHive( string hivePath)
        {
            bool toRet = false;
            
            // Load system registry hive
            logger.Info("Opening registry hive file: {0}", hivePath);
            // There is no try around Open, so an exception from it reaches the caller; only a null
            // result gives false.
            m_hive = RegistryHive.RegistryHive.Open(hivePath);

            if (m_hive != null)
            {
                logger.Info("Registry hive opened");
                toRet = true;
            }
            else
            {
                logger.Error("Unable to open registry hive from path: {0}", hivePath);
            }

            return toRet;
        }

        public virtual bool ClearSystemMountTable(out uint entriesFound, out uint entriesRemoved)
        {
            bool toRet = false;

            entriesFound = 0;
            entriesRemoved = 0;

            if (m_hive != null)
            {
                // Excplicitly catch exception - Remove execess key values
                try
                {
                    using (RegistryKey mountedDevices = m_hive.Root.OpenSubKey("MountedDevices"))
                    {
                        RegistryKeyValueDescriptor[] kvs = mountedDevices.EnumerateValues();

                        // Starts true, so an empty MountedDevices key counts as cleared, with both
                        // counts at zero.
                        toRet = true;
                        foreach (RegistryKeyValueDescriptor kv in kvs)
                        {
                            entriesFound += 1;
                            // Once one delete fails, toRet stays false, so later values are still
                            // deleted but no longer counted; for example, with five values where
                            // the third fails, entriesFound is 5, entriesRemoved is 2 and the
                            // result is false.
                            toRet &= mountedDevices.DeleteValue(kv.Name);

                            if (toRet)
                                entriesRemoved += 1;
                        }
                    }

                    if (toRet)
                    {
                        logger.Info("System mount table was cleared, entries found and removed: {0}", entriesRemoved);
                    }
                    else
                    {
                        logger.Error("System mount table could not be cleared, entries found: {0}, removed: {1}", entriesFound, entriesRemoved);
                    }
                }
                catch (Exception e)
                {
                    // Exceptions are logged, not rethrown, and the table counts as not cleared.
                    logger.Error(e, "Exception received while performing mount table clear");
                    toRet = false;
                }
            }
            else
            {
                logger.Error("Registry hive is not opened");
            }

            return toRet;
        }

        public virtual bool MountSystemDriveGPT(Guid systemVolumeName)
        {
            bool toRet = false;

            if (m_hive != null)
            {
                // Wrap binary into proper object
                string mountKey = @"\DosDevices\C:";
                // The value is 24 bytes: the eight ASCII bytes of "DMIO:ID:" followed by the 16
                // GUID bytes, which Array.Copy places at offsets 8 to 23.
                byte[] mountValueBinary = new byte[24];
                mountValueBinary[0] = (byte)'D';  // DMIO:ID:
                mountValueBinary[1] = (byte)'M';
                mountValueBinary[2] = (byte)'I';
                mountValueBinary[3] = (byte)'O';
                mountValueBinary[4] = (byte)':';
                mountValueBinary[5] = (byte)'I';
                mountValueBinary[6] = (byte)'D';
                mountValueBinary[7] = (byte)':';
                // Guid.ToByteArray stores the first three GUID fields little-endian, so the bytes
                // differ in order from the GUID's string form.
                byte[] volumeNameBinary = systemVolumeName.ToByteArray();
                Array.Copy(volumeNameBinary, 0, mountValueBinary, 8, volumeNameBinary.Length);

                logger.Info("Creating new mount table entry: {0} {1}", mountKey, BitConverter.ToString(mountValueBinary));

                try
                {
                    using (RegistryKey mountedDevices = m_hive.Root.OpenSubKey("MountedDevices"))
                    {
                        // toRet comes only from SetValue; if SetValue throws, toRet keeps its
                        // initial false and the catch below only logs.
                        toRet = mountedDevices.SetValue(mountKey, mountValueBinary,RegValueType.REG_BINARY);
                    }

                    if (toRet)
                    {
                        logger.Info("System mount table was modified, C mount path was added");
                    }
                    else
                    {
                        logger.Error("System mount table could not be modified");
                    }
                }
                catch (Exception e)
                {
                    logger.Error(e, "Exception received while performing mount table clear");
                }
            }
            else
            {
                logger.Error("Registry hive is not opened");
            }

            return toRet;
        }

        public virtual bool SaveHive()
        {
            bool toRet = false;

            if (m_hive != null)
            {
                string hivePath = m_hive.HivePath;
                // The hive is first written next to the original, for example "C:\x\hive" becomes
                // "C:\x\hive_TEMP", so the original is replaced only after a complete save.
                string tempPath = m_hive.HivePath + "_TEMP";

                logger.Info("Saving hive to a temporary file: {0}", tempPath);

                // If this returns false, the original stays untouched and no temporary-file delete
                // is attempted; an exception here is not caught.
                toRet = m_hive.SaveHive(tempPath);

                if (toRet)
                {
                    logger.Info("Copying file attributes and permissions");

                    try
                    {
                        // Required to alter file DACL
                        using (PrivilegeEnabler priv = new PrivilegeEnabler(Privilege.Backup, Privilege.Restore, Privilege.Security))
                        {
                            // The Backup, Restore and Security privileges stay enabled until the
                            // enclosing using ends; reading and writing the SACL, which
                            // AccessControlSections.All includes, needs the Security privilege.
                            FileInfo originalInfo = new FileInfo(hivePath);
                            FileInfo copyInfo = new FileInfo(tempPath);

                            // Copy file attributes 
                            copyInfo.Attributes = originalInfo.Attributes;

                            // Copy file COMPLETE permissions
                            System.Security.AccessControl.FileSecurity copySecurity = originalInfo.GetAccessControl(
                                // DACL obtained as SYSTEM
                                System.Security.AccessControl.AccessControlSections.All);

                            // Inherited ACE must be protected to prevent "OVERRIDEN" parents
                            copySecurity.SetAccessRuleProtection(
                                isProtected: true,
                                preserveInheritance: true);

                            // Set DACL as ADMIN
                            copyInfo.SetAccessControl(copySecurity);

                            // Overwrite source hive
                            logger.Info("Overwriting original file: {0}", hivePath);
                            // Overwrite must be true because hivePath still holds the original; if
                            // this copy fails, the catch makes the method return false even though
                            // the temporary save worked.
                            Alphaleonis.Win32.Filesystem.File.Copy(tempPath, hivePath, true /* overwrite */);

                            logger.Info("Registry hive was successfully saved");
                            toRet = true;
                        }
                    }
                    catch (Exception e)
                    {
                        logger.Error(e, "Unable to complete registry save operation");
                        toRet = false;
                    }
                    finally
                    {
                        try
                        {
                            // Runs whether or not the copy worked; the true argument lets the
                            // delete go ahead although the temporary file took the original's
                            // attributes, which may include read-only. A failed delete is only
                            // logged.
                            Alphaleonis.Win32.Filesystem.File.Delete(tempPath, true);
                        }
                        catch (Exception e)
                        {
                            logger.Error(e, "Unable to remove temporary registry file: {0}", tempPath);
                        }
                    }
                }
                else
                {
                    logger.Error("Unable to save registry hive to: {0}", tempPath);
                }
            }
            else
            {
                logger.Error("Registry hive is not opened");
            }

            return toRet;
        }

        public virtual void CloseHive()
        {
            if(m_hive != null)
            {
                m_hive.Close();
                // Clearing the field makes later calls, including Dispose after CloseHive, do
                // nothing, and makes the other methods report that no hive is open.
                m_hive = null;
            }
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The hive is closed only on an explicit Dispose; the false path does nothing.
                CloseHive();
            }
        }
    }
}
