/*
 * Wraps a BCD store object exposed through WMI (System.Management) so its elements can be read,
 * cached, set and deleted by numeric element type. BcdObject reads the object's Id and Type, then
 * enumerates its elements once into a dictionary keyed by type id, building each typed wrapper
 * through BcdElementFactory. Reads are served from that cache unless a refresh is forced. Every
 * setter invokes the matching WMI method and, on success, reads the element back so the cache
 * holds what WMI reports rather than the value passed in. Element classes carry either a WMI
 * instance or explicit values, and the nested enums supply type ids to pass as uint.
 */
using NLog;
using System;
using System.Collections.Generic;
using System.Management;
using System.Reflection;
using System.Text;

namespace SystemMigrator.SystemBootability.BCD
{
	#region BcdElementType

	/// <summary>
	/// Groups element type ids as uint-backed enums, so a member cast to uint can be passed to
	/// GetElement or DeleteElement, or used as the typeId of an element built by hand. The class
	/// has no access modifier, so it is internal to this assembly, and its constructor holds no
	/// state.
	/// </summary>
	class BcdElementType
	{
		public BcdElementType()
		{

		}

		/// <summary>
		/// Only the numeric values reach WMI and key the element cache; the member names are
		/// labels, so the number, not the name, decides which element is read or written.
		/// </summary>
		public enum BcdBootMgrElementTypes : uint
		{
			BcdBootMgrObjectList_DisplayOrder = 0x24000001,
			BcdBootMgrObjectList_BootSequence = 0x24000002,
			/// <summary>
			/// The same number can sit in more than one enum: 0x23000003 is DefaultObject here and
			/// AssociatedResumeObject among the loader types, so its meaning depends on the object
			/// it is used with.
			/// </summary>
			BcdBootMgrObject_DefaultObject = 0x23000003,
			BcdBootMgrInteger_Timeout = 0x25000004,
			BcdBootMgrBoolean_AttemptResume = 0x26000005,
			BcdBootMgrObject_ResumeObject = 0x23000006,
			BcdBootMgrObjectList_ToolsDisplayOrder = 0x24000010,
			BcdBootMgrBoolean_DisplayBootMenu = 0x26000020,
			BcdBootMgrBoolean_NoErrorDisplay = 0x26000021,
			BcdBootMgrDevice_BcdDevice = 0x21000022,
			BcdBootMgrString_BcdFilePath = 0x22000023,
			BcdBootMgrBoolean_ProcessCustomActionsFirst = 0x26000028,
			BcdBootMgrIntegerList_CustomActionsList = 0x27000030,
			BcdBootMgrBoolean_PersistBootSequence = 0x26000031,
		}

		public enum BcdDeviceObjectElementTypes : uint
		{
			BcdDeviceInteger_RamdiskImageOffset = 0x35000001,
			BcdDeviceInteger_TftpClientPort = 0x35000002,
			BcdDeviceInteger_SdiDevice = 0x31000003,
			BcdDeviceInteger_SdiPath = 0x32000004,
			BcdDeviceInteger_RamdiskImageLength = 0x35000005,
			BcdDeviceBoolean_RamdiskExportAsCd = 0x36000006,
			BcdDeviceInteger_RamdiskTftpBlockSize = 0x36000007,
			BcdDeviceInteger_RamdiskTftpWindowSize = 0x36000008,
			BcdDeviceBoolean_RamdiskMulticastEnabled = 0x36000009,
			BcdDeviceBoolean_RamdiskMulticastTftpFallback = 0x3600000a,
			BcdDeviceBoolean_RamdiskTftpVarWindow = 0x3600000b,
		}

