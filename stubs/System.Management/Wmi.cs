// Stand-in for WMI (System.Management) on non-Windows builds. Instances come from the simulated
// machine's wmi.xml, read afresh on each query:
//   <wmi><namespace name="root\cimv2"><instance class="Win32_BIOS"><p n="SerialNumber">X</p>...
// A property's type is its t attribute (string when absent): bool, char16 (empty for NUL), uint8..uint64,
// sint8..sint64, or an array of them (type[]) whose items are <v> elements; uint8[] may also be
// written as hex text. An empty element without t is null. Queries are simple WQL:
// SELECT * FROM Class [WHERE Prop = Value [AND ...]]. Only the members the service calls are here.
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using StandIn;

namespace System.Management
{
    /// <summary>
    /// The machine's WMI repository: wmi.xml under the simulated machine folder.
    /// </summary>
    internal static class Repository
    {
        public static string FilePath
        {
            get { return Path.Combine(Machine.Root, "wmi.xml"); }
        }

        /// <summary>
        /// The instances of a class in a namespace ("root\cimv2" when none is given).
        /// </summary>
        public static IEnumerable<ManagementObject> Instances(string scope, string className)
        {
            string ns = NormalizeNamespace(scope);
            XDocument document;
            try
            {
                document = XDocument.Load(FilePath);
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
            {
                throw new ManagementException("Access denied: " + ex.Message);
            }
            XElement space = document.Root.Elements("namespace").FirstOrDefault(n => NormalizeNamespace((string)n.Attribute("name")) == ns);
            if (space == null)
            {
                throw new ManagementException("Invalid namespace " + scope);
            }
            List<XElement> instances = space.Elements("instance").Where(i => string.Equals((string)i.Attribute("class"), className, StringComparison.OrdinalIgnoreCase)).ToList();
            if (instances.Count == 0 && !space.Elements("class").Any(c => string.Equals((string)c.Attribute("name"), className, StringComparison.OrdinalIgnoreCase)))
            {
                throw new ManagementException("Invalid class " + className);
            }
            return instances.Select(i => new ManagementObject(i.Elements("p").Select(ReadProperty), className));
        }

        private static string NormalizeNamespace(string scope)
        {
            if (string.IsNullOrEmpty(scope))
            {
                return @"root\cimv2";
            }
            string ns = scope.Replace('/', '\\');
            if (ns.StartsWith(@"\\"))
            {
                ns = ns.Substring(ns.IndexOf('\\', 2) + 1);
            }
            return ns.ToLowerInvariant();
        }

        private static PropertyData ReadProperty(XElement element)
        {
            string type = (string)element.Attribute("t");
            object value;
            if (type == null)
            {
                value = element.IsEmpty ? null : element.Value;
            }
            else if (type == "uint8[]" && !element.HasElements)
            {
                value = element.Value.Split((char[])null, StringSplitOptions.RemoveEmptyEntries).Select(b => byte.Parse(b, NumberStyles.HexNumber)).ToArray();
            }
            else if (type.EndsWith("[]"))
            {
                string itemType = type.Substring(0, type.Length - 2);
                List<object> items = element.Elements("v").Select(v => Convert(itemType, v.Value)).ToList();
                Array array = Array.CreateInstance(ClrType(itemType), items.Count);
                for (int i = 0; i < items.Count; i++)
                {
                    array.SetValue(items[i], i);
                }
                value = array;
            }
            else
            {
                value = Convert(type, element.Value);
            }
            return new PropertyData((string)element.Attribute("n"), value);
        }

        private static Type ClrType(string type)
        {
            return Convert(type, type == "string" ? "" : type == "bool" ? "false" : type == "char16" ? "A" : "0").GetType();
        }

        private static object Convert(string type, string text)
        {
            CultureInfo c = CultureInfo.InvariantCulture;
            switch (type)
            {
                case "bool": return bool.Parse(text);
                case "char16": return text.Length == 0 ? '\0' : text[0];
                case "uint8": return byte.Parse(text, c);
                case "uint16": return ushort.Parse(text, c);
                case "uint32": return uint.Parse(text, c);
                case "uint64": return ulong.Parse(text, c);
                case "sint8": return sbyte.Parse(text, c);
                case "sint16": return short.Parse(text, c);
                case "sint32": return int.Parse(text, c);
                case "sint64": return long.Parse(text, c);
                default: return text;
            }
        }
    }

