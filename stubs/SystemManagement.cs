// 此文件为替代品（stand-in）：代替 WMI（System.Management）。Mono 下 System.Management 抛出
// NotImplementedException，因此程序不引用该程序集，GetCpuID 使用这里的同名类型。
// 只回答 Win32_Processor.ProcessorId：按 Windows 的格式（CPUID 1 号功能的 EDX、EAX 各 8 位十六进制）
// 由 /proc/cpuinfo 的 flags、cpu family、model、stepping 算出。
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace System.Management
{
    public class ManagementClass
    {
        private readonly string path;

        public ManagementClass(string path)
        {
            this.path = path;
        }

        public ManagementObjectCollection GetInstances()
        {
            List<ManagementObject> list = new List<ManagementObject>();
            // Only Win32_Processor yields instances; any other class name gives an empty
            // collection, where WMI returns that class's instances.
            if (path == "Win32_Processor")
            {
                // One instance per logical processor entry in /proc/cpuinfo, where WMI gives one
                // Win32_Processor per physical processor, so several identical IDs can appear.
                foreach (Dictionary<string, string> cpu in ReadCpuInfo())
                {
                    ManagementObject mo = new ManagementObject();
                    mo.Properties.Add("ProcessorId", ProcessorId(cpu));
                    list.Add(mo);
                }
            }
            return new ManagementObjectCollection(list);
        }

        // CPUID 1 号功能 EDX 的各位（第 0 位起），按 /proc/cpuinfo 的 flags 名称
        private static readonly string[] EdxFlags = {
            "fpu", "vme", "de", "pse", "tsc", "msr", "pae", "mce", "cx8", "apic", "", "sep", "mtrr", "pge", "mca", "cmov",
            "pat", "pse36", "pn", "clflush", "", "dts", "acpi", "mmx", "fxsr", "sse", "sse2", "ss", "ht", "tm", "ia64", "pbe" };

        private static string ProcessorId(Dictionary<string, string> cpu)
        {
            string value;
            if (!cpu.TryGetValue("flags", out value))
            {
                return null;
            }
            List<string> flags = new List<string>(value.Split(' '));
            uint edx = 0;
            for (int bit = 0; bit < EdxFlags.Length; bit++)
            {
                if (EdxFlags[bit].Length > 0 && flags.Contains(EdxFlags[bit]))
                {
                    edx |= 1u << bit;
                }
            }
            uint family = Number(cpu, "cpu family"), model = Number(cpu, "model"), stepping = Number(cpu, "stepping");
            uint eax = (stepping & 0xF) | ((model & 0xF) << 4) | ((model >> 4) << 16);
            eax |= family >= 15 ? (15u << 8) | ((family - 15) << 20) : family << 8;
            return edx.ToString("X8") + eax.ToString("X8");
        }

        private static uint Number(Dictionary<string, string> cpu, string key)
        {
            string value;
            uint n;
            return cpu.TryGetValue(key, out value) && uint.TryParse(value, out n) ? n : 0;
        }

        /// <summary>/proc/cpuinfo 中每个处理器一段 "键 : 值"</summary>
        private static List<Dictionary<string, string>> ReadCpuInfo()
        {
            List<Dictionary<string, string>> cpus = new List<Dictionary<string, string>>();
            Dictionary<string, string> cur = null;
            foreach (string line in File.ReadAllLines("/proc/cpuinfo"))
            {
                int idx = line.IndexOf(':');
                if (idx < 0)
                {
                    continue;
                }
                string key = line.Substring(0, idx).Trim();
                if (key == "processor")
                {
                    cur = new Dictionary<string, string>();
                    cpus.Add(cur);
                }
                if (cur != null)
                {
                    cur[key] = line.Substring(idx + 1).Trim();
                }
            }
            return cpus;
        }
    }

    public class ManagementObjectCollection : IEnumerable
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
    }

    public class ManagementObject
    {
        public PropertyDataCollection Properties = new PropertyDataCollection();
    }

    public class PropertyDataCollection
    {
        private readonly Dictionary<string, PropertyData> props = new Dictionary<string, PropertyData>();

        internal void Add(string name, object value)
        {
            props[name] = new PropertyData { Value = value };
        }

        public PropertyData this[string name]
        {
            // A property other than ProcessorId throws KeyNotFoundException here; WMI throws a
            // ManagementException.
            get { return props[name]; }
        }
    }

    public class PropertyData
    {
        public object Value { get; internal set; }
    }
}