		public enum BcdLibraryElementTypes : uint
		{
			BcdLibraryDevice_ApplicationDevice = 0x11000001,
			BcdLibraryString_ApplicationPath = 0x12000002,
			BcdLibraryString_Description = 0x12000004,
			BcdLibraryString_PreferredLocale = 0x12000005,
			BcdLibraryObjectList_InheritedObjects = 0x14000006,
			BcdLibraryInteger_TruncatePhysicalMemory = 0x15000007,
			BcdLibraryObjectList_RecoverySequence = 0x14000008,
			BcdLibraryBoolean_AutoRecoveryEnabled = 0x16000009,
			BcdLibraryIntegerList_BadMemoryList = 0x1700000a,
			BcdLibraryBoolean_AllowBadMemoryAccess = 0x1600000b,
			BcdLibraryInteger_FirstMegabytePolicy = 0x1500000c,
			BcdLibraryInteger_RelocatePhysicalMemory = 0x1500000d,
			BcdLibraryInteger_AvoidLowPhysicalMemory = 0x1500000e,
			BcdLibraryBoolean_DebuggerEnabled = 0x16000010,
			BcdLibraryInteger_DebuggerType = 0x15000011,
			BcdLibraryInteger_SerialDebuggerPortAddress = 0x15000012,
			BcdLibraryInteger_SerialDebuggerPort = 0x15000013,
			BcdLibraryInteger_SerialDebuggerBaudRate = 0x15000014,
			BcdLibraryInteger_1394DebuggerChannel = 0x15000015,
			BcdLibraryString_UsbDebuggerTargetName = 0x12000016,
			BcdLibraryBoolean_DebuggerIgnoreUsermodeExceptions = 0x16000017,
			BcdLibraryInteger_DebuggerStartPolicy = 0x15000018,
			BcdLibraryString_DebuggerBusParameters = 0x12000019,
			BcdLibraryInteger_DebuggerNetHostIP = 0x1500001a,
			BcdLibraryInteger_DebuggerNetPort = 0x1500001b,
			BcdLibraryBoolean_DebuggerNetDhcp = 0x1600001c,
			BcdLibraryString_DebuggerNetKey = 0x1200001d,
			BcdLibraryBoolean_EmsEnabled = 0x16000020,
			BcdLibraryInteger_EmsPort = 0x15000022,
			BcdLibraryInteger_EmsBaudRate = 0x15000023,
			BcdLibraryString_LoadOptionsString = 0x12000030,
			BcdLibraryBoolean_DisplayAdvancedOptions = 0x16000040,
			BcdLibraryBoolean_DisplayOptionsEdit = 0x16000041,
			BcdLibraryDevice_BsdLogDevice = 0x11000043,
			BcdLibraryString_BsdLogPath = 0x12000044,
			BcdLibraryBoolean_GraphicsModeDisabled = 0x16000046,
			BcdLibraryInteger_ConfigAccessPolicy = 0x15000047,
			BcdLibraryBoolean_DisableIntegrityChecks = 0x16000048,
			BcdLibraryBoolean_AllowPrereleaseSignatures = 0x16000049,
			BcdLibraryString_FontPath = 0x1200004a,
			BcdLibraryInteger_SiPolicy = 0x1500004b,
			BcdLibraryInteger_FveBandId = 0x1500004c,
			BcdLibraryBoolean_ConsoleExtendedInput = 0x16000050,
			BcdLibraryInteger_GraphicsResolution = 0x15000052,
			BcdLibraryBoolean_RestartOnFailure = 0x16000053,
			BcdLibraryBoolean_GraphicsForceHighestMode = 0x16000054,
			BcdLibraryBoolean_IsolatedExecutionContext = 0x16000060,
			BcdLibraryBoolean_BootUxDisable = 0x1600006c,
			BcdLibraryBoolean_BootShutdownDisabled = 0x16000074,
			BcdLibraryIntegerList_AllowedInMemorySettings = 0x17000077,
			BcdLibraryBoolean_ForceFipsCrypto = 0x16000079,
		}

		public enum BcdMemDiagElementTypes : uint
		{
			BcdMemDiagInteger_PassCount = 0x25000001,
			BcdMemDiagInteger_FailureCount = 0x25000003,
		}

