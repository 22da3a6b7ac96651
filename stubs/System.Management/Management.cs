// Stand-in for Windows' WMI (System.Management), for 004_AuraProductName off Windows.
// Only the members 004 calls. Win32_BaseBoard instances come from the machine's DMI data:
// board_name in /sys/class/dmi/id, or in the folder named by the environment variable
// WMI_DMI_DIR; no such file, no instance.
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace System.Management
{
    public class ManagementClass : IDisposable
    {
        private readonly string className;

        public ManagementClass(string path)
        {
            className = path;
        }

        public ManagementObjectCollection GetInstances()
        {
            List<ManagementObject> instances = new List<ManagementObject>();
            // Any class other than Win32_BaseBoard gives an empty collection here, where WMI would
            // list that class's instances.
            if (className == "Win32_BaseBoard")
            {
                string dmiDir = Environment.GetEnvironmentVariable("WMI_DMI_DIR");
                string boardName = Path.Combine(string.IsNullOrEmpty(dmiDir) ? "/sys/class/dmi/id" : dmiDir, "board_name");
                if (File.Exists(boardName))
                {
                    ManagementObject board = new ManagementObject();
                    board.properties["Product"] = File.ReadAllText(boardName).Trim();
                    instances.Add(board);
                }
            }
            return new ManagementObjectCollection(instances);
        }

        public void Dispose()
        {
        }
    }

    public class ManagementObjectCollection : IEnumerable, IDisposable
    {
        private readonly List<ManagementObject> items;

        internal ManagementObjectCollection(List<ManagementObject> items)
        {
            this.items = items;
        }

        public IEnumerator GetEnumerator()
        {
            return items.GetEnumerator();
        }

        public void Dispose()
        {
            items.Clear();
        }
    }

    public class ManagementObject
    {
        internal readonly Dictionary<string, object> properties = new Dictionary<string, object>();

        public object this[string propertyName]
        {
            // An unknown property gives null here, unlike WMI, which throws ManagementException.
            get { return properties.TryGetValue(propertyName, out object value) ? value : null; }
        }
    }
}
