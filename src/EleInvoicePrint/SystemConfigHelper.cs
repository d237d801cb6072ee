/*
 * Reads and writes "key=value" settings in a UTF-8 text file beside the program. Both methods find
 * the file through the same path property. Each picks the first line whose text before its first
 * '=' trims to the key. Errors are printed to the console: reads fall back to the caller's default
 * and writes report false. Every call rereads the whole file, so there is no cache to keep in
 * step.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace EleInvoicePrint
{
    /// <summary>
    /// 系统配置文件读写：程序目录下的文本文件，每行一项“键=值”，UTF-8编码
    /// </summary>
    public static class SystemConfigHelper
    {
        //配置文件名称，存放在程序所在目录
        public const string CONFIG_FILE = "SysConfig.ini";

        /// <summary>
        /// 配置文件的完整路径
        /// </summary>
        static string ConfigFilePath
        {
            // BaseDirectory is the application's folder, not the current working directory, so the
            // file is found wherever the program is started from.
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, CONFIG_FILE); }
        }

        /// <summary>
        /// 读取配置项
        /// </summary>
        /// <param name="key">配置项名称</param>
        /// <param name="defaultValue">文件或配置项不存在时返回的默认值</param>
        /// <returns>配置项的值</returns>
        public static string GetConfigData(string key, string defaultValue)
        {
            try
            {
                if (!File.Exists(ConfigFilePath))
                {
                    return defaultValue;
                }
                foreach (string line in File.ReadAllLines(ConfigFilePath, Encoding.UTF8))
                {
                    // Only the first '=' splits the line, so values may contain '='; lines without
                    // '=' or starting with it (pos 0) are skipped.
                    int pos = line.IndexOf('=');
                    // The key side is trimmed but compared case-sensitively, and the value is
                    // returned untrimmed: the line "  Port = 80" matches key "Port" and gives "
                    // 80".
                    if (pos > 0 && line.Substring(0, pos).Trim() == key)
                    {
                        return line.Substring(pos + 1);
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("读取配置文件失败:" + ex.Message);
            }
            // Reached when no line matches or when reading threw; a missing file already returned
            // above.
            return defaultValue;
        }

        /// <summary>
        /// 写入配置项，配置项已存在时修改其值，不存在时追加；配置文件不存在时新建
        /// </summary>
        /// <param name="key">配置项名称</param>
        /// <param name="value">配置项的值</param>
        /// <returns>写入成功返回true</returns>
        public static bool WriteConfigData(string key, string value)
        {
            try
            {
                List<string> lines = new List<string>();
                if (File.Exists(ConfigFilePath))
                {
                    lines.AddRange(File.ReadAllLines(ConfigFilePath, Encoding.UTF8));
                }
                bool fFind = false;
                for (int i = 0; i < lines.Count; i++)
                {
                    int pos = lines[i].IndexOf('=');
                    // Same matching rule as GetConfigData, so the line read there is the one
                    // replaced here; only the first match is rewritten.
                    if (pos > 0 && lines[i].Substring(0, pos).Trim() == key)
                    {
                        // The line is rewritten in the form key=value, dropping any spaces the old
                        // line had around the key.
                        lines[i] = key + "=" + value;
                        fFind = true;
                        break;
                    }
                }
                if (!fFind)
                {
                    lines.Add(key + "=" + value);
                }
                // Encoding.UTF8 writes a byte-order mark, which ReadAllLines with the same
                // encoding strips, so the first key still matches on the next read.
                File.WriteAllLines(ConfigFilePath, lines.ToArray(), Encoding.UTF8);
                return true;
            }
            catch (Exception ex)
            {
                Console.WriteLine("写入配置文件失败:" + ex.Message);
                return false;
            }
        }
    }
}