		public enum BcdOSLoaderElementTypes : uint
		{
			BcdOSLoaderDevice_OSDevice = 0x21000001,
			BcdOSLoaderString_SystemRoot = 0x22000002,
			BcdOSLoaderObject_AssociatedResumeObject = 0x23000003,
			BcdOSLoaderBoolean_DetectKernelAndHal = 0x26000010,
			BcdOSLoaderString_KernelPath = 0x22000011,
			BcdOSLoaderString_HalPath = 0x22000012,
			BcdOSLoaderString_DbgTransportPath = 0x22000013,
			BcdOSLoaderInteger_NxPolicy = 0x25000020,
			BcdOSLoaderInteger_PAEPolicy = 0x25000021,
			BcdOSLoaderBoolean_WinPEMode = 0x26000022,
			BcdOSLoaderBoolean_DisableCrashAutoReboot = 0x26000024,
			BcdOSLoaderBoolean_UseLastGoodSettings = 0x26000025,
			BcdOSLoaderBoolean_AllowPrereleaseSignatures = 0x26000027,
			BcdOSLoaderBoolean_NoLowMemory = 0x26000030,
			BcdOSLoaderInteger_RemoveMemory = 0x25000031,
			BcdOSLoaderInteger_IncreaseUserVa = 0x25000032,
			BcdOSLoaderBoolean_UseVgaDriver = 0x26000040,
			BcdOSLoaderBoolean_DisableBootDisplay = 0x26000041,
			BcdOSLoaderBoolean_DisableVesaBios = 0x26000042,
			BcdOSLoaderBoolean_DisableVgaMode = 0x26000043,
			BcdOSLoaderInteger_ClusterModeAddressing = 0x25000050,
			BcdOSLoaderBoolean_UsePhysicalDestination = 0x26000051,
			BcdOSLoaderInteger_RestrictApicCluster = 0x25000052,
			BcdOSLoaderBoolean_UseLegacyApicMode = 0x26000054,
			BcdOSLoaderInteger_X2ApicPolicy = 0x25000055,
			BcdOSLoaderBoolean_UseBootProcessorOnly = 0x26000060,
			BcdOSLoaderInteger_NumberOfProcessors = 0x25000061,
			BcdOSLoaderBoolean_ForceMaximumProcessors = 0x26000062,
			BcdOSLoaderBoolean_ProcessorConfigurationFlags = 0x25000063,
			BcdOSLoaderBoolean_MaximizeGroupsCreated = 0x26000064,
			BcdOSLoaderBoolean_ForceGroupAwareness = 0x26000065,
			BcdOSLoaderInteger_GroupSize = 0x25000066,
			BcdOSLoaderInteger_UseFirmwarePciSettings = 0x26000070,
			BcdOSLoaderInteger_MsiPolicy = 0x25000071,
			BcdOSLoaderInteger_SafeBoot = 0x25000080,
			BcdOSLoaderBoolean_SafeBootAlternateShell = 0x26000081,
			BcdOSLoaderBoolean_BootLogInitialization = 0x26000090,
			BcdOSLoaderBoolean_VerboseObjectLoadMode = 0x26000091,
			BcdOSLoaderBoolean_KernelDebuggerEnabled = 0x260000a0,
			BcdOSLoaderBoolean_DebuggerHalBreakpoint = 0x260000a1,
			BcdOSLoaderBoolean_UsePlatformClock = 0x260000a2,
			BcdOSLoaderBoolean_ForceLegacyPlatform = 0x260000a3,
			BcdOSLoaderInteger_TscSyncPolicy = 0x250000a6,
			BcdOSLoaderBoolean_EmsEnabled = 0x260000b0,
			BcdOSLoaderInteger_DriverLoadFailurePolicy = 0x250000c1,
			BcdOSLoaderInteger_BootMenuPolicy = 0x250000c2,
			BcdOSLoaderBoolean_AdvancedOptionsOneTime = 0x260000c3,
			BcdOSLoaderInteger_BootStatusPolicy = 0x250000e0,
			BcdOSLoaderBoolean_DisableElamDrivers = 0x260000e1,
			BcdOSLoaderInteger_HypervisorLaunchType = 0x250000f0,
			BcdOSLoaderBoolean_HypervisorDebuggerEnabled = 0x260000f2,
			BcdOSLoaderInteger_HypervisorDebuggerType = 0x250000f3,
			BcdOSLoaderInteger_HypervisorDebuggerPortNumber = 0x250000f4,
			BcdOSLoaderInteger_HypervisorDebuggerBaudrate = 0x250000f5,
			BcdOSLoaderInteger_HypervisorDebugger1394Channel = 0x250000f6,
			BcdOSLoaderInteger_BootUxPolicy = 0x250000f7,
			BcdOSLoaderString_HypervisorDebuggerBusParams = 0x220000f9,
			BcdOSLoaderInteger_HypervisorNumProc = 0x250000fa,
			BcdOSLoaderInteger_HypervisorRootProcPerNode = 0x250000fb,
			BcdOSLoaderBoolean_HypervisorUseLargeVTlb = 0x260000fc,
			BcdOSLoaderInteger_HypervisorDebuggerNetHostIp = 0x250000fd,
			BcdOSLoaderInteger_HypervisorDebuggerNetHostPort = 0x250000fe,
			BcdOSLoaderInteger_TpmBootEntropyPolicy = 0x25000100,
			BcdOSLoaderString_HypervisorDebuggerNetKey = 0x22000110,
			BcdOSLoaderBoolean_HypervisorDebuggerNetDhcp = 0x26000114,
			BcdOSLoaderInteger_HypervisorIommuPolicy = 0x25000115,
			BcdOSLoaderInteger_XSaveDisable = 0x2500012b,
		}
	}

	#endregion

	#region BCD Elements

	/// <summary>
	/// Holds one 64-bit integer element, either read from a WMI element instance or built from
	/// explicit values for SetIntegerElement.
	/// </summary>
	public class BcdIntegerElement : BcdElement
	{
		public BcdIntegerElement(ManagementBaseObject wmiObject)
			: base(wmiObject)
		{
			// The property value is turned into a string and parsed, so "30" becomes 30. A null
			// property throws NullReferenceException, and text that is not an unsigned number
			// makes Convert throw (for example "-1" overflows).
			IntegerValue = Convert.ToUInt64(wmiObject.Properties["Integer"].Value.ToString());
		}

