// Stand-in for WMI's System.Management, which these machines lack. It answers only the queries
// that FENNEVAN.MachineInfo makes: Win32_Processor from /proc/cpuinfo, and
// win32_logicaldisk.deviceid='C:' from the root file system.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace System.Management
{
    public class PropertyData
    {
        public object Value { get; set; }
    }

    public class PropertyDataCollection : Dictionary<string, PropertyData>
    {
    }

    public class ManagementObject
    {
        private string path;
        private PropertyDataCollection properties = new PropertyDataCollection();

        public ManagementObject(string path)
        {
            this.path = path;
        }

        public PropertyDataCollection Properties { get { return properties; } }

        /// <summary>
        /// A name that was never set throws KeyNotFoundException in this stub, where
        /// System.Management throws ManagementException.
        /// </summary>
        public object this[string name] { get { return properties[name].Value; } }

        internal void Set(string name, object value)
        {
            properties[name] = new PropertyData { Value = value };
        }

        /// <summary>
        /// Only a logical disk path is known, and only drive C:, the root file system, is there.
        /// </summary>
        public void Get()
        {
            Match m = Regex.Match(path, @"^win32_logicaldisk\.deviceid='([A-Za-z]):'$", RegexOptions.IgnoreCase);
            if (!m.Success || char.ToUpper(m.Groups[1].Value[0]) != 'C')
                throw new DriveNotFoundException("Not found: " + path);
            DriveInfo root = new DriveInfo("/");
            Set("FreeSpace", (ulong)root.AvailableFreeSpace);
            Set("Size", (ulong)root.TotalSize);
        }
    }

    public class ManagementObjectCollection : IEnumerable
    {
        private List<ManagementObject> items;

        internal ManagementObjectCollection(List<ManagementObject> items)
        {
            this.items = items;
        }

        public int Count { get { return items.Count; } }

        public IEnumerator GetEnumerator()
        {
            return items.GetEnumerator();
        }
    }

    public class ManagementClass
    {
        private string path;

        public ManagementClass(string path)
        {
            this.path = path;
        }

        /// <summary>
        /// Win32_Processor gives one instance per physical package in /proc/cpuinfo, in the order
        /// the packages first appear; entries with no "physical id" are all one package.
        /// </summary>
        public ManagementObjectCollection GetInstances()
        {
            if (!path.Equals("Win32_Processor", StringComparison.OrdinalIgnoreCase))
                throw new NotSupportedException("Not a WMI class of this stand-in: " + path);
            List<Dictionary<string, string>> packages = new List<Dictionary<string, string>>();
            Dictionary<string, Dictionary<string, string>> byId = new Dictionary<string, Dictionary<string, string>>();
            Dictionary<string, string> entry = new Dictionary<string, string>();
            foreach (string line in File.ReadAllLines("/proc/cpuinfo").Concat(new[] { "" }))
            {
                int colon = line.IndexOf(':');
                if (0 < colon)
                {
                    string key = line.Substring(0, colon).Trim();
                    if (!entry.ContainsKey(key)) entry[key] = line.Substring(colon + 1).Trim();
                    continue;
                }
                if (line.Trim().Length > 0 || entry.Count == 0) continue;
                string id = entry.ContainsKey("physical id") ? entry["physical id"] : "";
                if (!byId.ContainsKey(id))
                {
                    byId[id] = entry;
                    packages.Add(entry);
                }
                entry = new Dictionary<string, string>();
            }

            List<ManagementObject> items = new List<ManagementObject>();
            foreach (Dictionary<string, string> package in packages)
            {
                ManagementObject mo = new ManagementObject(path);
                mo.Set("Name", package.ContainsKey("model name") ? package["model name"]
                    : Line(package, "CPU implementer") + " " + Line(package, "CPU part"));
                mo.Set("DeviceID", "CPU" + items.Count);
                string[] ids = package.ContainsKey("cpu family")
                    ? new[] { "cpu family", "model", "stepping" }
                    : new[] { "CPU implementer", "CPU variant", "CPU part", "CPU revision" };
                mo.Set("ProcessorId", string.Concat(ids.Select(k => Number(Line(package, k)).ToString("X2"))));
                items.Add(mo);
            }
            return new ManagementObjectCollection(items);
        }

        private static string Line(Dictionary<string, string> package, string key)
        {
            return package.ContainsKey(key) ? package[key] : "";
        }

        /// <summary>
        /// cpuinfo writes Arm's fields in hex ("0x41") and x86's in decimal.
        /// </summary>
        private static long Number(string text)
        {
            long value;
            if (text.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
                return Convert.ToInt64(text.Substring(2), 16);
            return long.TryParse(text, out value) ? value : 0;
        }
    }
}
