// Stand-in for Windows Management (WMI), which Mono leaves unimplemented. Only the members that
// GarreNix and Utils12 call are here, and only the two classes they ask for: Win32_BaseBoard
// (SerialNumber, read from /sys/class/dmi/id/board_serial) and Win32_DiskDrive (one object per
// disk under /sys/block; Signature is the MBR disk signature read from the disk's first sector,
// SerialNumber from /sys/block/<disk>/device/serial). Where Linux does not expose a value (no DMI,
// no read permission, a GPT disk) the property is null, as WMI leaves it.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace System.Management
{
    public class ManagementScope
    {
        public string Path { get; private set; }
        public bool IsConnected { get; private set; }

        public ManagementScope(string path) { Path = path; }

        // Only this machine is reachable.
        public void Connect() { IsConnected = true; }
    }

    public class ManagementPath
    {
        public string Path { get; private set; }
        public ManagementPath(string path) { Path = path; }

        // "Win32_BaseBoard.Tag=\"Base Board\"" -> "Win32_BaseBoard"
        internal string ClassName
        {
            get { int i = Path.IndexOf('.'); return i < 0 ? Path : Path.Substring(0, i); }
        }
    }

    public class ObjectGetOptions
    {
    }

    public class PropertyData
    {
        public string Name { get; private set; }
        public object Value { get; private set; }
        internal PropertyData(string name, object value) { Name = name; Value = value; }
    }

    public class PropertyDataCollection : IEnumerable
    {
        private readonly List<PropertyData> items;
        internal PropertyDataCollection(List<PropertyData> items) { this.items = items; }
        public PropertyData this[string name] { get { return items.FirstOrDefault(p => p.Name == name); } }
        public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
    }

    public class ManagementObject
    {
        private readonly List<PropertyData> props;

        public ManagementObject(ManagementScope scope, ManagementPath path, ObjectGetOptions options)
        {
            List<ManagementObject> found = Sistema.Instancias(path.ClassName);
            props = found.Count > 0 ? found[0].props : new List<PropertyData>();
        }

        internal ManagementObject(List<PropertyData> props) { this.props = props; }

        public PropertyDataCollection Properties { get { return new PropertyDataCollection(props); } }

        public object this[string propertyName]
        {
            get
            {
                PropertyData p = props.FirstOrDefault(x => x.Name == propertyName);
                if (p == null) throw new ManagementException("Not found");
                return p.Value;
            }
        }
    }

    public class ManagementObjectCollection : IEnumerable
    {
        private readonly List<ManagementObject> items;
        internal ManagementObjectCollection(List<ManagementObject> items) { this.items = items; }
        public int Count { get { return items.Count; } }
        public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
    }

    public class ManagementObjectSearcher
    {
        private readonly string query;
        public ManagementObjectSearcher(string queryString) { query = queryString; }

        // Only "SELECT * FROM <class>" is understood.
        public ManagementObjectCollection Get()
        {
            string[] partes = query.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            int from = Array.FindIndex(partes, p => p.Equals("FROM", StringComparison.OrdinalIgnoreCase));
            if (from < 0 || from + 1 >= partes.Length) throw new ManagementException("Invalid query");
            return new ManagementObjectCollection(Sistema.Instancias(partes[from + 1]));
        }
    }

    public class ManagementException : SystemException
    {
        public ManagementException(string message) : base(message) { }
    }

    internal static class Sistema
    {
        internal static List<ManagementObject> Instancias(string classe)
        {
            if (classe.Equals("Win32_BaseBoard", StringComparison.OrdinalIgnoreCase))
                return new List<ManagementObject> { new ManagementObject(new List<PropertyData> {
                    new PropertyData("SerialNumber", Le("/sys/class/dmi/id/board_serial")),
                    new PropertyData("Manufacturer", Le("/sys/class/dmi/id/board_vendor")),
                    new PropertyData("Product", Le("/sys/class/dmi/id/board_name")) }) };
            if (classe.Equals("Win32_DiskDrive", StringComparison.OrdinalIgnoreCase))
                return Discos();
            throw new ManagementException("Invalid class");
        }

        private static List<ManagementObject> Discos()
        {
            var lista = new List<ManagementObject>();
            if (!Directory.Exists("/sys/block")) return lista;
            // Real disks have a device link; loop, ram and zram devices are left out.
            foreach (string dir in Directory.GetDirectories("/sys/block").OrderBy(d => d, StringComparer.Ordinal))
            {
                string nome = Path.GetFileName(dir);
                if (!Directory.Exists(Path.Combine(dir, "device")) || nome.StartsWith("zram")) continue;
                lista.Add(new ManagementObject(new List<PropertyData> {
                    new PropertyData("DeviceID", "/dev/" + nome),
                    new PropertyData("SerialNumber", Le(Path.Combine(dir, "device/serial"))),
                    new PropertyData("Signature", AssinaturaMbr("/dev/" + nome)) }));
            }
            return lista;
        }

        // The MBR disk signature: 4 bytes at offset 440 of a sector that ends in 0x55AA.
        private static object AssinaturaMbr(string dispositivo)
        {
            try
            {
                byte[] setor = new byte[512];
                using (FileStream fs = new FileStream(dispositivo, FileMode.Open, FileAccess.Read))
                {
                    int lidos = 0, n;
                    while (lidos < 512 && (n = fs.Read(setor, lidos, 512 - lidos)) > 0) lidos += n;
                    if (lidos < 512) return null;
                }
                if (setor[510] != 0x55 || setor[511] != 0xAA) return null;
                // A protective MBR (partition type 0xEE) marks a GPT disk, which has no signature.
                if (setor[450] == 0xEE) return null;
                return BitConverter.ToUInt32(setor, 440);
            }
            catch
            {
                return null;
            }
        }

        private static string Le(string arquivo)
        {
            try { return File.Exists(arquivo) ? File.ReadAllText(arquivo).Trim() : null; }
            catch { return null; }
        }
    }
}
