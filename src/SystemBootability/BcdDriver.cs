using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using NLog;
using SystemMigrator.SystemBootability.BCD;
using SystemMigrator.Utils;

/// <summary>
/// A subproject used to perform device bootability setup.
/// This executes Windows system utilities for managing BCD stores.
/// </summary>
namespace SystemMigrator.SystemBootability
{
    /// <summary>
    /// Object oriented class implementing the device bootability setup logic.
    /// 
    /// Operations implemented by this class use Windows system utilities for managing BCD stores .
    /// </summary>
    public class BcdDriver
    {
        #region public enums

        /// <summary>
        /// Definition of the firmware type for which the boot partition must be configured
        /// </summary>
        public enum BcdFirmwareType
        {
            /// <summary>
            /// Boot partition for the platform's default firmware will be configured
            /// </summary>
            DEFAULT = 0,

            /// <summary>
            /// Boot partition for UEFI firmware is configured
            /// </summary>
            UEFI = 1,

            /// <summary>
            /// Boot partition for BIOS firmware will be configured
            /// </summary>
            BIOS = 2,

            /// <summary>
            /// Boot partition for all available firmwares will be configured
            /// </summary>
            ALL = 3
        };

        #endregion

        #region constants

        /// <summary>
        /// Relative boot store path for MBR systems
        /// </summary>
        public static readonly string BcdStorePathBIOS = @"\Boot\BCD";

        /// <summary>
        /// Relative boot store path for GPT/UEFI systems
        /// </summary>
        public static readonly string BcdStorePathEFI = @"\EFI\Microsoft\Boot\BCD";

        #endregion constants

        #region constructors