		/// <summary>
		/// Builds an element to write. SetIntegerElement reads only TypeId and IntegerValue from
		/// it, plus ToString for logging.
		/// </summary>
		public BcdIntegerElement(string objectId, uint typeId, UInt64 integerValue)
			: base(objectId, typeId)
		{
			IntegerValue = integerValue;
		}

		public UInt64 IntegerValue { get; private set; }
		/// <summary>
		/// Appends the value right after the base text with no separator.
		/// </summary>
		public override string ToString()
		{
			return base.ToString() + IntegerValue.ToString();
		}
	}

	/// <summary>
	/// Holds an integer list element. The constructor taking an array stores that reference without
	/// copying, so changing the array afterwards changes what SetIntegerListElement sends.
	/// </summary>
	public class BcdIntegerListElement : BcdElement
	{
		public BcdIntegerListElement(ManagementBaseObject wmiObject)
			: base(wmiObject)
		{
			// Direct cast, so the property must hold a ulong[] or InvalidCastException is thrown.
			// A null value casts to a null array, and ToString then throws when it loops over it.
			Integers = (ulong[])wmiObject.Properties["Integers"].Value;
		}

		public BcdIntegerListElement(string objectId, uint typeId, ulong[] integers)
			: base(objectId, typeId)
		{
			Integers = integers;
		}

		public ulong[] Integers { get; private set; }
		public override string ToString()
		{
			// Each value is followed by a space, so [1, 2] gives the base text plus "1 2 " with a
			// trailing space. An empty array leaves only the base text.
			StringBuilder elementDetail = new StringBuilder();
			elementDetail.Append(base.ToString());
			foreach (ulong integer in Integers)
			{
				elementDetail.Append(integer)
					.Append(" ");
			}
			return elementDetail.ToString();
		}
	}

	/// <summary>
	/// Holds a list of object ids, sent as the Ids parameter by SetObjectListElement. As with the
	/// integer list, the array is stored by reference.
	/// </summary>
	public class BcdObjectListElement : BcdElement
	{
		public BcdObjectListElement(ManagementBaseObject wmiObject)
			: base(wmiObject)
		{
			// The cast needs a string[]. A null value leaves Ids null, which ToString would then
			// loop over.
			Ids = (string[])wmiObject.Properties["Ids"].Value;
		}

		public BcdObjectListElement(string objectId, uint typeId, string[] ids)
			: base(objectId, typeId)
		{
			Ids = ids;
		}

		public string[] Ids { get; private set; }
		public override string ToString()
		{
			StringBuilder elementDetail = new StringBuilder();
			elementDetail.Append(base.ToString());
			// Each id is followed by a space, matching the integer list format.
			foreach (string id in Ids)
			{
				elementDetail.Append(id)
					.Append(" ");
			}
			return elementDetail.ToString();
		}
	}

	/// <summary>
	/// Holds a single object id, sent as the Id parameter by SetObjectElement.
	/// </summary>
	public class BcdObjectElement : BcdElement
	{
		public BcdObjectElement(ManagementBaseObject wmiObject)
			: base(wmiObject)
		{
			// ToString on the value means a null Id property throws NullReferenceException here
			// rather than storing null.
			Id = wmiObject.Properties["Id"].Value.ToString();
		}

		public BcdObjectElement(string objectId, uint typeId, string id)
			: base(objectId, typeId)
		{
			Id = id;
		}

		public string Id { get; private set; }
		public override string ToString()
		{
			return base.ToString() + Id;
		}
	}

	/// <summary>
	/// Holds a string element, sent as the String parameter by SetStringElement.
	/// </summary>
	public class BcdStringElement : BcdElement
	{
		public BcdStringElement(ManagementBaseObject wmiObject)
			:base(wmiObject)
		{
			// Cast rather than ToString, so a null property yields a null StringValue without
			// throwing, while a non-string value throws InvalidCastException.
			StringValue = (string)wmiObject.Properties["String"].Value;
		}

		public BcdStringElement(string objectId, uint typeId, string stringValue)
			: base(objectId, typeId)
		{
			StringValue = stringValue;
		}

		public string StringValue { get; private set; }
		public override string ToString()
		{
			return base.ToString() + StringValue;
		}
	}

	#endregion

	/// <summary>
	/// Wraps one WMI BCD object and keeps a cache of its elements keyed by type id. The cache is
	/// filled once at construction; afterwards only DeleteElement and the setters change it.
	/// GetElement with forceRefresh reads current store values but leaves the cache as it was.
	/// </summary>
	public class BcdObject
	{
		#region Private Members

