using System;
using System.IO;
using System.Text;

namespace ShortcutCreatHelper
{
    /// <summary>
    /// 创建桌面快捷方式（Internet快捷方式.url文件，不依赖COM组件）
    /// </summary>
    public static class ShortcutCreator
    {
        /// <summary>
        /// 在桌面创建快捷方式
        /// </summary>
        /// <param name="name">快捷方式名称</param>
        /// <param name="target">目标程序的完整路径</param>
        /// <param name="description">描述，不写入快捷方式（调用方传null）</param>
        /// <param name="icon">图标文件，可为null</param>
        public static void CreateShortcutOnDesktop(string name, string target, string description, string icon)
        {
            string desktop = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
            // An empty path from GetFolderPath skips creation, and Path.Combine then yields just
            // the file name, relative to the current directory.
            if (desktop.Length > 0 && !Directory.Exists(desktop))
            {
                Directory.CreateDirectory(desktop);
            }
            string shortcutPath = Path.Combine(desktop, name + ".url");

            StringBuilder sb = new StringBuilder();
            sb.Append("[InternetShortcut]\r\n");
            sb.Append("URL=file:///" + target.Replace('\\', '/').TrimStart('/') + "\r\n");
            if (!string.IsNullOrEmpty(icon))
            {
                sb.Append("IconIndex=0\r\n");
                sb.Append("IconFile=" + icon + "\r\n");
            }
            // An existing shortcut with the same name is overwritten.
            File.WriteAllText(shortcutPath, sb.ToString(), Encoding.Default);
        }
    }
}
