// A stand-in for System.Management (WMI), for running this project under Mono/Linux.
// Only what General.mfGenPC_Key uses: the Win32_BIOS and Win32_Processor queries,
// answered from /sys/class/dmi/id and /proc/cpuinfo. When WMI_BIOS_SERIAL is set, its
// value is the BIOS SerialNumber and every other property is "" (to simulate another PC).
// Any other query gives an empty collection; a property that can't be read is "".
using System.Collections.Generic;
using System.IO;

namespace System.Management
{
    public class ManagementException : Exception
    {
        public ManagementException() { }
        public ManagementException(string message) : base(message) { }
    }

    public class ManagementBaseObject
    {
        internal readonly Dictionary<string, object> Properties =
            new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        public object this[string propertyName]
        {
            get
            {
                object value;
                if (!Properties.TryGetValue(propertyName, out value))
                    throw new ManagementException("Not found: " + propertyName);
                return value;
            }
        }
    }

    public class ManagementObject : ManagementBaseObject { }

    public class ManagementObjectCollection
    {
        private readonly List<ManagementObject> items;

        internal ManagementObjectCollection(List<ManagementObject> items) { this.items = items; }

        public ManagementObjectEnumerator GetEnumerator() { return new ManagementObjectEnumerator(items); }

        // IDisposable: foreach calls Dispose on it, as compiled against the framework's.
        public class ManagementObjectEnumerator : IDisposable
        {
            private readonly List<ManagementObject> items;
            private int index = -1;

            internal ManagementObjectEnumerator(List<ManagementObject> items) { this.items = items; }

            public ManagementBaseObject Current { get { return items[index]; } }
            public bool MoveNext() { return ++index < items.Count; }
            public void Dispose() { }
        }
    }

    public class ManagementObjectSearcher
    {
        private readonly string query;

        public ManagementObjectSearcher(string scope, string queryString) { query = queryString ?? ""; }

        public ManagementObjectCollection Get()
        {
            var result = new List<ManagementObject>();
            string q = query.ToUpperInvariant();
            int from = q.LastIndexOf(" FROM ", StringComparison.Ordinal);
            string cls = from < 0 ? "" : q.Substring(from + 6).Trim().Split(' ')[0];
            string serial = Environment.GetEnvironmentVariable("WMI_BIOS_SERIAL");
            if (cls == "WIN32_BIOS")
                result.Add(serial != null ? Bios(serial, true) : Bios(DmiSerial(), false));
            else if (cls == "WIN32_PROCESSOR")
                result.Add(Processor(serial != null));
            return new ManagementObjectCollection(result);
        }

        private static ManagementObject Bios(string serialNumber, bool simulated)
        {
            string vendor = simulated ? "" : Dmi("bios_vendor"), date = simulated ? "" : Dmi("bios_date");
            string major = "", minor = "";
            if (!simulated) SmbiosVersion(out major, out minor);
            var mo = new ManagementObject();
            mo.Properties["SerialNumber"] = serialNumber;
            mo.Properties["Version"] = vendor != "" && date != "" ? vendor + " - " + date : vendor + date;
            mo.Properties["SMBIOSBIOSVersion"] = simulated ? "" : Dmi("bios_version");
            mo.Properties["SMBIOSMajorVersion"] = major;
            mo.Properties["SMBIOSMinorVersion"] = minor;
            return mo;
        }

        private static string DmiSerial()
        {
            foreach (string f in new[] { "product_serial", "board_serial", "chassis_serial" })
            {
                string s = Dmi(f);
                if (s != "") return s;
            }
            return "";
        }

        private static string Dmi(string name) { return ReadText("/sys/class/dmi/id/" + name); }