		/// <summary>
		/// Every WMI call in this class goes through this instance. It stays null when the
		/// constructor received null.
		/// </summary>
		private readonly ManagementObject m_wmiObject;
		/// <summary>
		/// Keyed by element TypeId, so at most one element per type. EnumerateElements fills it
		/// with Add, which throws on a repeated key.
		/// </summary>
		private readonly Dictionary<uint, BcdElement> m_elements = new Dictionary<uint, BcdElement>();

		private static Logger logger = LogManager.GetCurrentClassLogger();

		#endregion

		#region Constructors

		/// <summary>
		/// With a null argument nothing is read: Id stays null, TypeId stays 0, the cache stays
		/// empty and m_wmiObject stays null. Otherwise the Id and Type properties must be present,
		/// and Type is parsed from its string form, so "5" becomes 5.
		/// </summary>
		public BcdObject(ManagementObject wmiObject)
		{
			if (wmiObject != null)
			{
				m_wmiObject = wmiObject;
				Id = m_wmiObject.Properties["Id"].Value.ToString();
				TypeId = Convert.ToUInt32(m_wmiObject.Properties["Type"].Value.ToString());
				// Enumeration runs last because it needs m_wmiObject to be set. Its failures are
				// logged and swallowed, so a constructed object may have an empty or partial
				// cache.
				EnumerateElements();
			}
		}

		#endregion

		#region Properties
		public string Id { get; private set; }
		public uint TypeId { get; private set; }
		/// <summary>
		/// Counts cached elements only, so after a failed enumeration it can be lower than the
		/// number stored in WMI.
		/// </summary>
		public int ElementsCount { get { return m_elements.Count; } }
		#endregion

		#region Public Methods

		/// <summary>
		/// Acts only on types present in the cache. An uncached type returns false without
		/// contacting WMI, even if the element exists in the store. There is no try/catch here,
		/// unlike the setters, so a WMI exception reaches the caller.
		/// </summary>
		public bool DeleteElement(uint type)
		{
			bool result = false;

			logger.Debug("Deleting BCD object element identified by type: {0:X}...", type);
			if (m_elements.ContainsKey(type))
			{
				ManagementBaseObject inParams = m_wmiObject.GetMethodParameters("DeleteElement");
				inParams["Type"] = type;
				ManagementBaseObject outParams = m_wmiObject.InvokeMethod("DeleteElement", inParams, null);
				result = Convert.ToBoolean(outParams.Properties["ReturnValue"].Value);
				// The cache entry is removed only when WMI reports success, so a failed delete
				// leaves the cached element in place.
				if (result)
				{
					m_elements.Remove(type);
				}
				logger.Debug("Done. Delete staus: {0}", result);
			}
			else
			{
				logger.Warn("No element with type : {0:X} found.", type);
			}

			return result;
		}

		/// <summary>
		/// Returns the cached element when one exists and no refresh is asked; otherwise it queries
		/// WMI. A queried result is not stored in the cache here, because the setters store it
		/// themselves. Returns null when WMI reports failure or when any exception is thrown, so
		/// callers must check for null.
		/// </summary>
		public BcdElement GetElement(uint type, bool forceRefresh = false)
		{
			BcdElement retElement = null;

			logger.Debug("Requesting BCD object element by type: 0x{0:X}...", type);
			// With forceRefresh false and a cache miss, the WMI branch still runs. The setters
			// rely on this to fetch newly created elements.
			if (!forceRefresh && m_elements.ContainsKey(type))
			{
				retElement = m_elements[type];
				logger.Debug("Element received.");
			}
			else
			{
				try
				{
					ManagementBaseObject inParams = m_wmiObject.GetMethodParameters("GetElement");
					inParams["Type"] = type;
					ManagementBaseObject outParams = m_wmiObject.InvokeMethod("GetElement", inParams, null);
					if (Convert.ToBoolean(outParams.Properties["ReturnValue"].Value))
					{
						// The Element output is an embedded WMI instance, and the factory chooses
						// the wrapper class for it.
						retElement = BcdElementFactory.CreateBcdElement((ManagementBaseObject)outParams.Properties["Element"].Value);
						logger.Debug("Element received.");
					}
					else
					{
						logger.Warn("Unable to access BCD object element.");
					}
				}
				catch (Exception ex)
				{
					logger.Error(ex, "Exception received while accessing element");
				}
			}

			return retElement;
		}