    public class ManagementException : SystemException
    {
        public ManagementException(string message) : base(message)
        {
        }
    }

    public class PropertyData
    {
        internal PropertyData(string name, object value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; private set; }

        public object Value { get; set; }
    }

    public class PropertyDataCollection : IEnumerable
    {
        private readonly Dictionary<string, PropertyData> m_properties = new Dictionary<string, PropertyData>(StringComparer.OrdinalIgnoreCase);

        internal PropertyDataCollection(IEnumerable<PropertyData> properties)
        {
            foreach (PropertyData property in properties)
            {
                m_properties[property.Name] = property;
            }
        }

        public virtual PropertyData this[string propertyName]
        {
            get
            {
                PropertyData property;
                if (!m_properties.TryGetValue(propertyName, out property))
                {
                    throw new ManagementException("Not found: " + propertyName);
                }
                return property;
            }
        }

        internal void Set(string propertyName, object value)
        {
            m_properties[propertyName] = new PropertyData(propertyName, value);
        }

        public IEnumerator GetEnumerator()
        {
            return m_properties.Values.GetEnumerator();
        }
    }

    public class ManagementBaseObject : IDisposable
    {
        internal ManagementBaseObject(IEnumerable<PropertyData> properties, string className)
        {
            Properties = new PropertyDataCollection(properties);
            ClassName = className;
        }

        internal string ClassName { get; private set; }

        public virtual PropertyDataCollection Properties { get; private set; }

        public object this[string propertyName]
        {
            get { return Properties[propertyName].Value; }
            set { Properties.Set(propertyName, value); }
        }

        public object GetPropertyValue(string propertyName)
        {
            return this[propertyName];
        }

        public void Dispose()
        {
        }
    }

    public class InvokeMethodOptions
    {
    }

    public class ObjectGetOptions
    {
    }

    public enum ImpersonationLevel
    {
        Default,
        Anonymous,
        Identify,
        Impersonate,
        Delegate,
    }

    public class ConnectionOptions
    {
        /// <summary>
        /// Impersonation and EnablePrivileges are only stored, and nothing here reads them. In WMI
        /// they set impersonation and privileges for the connection.
        /// </summary>
        public ImpersonationLevel Impersonation { get; set; }

        public bool EnablePrivileges { get; set; }
    }

    public class ManagementScope
    {
        public ManagementScope(string path)
        {
            Path = path;
        }

        internal string Path { get; private set; }

        public ConnectionOptions Options { get; set; }
    }

    /// <summary>
    /// A class of a namespace, whose static methods would be invoked on it.
    /// </summary>
    public class ManagementClass : ManagementObject
    {
        public ManagementClass(string scope, string path, ObjectGetOptions options) : base(new PropertyData[0], path)
        {
            Scope = new ManagementScope(scope);
        }

        public ManagementScope Scope { get; private set; }
    }

    /// <summary>
    /// The repository holds instances only: it serves no methods, and invoking one fails as WMI
    /// fails for a method the provider does not implement.
    /// </summary>
    public class ManagementObject : ManagementBaseObject
    {
        internal ManagementObject(IEnumerable<PropertyData> properties, string className) : base(properties, className)
        {
        }

        /// <summary>
        /// Any method name gives an empty parameter object here, while WMI gives the method's
        /// declared in-parameters.
        /// </summary>
        public ManagementBaseObject GetMethodParameters(string methodName)
        {
            return new ManagementBaseObject(new PropertyData[0], "__PARAMETERS");
        }

        /// <summary>
        /// InvokeMethod always throws a ManagementException here, whatever the method or its
        /// parameters, while WMI runs the method the provider implements and returns its
        /// out-parameters.
        /// </summary>
        public ManagementBaseObject InvokeMethod(string methodName, ManagementBaseObject inParameters, InvokeMethodOptions options)
        {
            throw new ManagementException("Not supported: " + ClassName + "." + methodName);
        }
    }

    public class ManagementObjectCollection : IEnumerable, IDisposable
    {
        private readonly List<ManagementObject> m_objects;

        internal ManagementObjectCollection(IEnumerable<ManagementObject> objects)
        {
            m_objects = objects.ToList();
        }

        public int Count
        {
            get { return m_objects.Count; }
        }