        // SMBIOS entry point: "_SM_" has major/minor at bytes 6/7, "_SM3_" at bytes 7/8.
        private static void SmbiosVersion(out string major, out string minor)
        {
            major = minor = "";
            try
            {
                byte[] ep = File.ReadAllBytes("/sys/firmware/dmi/tables/smbios_entry_point");
                if (ep.Length >= 9 && ep[0] == '_' && ep[1] == 'S' && ep[2] == 'M' && ep[3] == '3' && ep[4] == '_')
                { major = ep[7].ToString(); minor = ep[8].ToString(); }
                else if (ep.Length >= 8 && ep[0] == '_' && ep[1] == 'S' && ep[2] == 'M' && ep[3] == '_')
                { major = ep[6].ToString(); minor = ep[7].ToString(); }
            }
            catch (Exception) { }
        }

        // CPUID leaf 1 EDX bits as /proc/cpuinfo names them (bits 10 and 20 are reserved).
        private static readonly string[] EdxFlags = {
            "fpu", "vme", "de", "pse", "tsc", "msr", "pae", "mce", "cx8", "apic", "", "sep",
            "mtrr", "pge", "mca", "cmov", "pat", "pse36", "pn", "clflush", "", "dts",
            "acpi", "mmx", "fxsr", "sse", "sse2", "ss", "ht", "tm", "ia64", "pbe" };

        private static ManagementObject Processor(bool simulated)
        {
            var cpu = simulated ? new Dictionary<string, string>() : FirstCpu();
            string vendor = Get(cpu, "vendor_id");
            int family, model, stepping;
            bool hasSignature = int.TryParse(Get(cpu, "cpu family"), out family)
                              & int.TryParse(Get(cpu, "model"), out model)
                              & int.TryParse(Get(cpu, "stepping"), out stepping);
            string id = "", revision = "", description = "";
            if (hasSignature)
            {
                // Rebuild the CPUID leaf 1 EAX signature, and EDX from the flags: WMI's "EDX EAX" form.
                int baseFamily = family >= 15 ? 15 : family;
                int eax = (stepping & 0xF) | ((model & 0xF) << 4) | (baseFamily << 8)
                        | (((model >> 4) & 0xF) << 16) | ((family - baseFamily) << 20);
                var flags = new HashSet<string>(Get(cpu, "flags").Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
                uint edx = 0;
                for (int bit = 0; bit < 32; bit++)
                    if (EdxFlags[bit] != "" && flags.Contains(EdxFlags[bit])) edx |= 1u << bit;
                id = edx.ToString("X8") + eax.ToString("X8");
                revision = (((model & 0xFF) << 8) | (stepping & 0xFF)).ToString();
                string arch = vendor == "GenuineIntel" ? "Intel64" : vendor == "AuthenticAMD" ? "AMD64" : "x64";
                description = arch + " Family " + family + " Model " + model + " Stepping " + stepping;
            }
            var mo = new ManagementObject();
            mo.Properties["ProcessorId"] = id;
            mo.Properties["ProcessorType"] = cpu.Count > 0 ? "3" : "";   // 3 = Central Processor
            mo.Properties["Revision"] = revision;
            mo.Properties["SocketDesignation"] = "";                     // only in the root-only DMI tables
            mo.Properties["Description"] = description;
            return mo;
        }

        // The "key : value" lines of the first processor block in /proc/cpuinfo.
        private static Dictionary<string, string> FirstCpu()
        {
            var cpu = new Dictionary<string, string>();
            string text = ReadText("/proc/cpuinfo");
            foreach (string line in text.Split('\n'))
            {
                if (line.Trim() == "") { if (cpu.Count > 0) break; continue; }
                int colon = line.IndexOf(':');
                if (colon < 0) continue;
                string key = line.Substring(0, colon).Trim();
                if (!cpu.ContainsKey(key)) cpu[key] = line.Substring(colon + 1).Trim();
            }
            return cpu;
        }

        private static string Get(Dictionary<string, string> d, string key)
        {
            string v;
            return d.TryGetValue(key, out v) ? v : "";
        }

        private static string ReadText(string path)
        {
            try { return File.ReadAllText(path).Trim(); }
            catch (Exception) { return ""; }
        }
    }
}
