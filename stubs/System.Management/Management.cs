// Stand-in for Windows Management Instrumentation (System.Management), which this machine lacks.
// It answers only the two queries the login dialog makes, from this machine: Win32_BaseBoard's
// SerialNumber from /sys/class/dmi/id/board_serial (empty where it can't be read) and
// Win32_MotherboardDevice's SystemName from the machine's name.
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace System.Management
{
    /// <summary>
    /// Get matches only the class name the query ends with and returns at most one ManagementObject
    /// holding that single property.
    /// </summary>
    public class ManagementObject
    {
        private readonly Dictionary<string, object> properties = new Dictionary<string, object>();

        public object this[string propertyName]
        {
            get { return properties[propertyName]; }
            internal set { properties[propertyName] = value; }
        }
    }

    public class ManagementObjectCollection : IEnumerable
    {
        private readonly List<ManagementObject> objects;

        internal ManagementObjectCollection(List<ManagementObject> objects)
        {
            this.objects = objects;
        }

        public IEnumerator GetEnumerator()
        {
            return objects.GetEnumerator();
        }
    }

    public class ManagementObjectSearcher
    {
        private readonly string query;

        /// <summary>
        /// Scope is ignored here, unlike the library's searcher, which queries the namespace it
        /// names.
        /// </summary>
        public ManagementObjectSearcher(string scope, string queryString)
        {
            query = queryString;
        }

        public ManagementObjectCollection Get()
        {
            var objects = new List<ManagementObject>();
            var obj = new ManagementObject();
            if (query.EndsWith("Win32_BaseBoard", StringComparison.OrdinalIgnoreCase))
            {
                obj["SerialNumber"] = ReadBoardSerial();
                objects.Add(obj);
            }
            else if (query.EndsWith("Win32_MotherboardDevice", StringComparison.OrdinalIgnoreCase))
            {
                obj["SystemName"] = Environment.MachineName;
                objects.Add(obj);
            }
            return new ManagementObjectCollection(objects);
        }

        private static string ReadBoardSerial()
        {
            try
            {
                return File.ReadAllText("/sys/class/dmi/id/board_serial").Trim();
            }
            catch (Exception)
            {
                return "";
            }
        }
    }
}