        public IEnumerator GetEnumerator()
        {
            return m_objects.GetEnumerator();
        }

        public void Dispose()
        {
        }
    }

    public class ManagementObjectSearcher : IDisposable
    {
        private static readonly Regex Select = new Regex(@"^\s*SELECT\s+.+?\s+FROM\s+(\w+)(?:\s+WHERE\s+(.+?))?\s*$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        private static readonly Regex Condition = new Regex(@"^\s*(\w+)\s*(=|<>|!=)\s*(?:'([^']*)'|""([^""]*)""|(\S+))\s*$");

        private readonly string m_scope;
        private readonly string m_query;

        public ManagementObjectSearcher(string queryString) : this(null, queryString)
        {
        }

        public ManagementObjectSearcher(string scope, string queryString)
        {
            m_scope = scope;
            m_query = queryString;
        }

        public ManagementObjectCollection Get()
        {
            // The select list is not applied, so every property of an instance comes back even for
            // a query such as SELECT Name, which in WMI returns only the named properties. WHERE
            // accepts only =, <> and != joined by AND. OR, LIKE and other WQL forms that WMI
            // accepts throw "Invalid query" here.
            Match match = Select.Match(m_query);
            if (!match.Success)
            {
                throw new ManagementException("Invalid query " + m_query);
            }
            IEnumerable<ManagementObject> objects = Repository.Instances(m_scope, match.Groups[1].Value);
            if (match.Groups[2].Success)
            {
                foreach (string part in Regex.Split(match.Groups[2].Value, @"\s+AND\s+", RegexOptions.IgnoreCase))
                {
                    Match condition = Condition.Match(part);
                    if (!condition.Success)
                    {
                        throw new ManagementException("Invalid query " + m_query);
                    }
                    string name = condition.Groups[1].Value;
                    bool equal = condition.Groups[2].Value == "=";
                    string value = condition.Groups[3].Success ? condition.Groups[3].Value : condition.Groups[4].Success ? condition.Groups[4].Value : condition.Groups[5].Value;
                    objects = objects.Where(o => Matches(o, name, value) == equal).ToList();
                }
            }
            return new ManagementObjectCollection(objects);
        }

        private static bool Matches(ManagementObject instance, string name, string value)
        {
            object actual = instance[name];
            string text = actual is IFormattable ? ((IFormattable)actual).ToString(null, CultureInfo.InvariantCulture) : Convert.ToString(actual);
            return string.Equals(text, value.Replace(@"\\", @"\"), StringComparison.OrdinalIgnoreCase);
        }

        public void Dispose()
        {
        }
    }

    public class EventArrivedEventArgs : EventArgs
    {
    }

    public delegate void EventArrivedEventHandler(object sender, EventArrivedEventArgs e);

    /// <summary>
    /// Raises EventArrived whenever wmi.xml changes while started, whatever the event query.
    /// </summary>
    public class ManagementEventWatcher : IDisposable
    {
        private readonly object m_lock = new object();
        private Threading.Timer m_timer;
        private DateTime m_lastWrite;

        /// <summary>
        /// Both arguments are ignored. WMI delivers only events that match the query, and its
        /// EventArrivedEventArgs carries the event object. This watcher instead raises EventArrived
        /// with empty arguments whenever a poll sees a new write time on wmi.xml.
        /// </summary>
        public ManagementEventWatcher(string scope, string query)
        {
        }

        public event EventArrivedEventHandler EventArrived;

        public void Start()
        {
            lock (m_lock)
            {
                if (m_timer == null)
                {
                    m_lastWrite = File.GetLastWriteTimeUtc(Repository.FilePath);
                    m_timer = new Threading.Timer(Poll, null, 500, 500);
                }
            }
        }

        public void Stop()
        {
            lock (m_lock)
            {
                if (m_timer != null)
                {
                    m_timer.Dispose();
                    m_timer = null;
                }
            }
        }

        public void Dispose()
        {
            Stop();
        }

        private void Poll(object state)
        {
            lock (m_lock)
            {
                DateTime lastWrite = File.GetLastWriteTimeUtc(Repository.FilePath);
                if (m_timer == null || lastWrite == m_lastWrite)
                {
                    return;
                }
                m_lastWrite = lastWrite;
            }
            EventArrived?.Invoke(this, new EventArrivedEventArgs());
        }
    }
}