		/// <summary>
		/// Every setter follows one pattern: log, invoke the WMI method with Type plus the value
		/// parameters, and refresh the cache from WMI when ReturnValue is true. A null element
		/// throws NullReferenceException from the log call, which sits outside the try. Failures
		/// inside the try return false.
		/// </summary>
		public bool SetBooleanElement(BcdBooleanElement element)
		{
			bool result = false;

			logger.Debug("Setting BCD Object Boolean element: {0}", element.ToString());
			try
			{
				ManagementBaseObject inParams = m_wmiObject.GetMethodParameters("SetBooleanElement");
				inParams["Type"] = element.TypeId;
				inParams["Boolean"] = element.BooleanValue;
				ManagementBaseObject outParams = m_wmiObject.InvokeMethod("SetBooleanElement", inParams, null);
				if (Convert.ToBoolean(outParams.Properties["ReturnValue"].Value))
				{
					// For an uncached type, GetElement without refresh misses the cache and
					// queries WMI. For a cached type, forceRefresh is needed or the old entry
					// would be returned. Either way the stored value is what WMI reads back. A
					// failed read stores null, and the method still returns true.
					if (!m_elements.ContainsKey(element.TypeId))
					{
						m_elements.Add(element.TypeId, GetElement(element.TypeId, false));
					}
					else
					{
						m_elements[element.TypeId] = GetElement(element.TypeId, true);
					}
					logger.Debug("Element set.");
					result = true;
				}
				else
				{
					logger.Warn("Unable to set Boolean element.");
				}
			}
			catch (Exception ex)
			{
				logger.Warn(ex, "Exception received while setting boolean element");
			}

			return result;
		}

		/// <summary>
		/// Sends IntegerValue as the Integer parameter; the cache refresh follows the same path as
		/// SetBooleanElement.
		/// </summary>
		public bool SetIntegerElement(BcdIntegerElement element)
		{
			bool result = false;

			logger.Debug("Setting BCD Object Integer element: {0}", element.ToString());
			try
			{
				ManagementBaseObject inParams = m_wmiObject.GetMethodParameters("SetIntegerElement");
				inParams["Type"] = element.TypeId;
				inParams["Integer"] = element.IntegerValue;
				ManagementBaseObject outParams = m_wmiObject.InvokeMethod("SetIntegerElement", inParams, null);
				if (Convert.ToBoolean(outParams.Properties["ReturnValue"].Value))
				{
					if (!m_elements.ContainsKey(element.TypeId))
					{
						m_elements.Add(element.TypeId, GetElement(element.TypeId, false));
					}
					else
					{
						m_elements[element.TypeId] = GetElement(element.TypeId, true);
					}
					logger.Debug("Element set.");
					result = true;
				}
				else
				{
					logger.Warn("Unable to set Integer element.");
				}
			}
			catch (Exception ex)
			{
				logger.Warn(ex, "Exception received while setting Integer element");
			}

			return result;
		}

		/// <summary>
		/// Passes the Integers array to WMI unchanged as the Integers parameter, then refreshes the
		/// cache as the other setters do.
		/// </summary>
		public bool SetIntegerListElement(BcdIntegerListElement element)
		{
			bool result = false;

			logger.Debug("Setting BCD object Integer List element: {0}", element.ToString());
			try
			{
				ManagementBaseObject inParams = m_wmiObject.GetMethodParameters("SetIntegerListElement");
				inParams["Type"] = element.TypeId;
				inParams["Integers"] = element.Integers;
				ManagementBaseObject outParams = m_wmiObject.InvokeMethod("SetIntegerListElement", inParams, null);
				if (Convert.ToBoolean(outParams.Properties["ReturnValue"].Value))
				{
					if (!m_elements.ContainsKey(element.TypeId))
					{
						m_elements.Add(element.TypeId, GetElement(element.TypeId, false));
					}
					else
					{
						m_elements[element.TypeId] = GetElement(element.TypeId, true);
					}
					logger.Debug("Element set.");
					result = true;
				}
				else
				{
					logger.Warn("Unable to set Integer List element.");
				}
			}
			catch (Exception ex)
			{
				logger.Warn(ex, "Exception received while setting Integer List element");
			}

			return result;
		}

		/// <summary>
		/// Sends the referenced object's id string as the Id parameter; the result handling matches
		/// the other setters.
		/// </summary>
		public bool SetObjectElement(BcdObjectElement element)
		{
			var result = false;

			logger.Debug("Setting BCD object Object element: {0}", element.ToString());
			try
			{
				var inParams = m_wmiObject.GetMethodParameters("SetObjectElement");
				inParams["Type"] = element.TypeId;
				inParams["Id"] = element.Id;
				var outParams = m_wmiObject.InvokeMethod("SetObjectElement", inParams, null);
				if (Convert.ToBoolean(outParams.Properties["ReturnValue"].Value))
				{
					if (!m_elements.ContainsKey(element.TypeId))
					{
						m_elements.Add(element.TypeId, GetElement(element.TypeId, false));
					}
					else
					{
						m_elements[element.TypeId] = GetElement(element.TypeId, true);
					}
					logger.Debug("Element set.");
					result = true;
				}
				else
				{
					logger.Warn("Unable to set Object element.");
				}
			}
			catch (Exception ex)
			{
				logger.Warn(ex, "Exception received while setting Object element");
			}

			return result;
		}

