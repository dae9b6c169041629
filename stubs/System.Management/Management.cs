// Stand-in for Windows' WMI (System.Management), NOT the real assembly. Mono's own copy only
// throws NotImplementedException. This one holds just what CubeTape Manager calls:
// new ManagementObjectSearcher(scope, query).Get(), and mo["Manufacturer"] / mo["Caption"] on
// each result. It answers the serial-port query from this machine's serial ports.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;

namespace System.Management
{
    public class ManagementObjectSearcher
    {
        const string PortsClassGuid = "{4d36e978-e325-11ce-bfc1-08002be10318}";   // "Ports (COM & LPT)"
        readonly string query;

        public ManagementObjectSearcher(string scope, string query)
        {
            this.query = query;
        }

        /// <summary>One object per serial port of this machine, with Manufacturer and Caption.</summary>
        public ManagementObjectCollection Get()
        {
            if (query.IndexOf(PortsClassGuid, StringComparison.OrdinalIgnoreCase) < 0)
                throw new NotSupportedException("This System.Management stand-in only answers serial port queries: " + query);

            var ports = new List<ManagementObject>();
            foreach (string port in SerialPort.GetPortNames())
            {
                // On Linux a USB adapter's vendor and product sit on its USB device, one or two
                // levels above the tty's device folder (ttyACM: one, ttyUSB: two).
                string device = "/sys/class/tty/" + Path.GetFileName(port) + "/device";
                string manufacturer = ReadUsbAttribute(device, "manufacturer");
                string product = ReadUsbAttribute(device, "product");
                ports.Add(new ManagementObject(new Dictionary<string, object>
                {
                    { "Manufacturer", manufacturer },
                    { "Caption", string.Format("{0} ({1})", product ?? "Serial Port", port) },
                }));
            }
            return new ManagementObjectCollection(ports);
        }

        /// <summary>The attribute's text; null when the port has none, as WMI gives a property with no value.</summary>
        static string ReadUsbAttribute(string device, string name)
        {
            foreach (string folder in new[] { device + "/..", device + "/../.." })
            {
                string file = Path.Combine(folder, name);
                try
                {
                    if (File.Exists(file)) return File.ReadAllText(file).Trim();
                }
                catch (IOException) { }
                catch (UnauthorizedAccessException) { }
            }
            return null;
        }
    }

    public class ManagementObjectCollection : IEnumerable<ManagementObject>
    {
        readonly List<ManagementObject> objects;

        internal ManagementObjectCollection(List<ManagementObject> objects)
        {
            this.objects = objects;
        }

        public IEnumerator<ManagementObject> GetEnumerator() { return objects.GetEnumerator(); }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class ManagementObject
    {
        readonly Dictionary<string, object> properties;

        internal ManagementObject(Dictionary<string, object> properties)
        {
            this.properties = properties;
        }

        /// <summary>The property's value; "" for a property this stand-in does not know.</summary>
        public object this[string propertyName]
        {
            get
            {
                object value;
                return properties.TryGetValue(propertyName, out value) ? value : "";
            }
        }
    }
}
