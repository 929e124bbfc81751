// Stand-in for WMI (System.Management), which does not run under Mono.
// It answers the two queries DataStore makes, from this machine's /proc and /sys:
//   Win32_Processor                    -> ProcessorId (x86: CPUID feature flags and signature; ARM: MIDR_EL1)
//   Win32_NetworkAdapterConfiguration  -> IPEnabled, MacAddress (one object per network interface)
// Only the members DataStore calls are here. The library is built against this file instead of
// the framework's System.Management.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace System.Management
{
    public class ManagementObject
    {
        readonly Dictionary<string, object> properties = new Dictionary<string, object>();

        public object this[string propertyName]
        {
            // An unknown property name gives null in this stub, unlike WMI, which throws
            // ManagementException.
            get { object value; return properties.TryGetValue(propertyName, out value) ? value : null; }
            internal set { properties[propertyName] = value; }
        }
    }

    public class ManagementObjectCollection : IEnumerable
    {
        readonly List<ManagementObject> objects;

        internal ManagementObjectCollection(List<ManagementObject> objects) { this.objects = objects; }

        public IEnumerator GetEnumerator() { return objects.GetEnumerator(); }

        internal static ManagementObjectCollection Query(string className)
        {
            List<ManagementObject> list = new List<ManagementObject>();
            if (className == "Win32_Processor")
            {
                ManagementObject cpu = new ManagementObject();
                cpu["ProcessorId"] = ReadProcessorId();
                list.Add(cpu);
            }
            else if (className == "Win32_NetworkAdapterConfiguration" && Directory.Exists("/sys/class/net"))
            {
                foreach (string dir in Directory.GetDirectories("/sys/class/net"))
                {
                    string address = ReadLine(Path.Combine(dir, "address")).ToUpperInvariant();
                    bool isLoopback = ReadLine(Path.Combine(dir, "type")) == "772";
                    ManagementObject adapter = new ManagementObject();
                    adapter["IPEnabled"] = !isLoopback && ReadLine(Path.Combine(dir, "operstate")) == "up";
                    adapter["MacAddress"] = address == "" ? null : address;
                    list.Add(adapter);
                }
            }
            // A class name other than the two handled gives an empty collection here, unlike WMI,
            // which reports an invalid class with a ManagementException.
            return new ManagementObjectCollection(list);
        }

        static string ReadLine(string path)
        {
            return File.Exists(path) ? File.ReadAllText(path).Trim() : "";
        }

        static string ReadProcessorId()
        {
            string midr = ReadLine("/sys/devices/system/cpu/cpu0/regs/identification/midr_el1");
            if (midr != "")
                return Convert.ToUInt64(midr, 16).ToString("X16");

            Dictionary<string, string> info = new Dictionary<string, string>();
            if (File.Exists("/proc/cpuinfo"))
            {
                foreach (string line in File.ReadAllLines("/proc/cpuinfo"))
                {
                    int colon = line.IndexOf(':');
                    if (colon < 0) { if (info.Count > 0) break; continue; }
                    info[line.Substring(0, colon).Trim()] = line.Substring(colon + 1).Trim();
                }
            }
            if (!info.ContainsKey("flags") || !info.ContainsKey("cpu family"))
                return null;

            // EDX of CPUID leaf 1: the feature flags, by their bit positions
            string[] edxFlags = { "fpu", "vme", "de", "pse", "tsc", "msr", "pae", "mce", "cx8", "apic", "", "sep",
                "mtrr", "pge", "mca", "cmov", "pat", "pse36", "pn", "clflush", "", "dts", "acpi", "mmx", "fxsr",
                "sse", "sse2", "ss", "ht", "tm", "ia64", "pbe" };
            List<string> flags = new List<string>(info["flags"].Split(' '));
            uint edx = 0;
            for (int bit = 0; bit < edxFlags.Length; bit++)
                if (edxFlags[bit] != "" && flags.Contains(edxFlags[bit])) edx |= 1u << bit;

            // EAX of CPUID leaf 1: the processor signature
            int family = int.Parse(info["cpu family"]);
            int model = info.ContainsKey("model") ? int.Parse(info["model"]) : 0;
            int stepping = info.ContainsKey("stepping") ? int.Parse(info["stepping"]) : 0;
            uint eax = (uint)(stepping & 0xF) | (uint)(model & 0xF) << 4 | (uint)Math.Min(family, 15) << 8
                | (uint)(model >> 4) << 16 | (uint)Math.Max(family - 15, 0) << 20;
            return edx.ToString("X8") + eax.ToString("X8");
        }
    }

    public class ManagementObjectSearcher
    {
        readonly string className;

        /// <summary>Takes a query of the form "SELECT * FROM class".</summary>
        public ManagementObjectSearcher(string queryString)
        {
            string[] words = queryString.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            // The query is not parsed: its last word is taken as the class name, so a query with a
            // WHERE clause, which WMI would apply, names the wrong class here.
            className = words[words.Length - 1];
        }

        public ManagementObjectCollection Get() { return ManagementObjectCollection.Query(className); }
    }

    public class ManagementClass
    {
        readonly string className;

        /// <summary>
        /// The path is taken as the bare class name, so a namespace-qualified path such as
        /// root\cimv2:Win32_Processor, which WMI accepts, matches no class here.
        /// </summary>
        public ManagementClass(string path) { className = path; }

        public ManagementObjectCollection GetInstances() { return ManagementObjectCollection.Query(className); }
    }
}
