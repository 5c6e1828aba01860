/*
 * Wraps the WMI BcdStore class in root\WMI. Open connects with impersonation and privileges
 * enabled, calls OpenStore on the path given to the constructor, and keeps the returned store
 * object. EnumerateObjects, OpenObject, CreateObject and DeleteObject each invoke the WMI method
 * of the same name on that kept object, and do nothing unless Open has succeeded. Objects that WMI
 * hands back are rebuilt through non-public ManagementBaseObject members so they are bound to the
 * class's scope. Failures are logged and reported through null or false returns rather than
 * thrown.
 */
using System;
using System.Collections.Generic;
using System.Management;
using System.Reflection;
using NLog;

namespace SystemMigrator.SystemBootability.BCD
{
    public class BcdStore
    {
        public string StorePath { get; private set; }

        private static Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// When true, Open refuses an empty StorePath; it is set in the constructor and never
        /// changed afterwards.
        /// </summary>
        private bool m_systemStoreProtection = false;
        /// <summary>
        /// Gate for every store operation; it is set true only after OpenStore reports success and
        /// reset to false on each failed Open.
        /// </summary>
        private bool m_isStoreOpened = false;

        /// <summary>
        /// Its Scope carries the impersonation options and is reused to rebind every object
        /// returned by WMI.
        /// </summary>
        private ManagementClass m_bcdStoreClass = null;
        /// <summary>
        /// Store instance returned by OpenStore and rebound to the class scope; every object-level
        /// call goes through it, and it is meaningful only while m_isStoreOpened is true.
        /// </summary>
        private ManagementObject m_bcdStore = null;

        /// <summary>
        /// Only records settings; nothing touches WMI until Open is called. Protection defaults to
        /// on, so new BcdStore() with no arguments can never open a store.
        /// </summary>
        public BcdStore(string bcdStorePath = "", bool systemStoreProtection = true)
        {
            StorePath = bcdStorePath;
            m_systemStoreProtection = systemStoreProtection;
            m_isStoreOpened = false;
        }

