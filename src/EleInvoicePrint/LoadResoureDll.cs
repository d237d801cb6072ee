/*
 * Lets the process load assemblies that are packed as embedded resources in the executing
 * assembly. RegistDLL scans the resource names once, keeps those matching a wildcard pattern, and
 * hooks AppDomain.AssemblyResolve only if something matched. The runtime then calls
 * AssemblyResolve whenever a reference cannot be found. The handler serves repeat requests from
 * its cache, or else finds a collected resource by name suffix and loads its bytes. Both steps
 * share the static name list and cache, so registration has to run before the first reference that
 * needs it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;

namespace EleInvoicePrint
{
    /// <summary>
    /// 加载嵌入到程序资源中的DLL：程序找不到某个程序集时，从本程序的嵌入资源中读取同名DLL并加载
    /// </summary>
    public static class LoadResoureDll
    {
        //符合匹配条件的嵌入资源名称
        static List<string> ResDllNames = new List<string>();
        //已经加载过的程序集，避免重复加载
        static Dictionary<string, Assembly> LoadedDlls = new Dictionary<string, Assembly>();
        /// <summary>
        /// Set on the first call, so later calls neither rescan the resources nor attach the
        /// handler a second time.
        /// </summary>
        static bool fRegisted = false;

        /// <summary>
        /// 注册嵌入资源DLL的加载
        /// </summary>
        /// <param name="pattern">资源名称的匹配条件，如"*.dll"</param>
        public static void RegistDLL(string pattern)
        {
            if (fRegisted)
            {
                return;
            }
            fRegisted = true;
            //通配符转换为正则表达式
            string regStr = "^" + Regex.Escape(pattern).Replace("\\*", ".*").Replace("\\?", ".") + "$";
            Assembly ass = Assembly.GetExecutingAssembly();
            foreach (string resName in ass.GetManifestResourceNames())
            {
                // For the pattern "*.dll" the regex becomes ^.*\.dll$, so any resource name ending
                // in .dll matches regardless of case; a pattern without wildcards must equal the
                // whole name.
                if (Regex.IsMatch(resName, regStr, RegexOptions.IgnoreCase))
                {
                    ResDllNames.Add(resName);
                }
            }
            //没有嵌入的DLL时不做任何处理
            if (ResDllNames.Count > 0)
            {
                AppDomain.CurrentDomain.AssemblyResolve += AssemblyResolve;
            }
        }

        /// <summary>
        /// 程序集解析失败时，从嵌入资源中加载
        /// </summary>
        static Assembly AssemblyResolve(object sender, ResolveEventArgs args)
        {
            // args.Name is the full display name with version, culture and key token; only the
            // simple name is kept, so any requested version maps to the same resource.
            string dllName = new AssemblyName(args.Name).Name;
            // The event can fire on several threads; the lock makes them share one Assembly per
            // name, because each Assembly.Load of a byte array yields a separate copy.
            lock (LoadedDlls)
            {
                Assembly loaded;
                if (LoadedDlls.TryGetValue(dllName, out loaded))
                {
                    return loaded;
                }
                // Matching is by suffix, and the first collected name in manifest order that ends
                // with the requested name plus ".dll" is used.
                foreach (string resName in ResDllNames)
                {
                    //资源名称形如"命名空间.文件夹.程序集名.dll"
                    if (!resName.EndsWith(dllName + ".dll", StringComparison.OrdinalIgnoreCase))
                    {
                        continue;
                    }
                    using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(resName))
                    {
                        if (stream == null)
                        {
                            continue;
                        }
                        byte[] buffer = new byte[stream.Length];
                        stream.Read(buffer, 0, buffer.Length);
                        loaded = Assembly.Load(buffer);
                    }
                    LoadedDlls[dllName] = loaded;
                    return loaded;
                }
            }
            // Null tells the runtime this handler cannot supply the assembly, so normal resolution
            // failure follows.
            return null;
        }
    }
}