		/// <summary>
		/// Sends the Ids array as is; on success the cached entry becomes whatever WMI reads back,
		/// not this element.
		/// </summary>
		public bool SetObjectListElement(BcdObjectListElement element)
		{
			var result = false;

			logger.Debug("Setting BCD object Object List element: {0}", element.ToString());
			try
			{
				var inParams = m_wmiObject.GetMethodParameters("SetObjectListElement");
				inParams["Type"] = element.TypeId;
				inParams["Ids"] = element.Ids;
				var outParams = m_wmiObject.InvokeMethod("SetObjectListElement", inParams, null);
				if (Convert.ToBoolean(outParams.Properties["ReturnValue"].Value))
				{
					if (!m_elements.ContainsKey(element.TypeId))
					{
						m_elements.Add(element.TypeId, GetElement(element.TypeId, false));
					}
					else
					{
						m_elements[element.TypeId] = GetElement(element.TypeId, true);
					}
					logger.Debug("Element set.");
					result = true;
				}
				else
				{
					logger.Warn("Unable to set Object List element.");
				}
			}
			catch (Exception ex)
			{
				logger.Warn(ex, "Exception received while setting Object List element");
			}

			return result;
		}

		/// <summary>
		/// Sends StringValue as the String parameter; a null StringValue is passed through as null.
		/// </summary>
		public bool SetStringElement(BcdStringElement element)
		{
			bool result = false;

			logger.Debug("Setting BCD Object String element: {0}", element.ToString());
			try
			{
				ManagementBaseObject inParams = m_wmiObject.GetMethodParameters("SetStringElement");
				inParams["Type"] = element.TypeId;
				inParams["String"] = element.StringValue;
				ManagementBaseObject outParams = m_wmiObject.InvokeMethod("SetStringElement", inParams, null);
				if (Convert.ToBoolean(outParams.Properties["ReturnValue"].Value))
				{
					if (!m_elements.ContainsKey(element.TypeId))
					{
						m_elements.Add(element.TypeId, GetElement(element.TypeId, false));
					}
					else
					{
						m_elements[element.TypeId] = GetElement(element.TypeId, true);
					}
					logger.Debug("Element set.");
					result = true;
				}
				else
				{
					logger.Warn("Unable to set String element.");
				}
			}
			catch (Exception ex)
			{
				logger.Warn(ex, "Exception received while setting String element");
			}

			return result;
		}

		/// <summary>
		/// Sends only DeviceType and AdditionalOptions from element.Device. Device data that
		/// carries a path or a parent goes through SetFileDeviceElement or
		/// SetPartitionDeviceElement, which add those parameters.
		/// </summary>
		public bool SetDeviceElement(BcdDeviceElement element)
		{
			bool result = false;

			logger.Debug("Setting BCD Object Device element: {0}", element.ToString());
			try
			{
				ManagementBaseObject inParams = m_wmiObject.GetMethodParameters("SetDeviceElement");
				inParams["Type"] = element.TypeId;
				inParams["DeviceType"] = element.Device.DeviceType;
				inParams["AdditionalOptions"] = element.Device.AdditionalOptions;
				ManagementBaseObject outParams = m_wmiObject.InvokeMethod("SetDeviceElement", inParams, null);
				if (Convert.ToBoolean(outParams.Properties["ReturnValue"].Value))
				{
					if (!m_elements.ContainsKey(element.TypeId))
					{
						m_elements.Add(element.TypeId, GetElement(element.TypeId, false));
					}
					else
					{
						m_elements[element.TypeId] = GetElement(element.TypeId, true);
					}
					logger.Debug("Element set.");
					result = true;
				}
				else
				{
					logger.Warn("Unable to set Device element.");
				}
			}
			catch (Exception ex)
			{
				logger.Warn(ex, "Exception received while setting Device element");
			}

			return result;
		}