        /// <summary>
        /// Returns true only when OpenStore succeeds; every other path leaves the store closed and
        /// returns false, so callers must check the result before using the other methods.
        /// </summary>
        public virtual bool Open()
        {
            ConnectionOptions options;
            bool retVal = false;

            logger.Debug("Opening BCD store {0}...", StorePath);

            // System store protection
            if ((string.IsNullOrEmpty(StorePath)) && (m_systemStoreProtection))
            {
                // An empty path is refused only while protection is on; with protection off it is
                // passed to OpenStore unchanged.
                logger.Warn("Cannot open system store as additional protection is enabled.");
                m_isStoreOpened = false;
            }
            else
            {
                try
                {
                    // Initialize the BcdStore class
                    options = new ConnectionOptions
                    {
                        Impersonation = ImpersonationLevel.Impersonate,
                        EnablePrivileges = true
                    };
                    m_bcdStoreClass = new ManagementClass(@"root\WMI", "BcdStore", null);
                    // Impersonation and privileges apply to every call made through this scope.
                    m_bcdStoreClass.Scope.Options = options;

                    // Open the store
                    var methodParams = m_bcdStoreClass.GetMethodParameters("OpenStore");
                    methodParams["File"] = StorePath;
                    // Invoked on the class itself because no store instance exists yet; the opened
                    // store comes back in the Store output property.
                    var result = m_bcdStoreClass.InvokeMethod("OpenStore", methodParams, null);

                    // Check result and return value
                    if (Convert.ToBoolean(result["ReturnValue"]))
                    {
                        // Reads the non-public _wbemObject field of the returned Store and pairs
                        // it with the class Scope; GetBaseObject then builds a ManagementObject
                        // from them, so later calls on m_bcdStore go through the scope configured
                        // above.
                        object[] param = {typeof(ManagementBaseObject).GetField("_wbemObject", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(result["Store"]), m_bcdStoreClass.Scope};

                        m_bcdStore = (ManagementObject)typeof(ManagementBaseObject).GetMethod("GetBaseObject", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, param);
                        retVal = true;
                        // Set only here, after m_bcdStore is assigned, so the gate never opens
                        // before a store object exists.
                        m_isStoreOpened = true;
                        logger.Debug("Done. Store is now opened.");
                    }
                    else
                    {
                        logger.Error("Unable to open specified BCD store: {0}", StorePath);
                        m_isStoreOpened = false;
                    }
                }
                catch (Exception ex)
                {
                    logger.Error(ex, "Exception received while trying to open the store");
                    m_isStoreOpened = false;
                }
            }

            return retVal;
        }

        /// <summary>
        /// Returns null when the store is closed, the call fails, an exception occurs, or no
        /// Objects property comes back. Otherwise it returns an array that may be shorter than what
        /// WMI returned, because objects that fail conversion are dropped.
        /// </summary>
        public virtual BcdObject[] EnumerateObjects(BcdObjectType type)
        {
            BcdObject[] returnObject = null;

            // Try to enumerate store objects
            if (m_isStoreOpened)
            {
                logger.Debug("Enumerating Store objects of type {0}...", type);

                try
                {
                    var methodParams = m_bcdStore.GetMethodParameters("EnumerateObjects");
                    methodParams["Type"] = type;
                    var result = m_bcdStore.InvokeMethod("EnumerateObjects", methodParams, null);

                    if (Convert.ToBoolean(result["ReturnValue"]))
                    {
                        if (result.Properties["Objects"] != null)
                        {
                            // For example, three returned objects with one failing conversion give
                            // a two-element array, and the count logged next is that filtered
                            // length.
                            returnObject = ConvertWmiObjectToBcdObject((ManagementBaseObject[])result.Properties["Objects"].Value);

                            logger.Debug("Done. Store contains {0} objects of type {1}", returnObject.Length, type);
                        }
                        else
                        {
                            logger.Debug("No objects of type {0} detected in store", type);
                        }
                    }
                    else
                    {
                        logger.Error("Unable to enumerate specified object type: {0}", type);
                    }
                }
                catch (Exception e)
                {
                    logger.Error(e, "Exception received while trying to enumerate store objects");
                }
            }

            return returnObject;
        }

        /// <summary>
        /// Unlike the other calls, this returns the raw ManagementObject rather than a BcdObject.
        /// It returns null for a closed store, a null or empty id, a failed call or an exception.
        /// </summary>
        public ManagementObject OpenObject(string objectId)
        {
            ManagementObject returnObject = null;

            if (m_isStoreOpened && !string.IsNullOrEmpty(objectId))
            {
                try
                {
                    var methodParams = m_bcdStore.GetMethodParameters("OpenObject");
                    methodParams["Id"] = objectId;
                    var result = m_bcdStore.InvokeMethod("OpenObject", methodParams, null);

                    if (Convert.ToBoolean(result["ReturnValue"]))
                    {
                        // Same rebinding as in Open, applied to the Object output so that the
                        // result uses the class scope.
                        object[] param = { typeof(ManagementBaseObject).GetField("_wbemObject", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(result["Object"]), m_bcdStoreClass.Scope };

                        returnObject = (ManagementObject)typeof(ManagementBaseObject).GetMethod("GetBaseObject", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, param);
                    }
                    else
                    {
                        logger.Error("Unable to open specified object: {0}", objectId);
                    }
                }
                catch (Exception e)
                {
                    logger.Error(e, "Exception received while trying to open object");
                }
            }

            return returnObject;
        }

        /// <summary>
        /// Returns null for a closed store, an empty id, a failed call or an exception. It also
        /// returns null when WMI created the object but the conversion fails, so null does not
        /// prove that nothing was created.
        /// </summary>
        public BcdObject CreateObject(string objectId, uint type)
        {
            BcdObject returnObject = null;

            if (m_isStoreOpened && !string.IsNullOrEmpty(objectId))
            {
                try
                {
                    var methodParams = m_bcdStore.GetMethodParameters("CreateObject");
                    methodParams["Id"] = objectId;
                    methodParams["Type"] = type;
                    var result = m_bcdStore.InvokeMethod("CreateObject", methodParams, null);

                    // Check result
                    if (Convert.ToBoolean(result["ReturnValue"]))
                    {
                        returnObject = ConvertWmiObjectToBcdObject((ManagementBaseObject)result.Properties["Object"].Value);
                    }
                    else
                    {
                        logger.Error("Unable to create specified object: {0}", objectId);
                    }
                }
                catch (Exception e)
                {
                    logger.Error(e, "Exception received while trying to create object");
                }
            }

            return returnObject;
        }

        /// <summary>
        /// True only when WMI reports success. A closed store or an empty id returns false without
        /// calling WMI, although the debug line above is still logged.
        /// </summary>
        public bool DeleteObject(string objectId)
        {
            bool retVal = false;

            logger.Debug("Deleting Sore BCD object by ID: {0}...", objectId);

            if (m_isStoreOpened && !string.IsNullOrEmpty(objectId))
            {
                try
                {
                    var methodParams = m_bcdStore.GetMethodParameters("DeleteObject");
                    methodParams["Id"] = objectId;
                    var result = m_bcdStore.InvokeMethod("DeleteObject", methodParams, null);

                    if (Convert.ToBoolean(result["ReturnValue"]))
                    {
                        retVal = true;
                    }
                    else
                    {
                        logger.Error("Unable to delete specified object: {0}", objectId);
                    }
                }
                catch (Exception e)
                {
                    logger.Error(e, "Exception received while trying to delete object");
                }
            }

            return retVal;
        }

        /// <summary>
        /// Rebinds one WMI object to the class scope in the same way Open does and wraps it in a
        /// BcdObject; any exception is logged and yields null instead of propagating.
        /// </summary>
        private BcdObject ConvertWmiObjectToBcdObject(ManagementBaseObject wmiObject)
        {
            BcdObject returnObject = null;

            try
            {
                object[] param = {typeof(ManagementBaseObject).GetField("_wbemObject", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(wmiObject), m_bcdStoreClass.Scope};

                returnObject = new BcdObject((ManagementObject)typeof(ManagementBaseObject).GetMethod("GetBaseObject", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, param));
            }
            catch (Exception e)
            {
                logger.Error(e, "Unable to convert WMI to BCD object");
            }

            return returnObject;
        }

        /// <summary>
        /// Converts each element through the single-object overload and keeps only non-null results
        /// in their original order, so an empty input gives an empty array. A null array throws
        /// here, and EnumerateObjects catches and logs that.
        /// </summary>
        private BcdObject[] ConvertWmiObjectToBcdObject(ManagementBaseObject[] wmiObjects)
        {
            List<BcdObject> bcdObjects = new List<BcdObject>();

            foreach (ManagementBaseObject wmiObject in wmiObjects)
            {
                BcdObject bcdObject = ConvertWmiObjectToBcdObject(wmiObject);

                if (bcdObject != null)
                {
                    bcdObjects.Add(bcdObject);
                }
            }

            return bcdObjects.ToArray();
        }
    }
}
