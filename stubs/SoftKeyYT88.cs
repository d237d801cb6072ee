// 此文件为替代品（stand-in）：代替 SoftKey YT88 USB 加密锁（硬件设备及其驱动 DLL）。
// 本机没有插入任何加密锁：每个调用都返回非零错误码，不读写任何数据，授权检查保持有效。
namespace SoftKeyYT88Helper
{
    public class SoftKeyYT88
    {
        /// <summary>未找到加密锁时返回的错误码</summary>
        public const int NO_KEY_FOUND = -92;

        /// <summary>
        /// Always returns NO_KEY_FOUND and empties OutPath, whatever start is, and searches no
        /// device; the real helper searches the attached USB keys.
        /// </summary>
        public int FindPort(int start, ref string OutPath)
        {
            OutPath = string.Empty;
            return NO_KEY_FOUND;
        }

        public int GetID(ref int id_1, ref int id_2, string InPath)
        {
            return NO_KEY_FOUND;
        }

        public int GetProduceDate(ref string OutDate, string InPath)
        {
            return NO_KEY_FOUND;
        }

        public int YRead(ref byte OutData, short Address, string HKey, string LKey, string InPath)
        {
            return NO_KEY_FOUND;
        }

        public int YReadString(ref string OutString, short Address, int len, string HKey, string LKey, string InPath)
        {
            return NO_KEY_FOUND;
        }

        public int YWrite(byte InData, int Address, string HKey, string LKey, string InPath)
        {
            return NO_KEY_FOUND;
        }

        public int YWriteString(string InString, int Address, string HKey, string LKey, string InPath)
        {
            return NO_KEY_FOUND;
        }

        /// <summary>字符串按系统默认编码（ANSI）计算的字节长度</summary>
        public static int lstrlenA(string InString)
        {
            return System.Text.Encoding.Default.GetByteCount(InString ?? string.Empty);
        }
    }
}