        /// <summary>
        /// Default sole Ctor. Initializes the access paths to Windows system utilities 
        /// for managing BCD stores (BCDBoot.exe and BCDEdit.exe)
        /// </summary>
        public BcdDriver()
        {
            // The system folder path is resolved once at construction, so the tool locations are
            // fixed for the life of the instance.
            m_bcdBootExecPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System), "BCDBoot.exe");
            m_bcdEditExecPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System), "BCDEdit.exe");
            // ExecuteProcess creates this type through Activator, so it needs a public
            // parameterless constructor and must implement IProcessProxy.
            m_processClassType = typeof(ProcessProxy);
            m_systemStoreProtection = true;
        }

        /// <summary>
        /// Parameterized Ctor. Allows overriding the default behavior and explicitly instructing the application were
        /// BCDBoot and BCDEdit utilities are placed or 
        /// </summary>
        /// <param name="bcdBootExecPath">string, representing an absolute or relative path to the BCDBoot executable. If not specified, defaults to system-defined location</param>
        /// <param name="bcdEditExecPath">string, representing an absolute or relative path to the BCDEdit executable. If not specified, defaults to system-defined location</param>
        /// <param name="systemStoreProtection">boolean flag, if true, any operations that attempt to update the system's default BCD store will not be carried out.</param>
        public BcdDriver(string bcdBootExecPath, string bcdEditExecPath, bool systemStoreProtection = true)
        {
            // Unlike the other constructors, these paths are not defaulted, so a null argument
            // here stays null and process launch fails later.
            m_bcdBootExecPath = bcdBootExecPath;
            m_bcdEditExecPath = bcdEditExecPath;
            m_processClassType = typeof(ProcessProxy);
            m_systemStoreProtection = systemStoreProtection;
        }

        /// <summary>
        /// Full-featured Ctor. Defines the process handler to be used
        /// </summary>
        /// <param name="processClassType">System type object, representing an hanlder class for Process objects</param>
        /// <param name="bcdBootExecPath">string, representing an absolute or relative path to the BCDBoot executable. If not specified, defaults to system-defined location</param>
        /// <param name="bcdEditExecPath">string, representing an absolute or relative path to the BCDEdit executable. If not specified, defaults to system-defined location</param>
        /// <param name="systemStoreProtection">boolean flag, if true, any operations that attempt to update the system's default BCD store will not be carried out.</param>
        public BcdDriver(Type processClassType, string bcdBootExecPath = null, string bcdEditExecPath = null, bool systemStoreProtection = true)
        {
            // A null path falls back to the copy of the tool in the system folder.
            m_bcdBootExecPath = bcdBootExecPath ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System), "BCDBoot.exe");
            m_bcdEditExecPath = bcdEditExecPath ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System), "BCDEdit.exe");
            m_processClassType = processClassType;
            m_systemStoreProtection = systemStoreProtection;
        }

        #endregion constructors

        #region public methods (bootability setup)

        /// <summary>
        /// Setup Windows boot on the specified system partition. Uses the BCDBoot utility to generate and populate the
        /// required directory structure, files, and BCD data store to allow the system to boot from the specified partition.
        /// </summary>
        /// <param name="bootVolume">char, matching the drive logical letter of the BCD boot volume to generate object</param>
        /// <param name="firmwareType">Firmware type to be used (if more than one applicable)</param>
        /// <returns>bool, true if operation was successful, false otherwise</returns>
        public virtual bool GenerateDefaultBcdStore(char bootVolume, BcdFirmwareType firmwareType = BcdFirmwareType.DEFAULT)
        {
            bool result = false;
            logger.Info("Generating new default BCD store in volume {0} with firmware {1}", bootVolume, firmwareType);


            // do not allow use of this method if it impacts the system booted volume (C: on most cases) and protection flag is enabled [safety measure]
            string systemVolume = Path.GetPathRoot(Environment.GetFolderPath(Environment.SpecialFolder.System));

            // Only the first character of the system root is compared, regardless of case, so 'c'
            // is blocked as well as 'C' when the root is "C:\".
            if ((m_systemStoreProtection) && (char.ToUpperInvariant(bootVolume) == char.ToUpperInvariant(systemVolume[0])))
            {
                logger.Error("System store protection prevented further execution");
                result = false;
            }
            else
            {
                // extract System directory location
                string systemDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Windows);

                // retrieve selected locale name
                string localeName = CultureInfo.CurrentCulture.Name;

                // build process arguments
                string arguments  = systemDirectory;
                // The tool receives the Windows folder as its source and writes boot files to the
                // given drive letter; for example 'S' gives "C:\Windows /s S: /l en-US".
                arguments        += string.Format(" /s {0}:", bootVolume);
                arguments        += string.Format(" /l {0}", localeName);
                // The enum name is passed as text, so UEFI, BIOS and ALL must keep their spelling;
                // DEFAULT omits /f and lets the tool choose.
                if (firmwareType != BcdFirmwareType.DEFAULT)
                {
                    // append firmware flag if not default firmware
                    arguments    += string.Format(" /f {0}", firmwareType.ToString());
                }

                // execute process
                result = this.ExecuteProcess(m_bcdBootExecPath, arguments);
                // A zero exit code alone is not enough, because any text on standard error also
                // marks the call as failed.
                result &= this.AssertOutput();
            }

            return result;
        }

        /// <summary>
        /// Exports current system's boot store to given path
        /// </summary>
        /// <param name="exportPath">string, representing the export path for current system's boot store copy</param>
        /// <returns>bool, true if operation was successful, false otherwise</returns>
        public virtual bool ExportSystemBcdStore(string exportPath)
        {
            bool result = false;
            logger.Info("Exporting system BCD store to {0}", exportPath);

            // An empty path is rejected before launch, so the tool never runs with a bare /export.
            if (!string.IsNullOrEmpty(exportPath))
            {
                // build process arguments
                string arguments = string.Format("/export {0}", QuoteArgument(exportPath));

                // execute process
                result = this.ExecuteProcess(m_bcdEditExecPath, arguments);
                result &= this.AssertOutput();
            }
            else
            {
                // abort now
                logger.Error("BCD export path is invalid");
            }

            return result;
        }

        /// <summary>
        /// Executes BCDEdit to allow the setting of object's properties. Object properties are identified by a well-defined identifier 
        /// and its value.
        /// </summary>
        /// <param name="id">string, object id that will have given property updated. If just BCD defaults store is to be updated, pass a null instance.</param>
        /// <param name="property">string, object property name to be updated.</param>
        /// <param name="value">string, value to be placed at the property</param>
        /// <param name="storePath">BCD store to vbe updated with setting. CAN NOT be null!</param>
        /// <returns>bool, true if process completed successfully, false otherwise</returns>
        public virtual bool SetBcdStoreProperty(string id, string property, string value, string storePath)
        {
            bool result = false;

            // log property being updated
            logger.Info("Changing object '{0}', property '{1}', value to '{2}'", id, property, value);

            // do not allow use of this method if it impacts the system booted volume (C: on most cases) and protection flag is enabled [safety measure]
            string systemVolume = Path.GetPathRoot(Environment.GetFolderPath(Environment.SpecialFolder.System));
            // An empty store path means the running system's store, so it is refused like a path
            // on the system volume in any case.
            if ((m_systemStoreProtection) && (string.IsNullOrEmpty(storePath) || storePath.StartsWith(systemVolume, StringComparison.OrdinalIgnoreCase)))
            {
                logger.Error("System store protection prevented further execution");
                result = false;
            }
            else
            {
                // build process arguments
                string arguments = string.Format("/set {0} {1} {2}", QuoteArgument(id), QuoteArgument(property), QuoteArgument(value));
                // With no store given, bcdedit works on the running system's store, which only
                // an unprotected driver may change.
                if (!string.IsNullOrEmpty(storePath))
                {
                    // set custom store if given
                    arguments += string.Format(" /store {0}", QuoteArgument(storePath));
                }

                // execute process
                result = this.ExecuteProcess(m_bcdEditExecPath, arguments);
                result &= this.AssertOutput();

            }

            // return result
            return result;
        }

        /// <summary>
        /// Updates partition reference for boot volume in BCD store
        /// </summary>
        /// <param name="systemDiskId">uint, representing the system disk id (can be read from WMI class Win32_DiskDrive -> Index) in which the BCD store is contained</param>
        /// <param name="bootPartitionId">uint, representing the system partition id, as used by BCD to index it (can be read from WMI class Win32_DiskPartition -> Index)</param>
        /// <returns>bool, true if operation was successful, false otherwise</returns>
        public virtual bool UpdateBcdBootPartition(uint systemDiskId, uint bootPartitionId, string storePath)
        {
            bool result = false;

            // retrieve system partition index in NT style
            string ntPartitionPath = string.Format(@"\Device\Harddisk{0}\Partition{1}", systemDiskId, bootPartitionId);
            // The NT device path is built from WMI indexes; for example disk 1 and partition 2
            // give \Device\Harddisk1\Partition2.
            logger.Info("Updating boot partition reference to (Disk {0}, Partition {1} [{2}]) in store {3}", systemDiskId, bootPartitionId, ntPartitionPath, storePath);

            // do not allow use of this method if it impacts the system booted volume (C: on most cases) and protection flag is enabled [safety measure]
            string systemVolume = Path.GetPathRoot(Environment.GetFolderPath(Environment.SpecialFolder.System));
            // The store path is compared by prefix against the system root, so any store file kept
            // on the system volume is refused.
            if ((m_systemStoreProtection) && (storePath.StartsWith(systemVolume)))
            {
                logger.Error("System store protection prevented further method execution");
                result = false;
            }
            else
            {
                // open BCD store - disable revert on close to avoid saving
                BcdStore bcdStore = new BcdStore(storePath, true);

                // open store
                result = bcdStore.Open();

                if (result)
                {
                    int bootManagerSuccess = 0;

                    // Element 0x11000001 is read from each boot manager entry. Only partition
                    // devices are rewritten, and other device kinds are skipped.
                    foreach (var bcdObject in bcdStore.EnumerateObjects(BcdObjectType.BCDAPPLICATION_BOOTMGR))
                    {
                        BcdElement element = bcdObject.GetElement((uint)BcdElementType.BcdLibraryElementTypes.BcdLibraryDevice_ApplicationDevice, false);

                        // If the element is missing or is not a device element, the 'as' cast
                        // yields null and the Device access throws.
                        BcdDevicePartitionData deviceData = (element as BcdDeviceElement).Device as BcdDevicePartitionData;
                        if (deviceData != null)
                        {
                            // Device type and options are kept, and only the partition path is
                            // replaced.
                            BcdDevicePartitionData newDeviceData = new BcdDevicePartitionData(deviceData.DeviceType, deviceData.AdditionalOptions, ntPartitionPath);

                            BcdDeviceElement newElement = new BcdDeviceElement(element.ObjectId, element.TypeId, newDeviceData);

                            // result is cumulative, so after the first failure no later success
                            // increments the counter.
                            result &= bcdObject.SetPartitionDeviceElement(newElement);

                            if (result)
                            {
                                bootManagerSuccess++;
                            }
                        }
                    }

                    int memoryDiagnosticSuccess = 0;

                    // The memory diagnostic entries count toward the second success counter.
                    foreach (var bcdObject in bcdStore.EnumerateObjects(BcdObjectType.BCDAPPLICATION_MEMDIAG))
                    {
                        BcdElement element = bcdObject.GetElement((uint)BcdElementType.BcdLibraryElementTypes.BcdLibraryDevice_ApplicationDevice, false);

                        BcdDevicePartitionData deviceData = (element as BcdDeviceElement).Device as BcdDevicePartitionData;

                        if (deviceData != null)
                        {
                            BcdDevicePartitionData newDeviceData = new BcdDevicePartitionData(deviceData.DeviceType, deviceData.AdditionalOptions, ntPartitionPath);

                            BcdDeviceElement newElement = new BcdDeviceElement(element.ObjectId, element.TypeId, newDeviceData);

                            result &= bcdObject.SetPartitionDeviceElement(newElement);

                            if (result)
                            {
                                memoryDiagnosticSuccess++;
                            }
                        }
                        
                    }

                     // has boot record been correctly updated?
                    if ((result) && (bootManagerSuccess > 0 && memoryDiagnosticSuccess > 0))
                    {
                        logger.Info("Boot partition reference was successfully updated.");
                    }
                    else
                    {
                        logger.Error("Application was unable to update system partition reference [{0}] in BCD store {1}", ntPartitionPath, storePath);
                        result = false;
                    }
                }
                else
                {
                    logger.Error("Unable to open BCD store: {0}", storePath);
                    result = false;
                }
            }

            // return result
            return result;
        }

        /// <summary>
        /// Updates partition reference for system volume in BCD store
        /// </summary>
        /// <param name="systemDiskId">uint, representing the system disk id (can be read from WMI class Win32_DiskDrive -> Index) in which the BCD store is contained</param>
        /// <param name="systemPartitionId">uint, representing the system partition id, as used by BCD to index it (can be read from WMI class Win32_DiskPartition -> Index)</param>
        /// <returns>bool, true if operation was successful, false otherwise</returns>
        public virtual bool UpdateBcdSystemPartition(uint systemDiskId, uint systemPartitionId, string storePath)
        {
            bool result = false;

            // retrieve system partition index in NT style
            string ntPartitionPath = string.Format(@"\Device\Harddisk{0}\Partition{1}", systemDiskId, systemPartitionId);

            logger.Info("Updating system partition reference to (Disk {0}, Partition {1} [{2}]) in store {3}", systemDiskId, systemPartitionId, ntPartitionPath, storePath);

            // do not allow use of this method if it impacts the system booted volume (C: on most cases) and protection flag is enabled [safety measure]
            string systemVolume = Path.GetPathRoot(Environment.GetFolderPath(Environment.SpecialFolder.System));
            if ((m_systemStoreProtection) && (storePath.StartsWith(systemVolume)))
            {
                logger.Error("System store protection prevented further method execution");
                result = false;
            }
            else
            {
                // open BCD store - disable revert on close to avoid saving
                BcdStore bcdStore = new BcdStore(storePath, true);

                // open store
                result = bcdStore.Open();

                if (result)
                {

                    int osLoaderSuccess = 0;

                    foreach (var bcdObject in bcdStore.EnumerateObjects(BcdObjectType.BCDAPPLICATION_OSLOADER))
                    {
                        BcdElement element = bcdObject.GetElement((uint)BcdElementType.BcdLibraryElementTypes.BcdLibraryDevice_ApplicationDevice, false);

                        BcdDevicePartitionData deviceData = (element as BcdDeviceElement).Device as BcdDevicePartitionData;
                        if (deviceData != null)
                        {
                            BcdDevicePartitionData newDeviceData = new BcdDevicePartitionData(deviceData.DeviceType, deviceData.AdditionalOptions, ntPartitionPath);

                            BcdDeviceElement newElement = new BcdDeviceElement(element.ObjectId, element.TypeId, newDeviceData);

                            result &= bcdObject.SetPartitionDeviceElement(newElement);

                            if (result)
                            {
                                osLoaderSuccess++;
                            }
                        }

                        // OS loader entries are patched twice: once for element 0x11000001 and
                        // once for 0x21000001, and both updates count toward the same counter.
                        BcdElement osDeviceElement = bcdObject.GetElement((uint)BcdElementType.BcdOSLoaderElementTypes.BcdOSLoaderDevice_OSDevice, false);

                        BcdDevicePartitionData osDeviceData = (osDeviceElement as BcdDeviceElement).Device as BcdDevicePartitionData;
                        if (osDeviceData != null)
                        {
                            BcdDevicePartitionData newDeviceData = new BcdDevicePartitionData(osDeviceData.DeviceType, osDeviceData.AdditionalOptions, ntPartitionPath);

                            BcdDeviceElement newElement = new BcdDeviceElement(osDeviceElement.ObjectId, osDeviceElement.TypeId, newDeviceData);

                            result &= bcdObject.SetPartitionDeviceElement(newElement);

                            if (result)
                            {
                                osLoaderSuccess++;
                            }
                        }
                        
                    }

                    int resumeSuccess = 0;

                    // Hibernate resume entries must also contain a partition device, or the method
                    // reports failure.
                    foreach (var bcdObject in bcdStore.EnumerateObjects(BcdObjectType.BCDAPPLICATION_HIBERNATERESUME))
                    {
                        BcdElement element = bcdObject.GetElement((uint)BcdElementType.BcdLibraryElementTypes.BcdLibraryDevice_ApplicationDevice, false);

                        BcdDevicePartitionData deviceData = (element as BcdDeviceElement).Device as BcdDevicePartitionData;

                        if (deviceData != null)
                        {
                            BcdDevicePartitionData newDeviceData = new BcdDevicePartitionData(deviceData.DeviceType, deviceData.AdditionalOptions, ntPartitionPath);

                            BcdDeviceElement newElement = new BcdDeviceElement(element.ObjectId, element.TypeId, newDeviceData);

                            result &= bcdObject.SetPartitionDeviceElement(newElement);

                            if (result)
                            {
                                resumeSuccess++;
                            }
                        }
                    }

                    // has system record been correctly updated?
                    if ((result) && (resumeSuccess > 0 && osLoaderSuccess > 0))
                    {
                        logger.Info("System partition reference was successfully updated.");
                    }
                    else
                    {
                        logger.Error("Application was unable to update system partition reference [{0}] in BCD store {1}", ntPartitionPath, storePath);
                        result = false;
                    }
                }
                else
                {
                    logger.Error("Unable to open BCD store: {0}", storePath);
                    result = false;
                }
            }

            // return result
            return result;
        }
        #endregion

        #region private methods

        /// <summary>
        /// Wraps a single command line argument in quotes so that it is passed to the process as one argument.
        /// </summary>
        /// <param name="argument">string, the argument to be quoted</param>
        /// <returns>string, the quoted argument, or the argument itself if null or empty</returns>
        private static string QuoteArgument(string argument)
        {
            if (string.IsNullOrEmpty(argument))
            {
                return argument;
            }

            // Embedded quotes are stripped rather than escaped, so the value that reaches the tool
            // may differ from the input.
            string quoted = argument.Replace("\"", string.Empty);
            // For example, "D:\" becomes "\"D:\\\"" so that it still parses as one argument.
            if (quoted.EndsWith("\\"))
            {
                // a trailing backslash would otherwise escape the closing quote
                quoted += "\\";
            }

            return "\"" + quoted + "\"";
        }

        /// <summary>
        /// Generates and launches a new process using implicit or explicit of built-in automation features (i.e. ProcessStartInfo),
        /// auto-detecting and reporting possible errors.  
        /// </summary>
        /// <param name="processFile">string, representing the relative or absolute path to process file to be executed.</param>
        /// <param name="arguments">string, representing the arguments to be supplied to the process</param>
        /// <returns>boolean, true if the operation was successful, false otherwise</returns>
        private bool ExecuteProcess(string processFile, string arguments)
        {
            bool result = false;
            IProcessProxy process = null;

            // initialize process outputs
            m_processStdOutput = string.Empty;
            m_processStdError = string.Empty;

            // debug process
            logger.Debug("Starting process: {0} {1}", processFile, arguments);

            try
            {
                // create a new process instance to execute requested file
                process = (IProcessProxy)Activator.CreateInstance(m_processClassType);

                // set process parameters, allowing launching the process without a visible console window and retrieving output
                process.StartInfo.CreateNoWindow = true;
                // Shell execute must be off for the stream redirection below to be allowed.
                process.StartInfo.UseShellExecute = false;
                process.StartInfo.RedirectStandardInput = false;
                process.StartInfo.RedirectStandardOutput = true;
                process.StartInfo.RedirectStandardError = true;

                // attach the required handlers to redirect console and error outputs
                process.OutputDataReceived += (sender, args) =>
                    {
                        // Each line arrives asynchronously. A final null Data at end of stream
                        // adds an empty line, which the trim below removes.
                        m_processStdOutput += args.Data + Environment.NewLine;
                    };

                process.ErrorDataReceived += (sender, args) =>
                    {
                        m_processStdError += args.Data + Environment.NewLine;
                    };

                // attribute process launching arguments
                process.StartInfo.Arguments = arguments;
                process.StartInfo.FileName = processFile;

                // launch process
                process.Start();
                // Asynchronous reading of both streams prevents a deadlock when one pipe buffer
                // fills while WaitForExit blocks.
                process.BeginOutputReadLine();
                process.BeginErrorReadLine();

                // wait until process finishes
                process.WaitForExit();

                int exitCode = process.ExitCode;
                logger.Info("BCD process finished with code {0}", exitCode);

                // Any nonzero exit code, or an exception during launch, leaves the result false.
                result = exitCode == 0;

                // remove possible trailing line feed characters 
                m_processStdOutput = m_processStdOutput.TrimEnd(Environment.NewLine.ToCharArray());
                m_processStdError = m_processStdError.TrimEnd(Environment.NewLine.ToCharArray());
            }
            catch (Exception e)
            {
                logger.Error(e, "Unable to execute BCD process");
            }
            finally
            {
                if (process != null)
                {
                    // dispose process object
                    process.Close();
                    process = null;
                }
            }

            return result;
        }

        /// <summary>
        /// Verifies if BCD process yielded any errors and if they should be considered failures
        /// </summary>
        /// <returns>boolean, true if operation was successful, false otherwise</returns>
        private bool AssertOutput()
        {
            bool result = false;

            logger.Info("BCD process output: {0}", m_processStdOutput);
            // This is logged at error level even when the error stream is empty.
            logger.Error("BCD process error: {0}", m_processStdError);
            // This reads the streams captured by the most recent ExecuteProcess call, so it must
            // be called straight after it.
            if (string.IsNullOrEmpty(m_processStdError))
            {
                // no errors are considered to be success as well
                result = true;
            }
            else
            {
                // consider standard error message(s) as critical error
                logger.Error("BCD process session failed");
            }

            return result;
        }

        #endregion

        #region instance variables

        private readonly string m_bcdBootExecPath;
        private readonly string m_bcdEditExecPath;
        private Type m_processClassType;
        private bool m_systemStoreProtection;

        private string m_processStdOutput;
        private string m_processStdError;

        #endregion

        #region static instance variables
        // Nlog -> http://nlog-project.org/
        private static NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();
        #endregion
    }
}