		/// <summary>
		/// Requires element.Device to be a BcdDeviceFileData. Any other type throws
		/// InvalidCastException, which is caught and yields false. The file data's Parent supplies
		/// the parent device type and options, so a null Parent also ends in the catch.
		/// </summary>
		public bool SetFileDeviceElement(BcdDeviceElement element)
		{
			bool result = false;

			logger.Debug("Setting BCD Object Device File element: {0}", element.ToString());
			try
			{
				ManagementBaseObject inParams = m_wmiObject.GetMethodParameters("SetFileDeviceElement");
				inParams["Type"] = element.TypeId;
				inParams["DeviceType"] = element.Device.DeviceType;
				inParams["AdditionalOptions"] = element.Device.AdditionalOptions;
				inParams["Path"] = ((BcdDeviceFileData)element.Device).Path;
				inParams["ParentDeviceType"] = ((BcdDeviceFileData)element.Device).Parent.DeviceType;
				inParams["ParentAdditionalOptions"] = ((BcdDeviceFileData)element.Device).Parent.AdditionalOptions;
				// ParentPath defaults to empty, so a parent data class without a Path property
				// still sends a defined value.
				inParams["ParentPath"] = String.Empty;				
				// Reflection reads a public Path property from the parent's runtime type,
				// whichever data class it is. If that property holds something other than a
				// string, the as cast sends null.
				PropertyInfo parentPathPropertyInfo = ((BcdDeviceFileData)element.Device).Parent.GetType().GetProperty("Path");
				if (parentPathPropertyInfo != null)
				{
					string parentPath = parentPathPropertyInfo.GetValue(((BcdDeviceFileData)element.Device).Parent, null) as string;
					inParams["ParentPath"] = parentPath;
				}
				ManagementBaseObject outParams = m_wmiObject.InvokeMethod("SetFileDeviceElement", inParams, null);
				if (Convert.ToBoolean(outParams.Properties["ReturnValue"].Value))
				{
					if (!m_elements.ContainsKey(element.TypeId))
					{
						m_elements.Add(element.TypeId, GetElement(element.TypeId, false));
					}
					else
					{
						m_elements[element.TypeId] = GetElement(element.TypeId, true);
					}
					logger.Debug("Element set.");
					result = true;
				}
				else
				{
					logger.Warn("Unable to set Device File element.");
				}
			}
			catch (Exception ex)
			{
				logger.Warn(ex, "Exception received while setting Device File element");
			}

			return result;
		}

		/// <summary>
		/// Requires a BcdDevicePartitionData and adds its Path to the device parameters. No parent
		/// fields are sent, unlike the file variant.
		/// </summary>
		public bool SetPartitionDeviceElement(BcdDeviceElement element)
		{
			bool result = false;

			logger.Debug("Setting BCD Object Device Partition element: {0}", element.ToString());
			try
			{
				ManagementBaseObject inParams = m_wmiObject.GetMethodParameters("SetPartitionDeviceElement");
				inParams["Type"] = element.TypeId;
				inParams["DeviceType"] = element.Device.DeviceType;
				inParams["AdditionalOptions"] = element.Device.AdditionalOptions;
				inParams["Path"] = ((BcdDevicePartitionData)element.Device).Path;
				ManagementBaseObject outParams = m_wmiObject.InvokeMethod("SetPartitionDeviceElement", inParams, null);
				if (Convert.ToBoolean(outParams.Properties["ReturnValue"].Value))
				{
					if (!m_elements.ContainsKey(element.TypeId))
					{
						m_elements.Add(element.TypeId, GetElement(element.TypeId, false));
					}
					else
					{
						m_elements[element.TypeId] = GetElement(element.TypeId, true);
					}
					logger.Debug("Element set.");
					result = true;
				}
				else
				{
					logger.Warn("Unable to set Device Partition element.");
				}
			}
			catch (Exception ex)
			{
				logger.Warn(ex, "Exception received while setting Device Partition element");
			}

			return result;
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// Called only from the constructor. Each WMI element instance returned is wrapped by the
		/// factory and cached under its TypeId.
		/// </summary>
		private void EnumerateElements()
		{
			logger.Debug("Enumerating BCD object elements...");
			try
			{
				ManagementBaseObject inParams = m_wmiObject.GetMethodParameters("EnumerateElements");
				ManagementBaseObject outParams = m_wmiObject.InvokeMethod("EnumerateElements", inParams, null);
				// The indexer outParams["ReturnValue"] reads the same property value that
				// Properties["ReturnValue"].Value reads in the other methods.
				if (Convert.ToBoolean(outParams["ReturnValue"]))
				{
					foreach (ManagementBaseObject element in (ManagementBaseObject[])outParams.Properties["Elements"].Value)
					{
						BcdElement bcdElement = BcdElementFactory.CreateBcdElement(element);
						// Add throws on a TypeId already present. The catch below then ends the
						// loop, and the elements added before it stay in the cache.
						m_elements.Add(bcdElement.TypeId, bcdElement);
					}
					logger.Debug("Done. {0} elements detected.", m_elements.Count);
				}
				else
				{
					logger.Error("Unable to enumerate elements");
				}
			}
			catch (Exception ex)
			{
				// Errors are logged and not rethrown, so construction succeeds even when
				// enumeration fails.
				logger.Error(ex, "Exception received while enumerating elements");
			}
		}
		#endregion
	}
}
