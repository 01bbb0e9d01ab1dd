// Stand-in for the WMI classes of System.Management that ElvaVia calls. Mono's own assembly throws
// NotImplementedException, so this one is copied beside the program and answers "SELECT * FROM
// <class> [WHERE <property> = '<value>']" from the stand-in machine's device list: a text file whose
// path is the environment variable ELVAVIA_MACHINE, or machine.txt beside this assembly. Each line
// of it is "<WMI class> | <property>=<value> | <property>=<value> ..."; '#' starts a comment.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace System.Management
{
    public class ManagementQuery
    {
        internal ManagementQuery() { }
    }

    public class ObjectQuery : ManagementQuery
    {
        internal string className;
        internal string condition;
    }

    public class WqlObjectQuery : ObjectQuery
    {
    }

    public class SelectQuery : WqlObjectQuery
    {
        public SelectQuery(string className)
        {
            this.className = className;
        }

        public string Condition
        {
            get { return condition; }
            set { condition = value; }
        }
    }

    public class ManagementBaseObject
    {
        internal readonly Dictionary<string, object> properties;

        internal ManagementBaseObject(Dictionary<string, object> properties)
        {
            this.properties = properties;
        }

        /// <summary>
        /// A property that is not in the device list line gives null in this stub, unlike
        /// System.Management, where the indexer throws a ManagementException for an unknown
        /// property.
        /// </summary>
        public object this[string propertyName]
        {
            get
            {
                properties.TryGetValue(propertyName, out object value);
                return value;
            }
        }
    }

    public class ManagementObject : ManagementBaseObject
    {
        internal ManagementObject(Dictionary<string, object> properties) : base(properties) { }
    }

    public class ManagementObjectCollection
    {
        private readonly List<ManagementObject> list;

        internal ManagementObjectCollection(List<ManagementObject> list)
        {
            this.list = list;
        }

        public int Count => list.Count;

        public ManagementObjectEnumerator GetEnumerator() { return new ManagementObjectEnumerator(list); }

        public class ManagementObjectEnumerator : IDisposable
        {
            private readonly List<ManagementObject> list;
            private int index = -1;

            internal ManagementObjectEnumerator(List<ManagementObject> list)
            {
                this.list = list;
            }

            public ManagementBaseObject Current => list[index];
            public bool MoveNext() { return ++index < list.Count; }
            public void Dispose() { }
        }
    }

    public class ManagementObjectSearcher
    {
        private readonly ObjectQuery query;

        /// <summary>
        /// The scope argument is ignored in this stub, whereas System.Management uses it as the WMI
        /// namespace path to connect to.
        /// </summary>
        public ManagementObjectSearcher(string scope, string queryString)
        {
            var m = Regex.Match(queryString, @"^\s*SELECT\s+\*\s+FROM\s+(\w+)(?:\s+WHERE\s+(.*))?$", RegexOptions.IgnoreCase);
            if (!m.Success) throw new ArgumentException("Invalid query");
            query = new ObjectQuery { className = m.Groups[1].Value, condition = m.Groups[2].Success ? m.Groups[2].Value : null };
        }

        public ManagementObjectSearcher(ObjectQuery query)
        {
            this.query = query;
        }

        public ManagementObjectCollection Get()
        {
            string property = null, value = null;
            if (!string.IsNullOrEmpty(query.condition))
            {
                var m = Regex.Match(query.condition, @"^\s*(\w+)\s*=\s*'((?:[^'\\]|\\.)*)'\s*$");
                if (!m.Success) throw new ArgumentException("Invalid query");
                property = m.Groups[1].Value;
                value = Regex.Replace(m.Groups[2].Value, @"\\(.)", "$1");
            }
            var found = new List<ManagementObject>();
            foreach (var line in File.ReadAllLines(MachineFile()))
            {
                var fields = line.Split('#')[0].Split('|').Select(x => x.Trim()).ToArray();
                if (fields.Length < 2 || !fields[0].Equals(query.className, StringComparison.OrdinalIgnoreCase)) continue;
                var properties = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
                foreach (var field in fields.Skip(1))
                {
                    int eq = field.IndexOf('=');
                    // Every property value is kept as a string in this stub, while real WMI
                    // returns typed values such as uint or bool, so casts that work against WMI
                    // can fail here.
                    if (eq > 0) properties[field.Substring(0, eq).Trim()] = field.Substring(eq + 1).Trim();
                }
                if (property != null && !(properties.TryGetValue(property, out object v) && string.Equals((string)v, value, StringComparison.OrdinalIgnoreCase))) continue;
                found.Add(new ManagementObject(properties));
            }
            return new ManagementObjectCollection(found);
        }

        private static string MachineFile()
        {
            string path = Environment.GetEnvironmentVariable("ELVAVIA_MACHINE");
            if (string.IsNullOrEmpty(path)) path = Path.Combine(Path.GetDirectoryName(typeof(ManagementObjectSearcher).Assembly.Location), "machine.txt");
            return path;
        }
    }
}
