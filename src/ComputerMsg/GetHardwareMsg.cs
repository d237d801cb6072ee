using System;
using System.Management;
using System.Net.NetworkInformation;

namespace ComputerMsg
{
    /// <summary>
    /// 获取电脑硬件信息
    /// </summary>
    public class GetHardwareMsg
    {
        /// <summary>
        /// 获取CPU序列号
        /// </summary>
        /// <returns>CPU序列号；获取失败返回"unknow"</returns>
        public string GetCpuID()
        {
            try
            {
                string cpuInfo = "unknow";
                ManagementClass mc = new ManagementClass("Win32_Processor");
                ManagementObjectCollection moc = mc.GetInstances();
                foreach (ManagementObject mo in moc)
                {
                    cpuInfo = mo.Properties["ProcessorId"].Value.ToString();
                    break;
                }
                moc = null;
                mc = null;
                return cpuInfo;
            }
            catch
            {
                return "unknow";
            }
        }

        /// <summary>
        /// 通过NetworkInterface获取第一块物理网卡的MAC地址
        /// </summary>
        /// <returns>MAC地址，形如"00-1A-2B-3C-4D-5E"；获取不到返回空字符串</returns>
        public static string GetMacAddressByNetworkInformation()
        {
            string macAddress = string.Empty;
            try
            {
                NetworkInterface[] nics = NetworkInterface.GetAllNetworkInterfaces();
                foreach (NetworkInterface adapter in nics)
                {
                    //跳过本地回环和隧道适配器
                    if (adapter.NetworkInterfaceType == NetworkInterfaceType.Loopback
                        || adapter.NetworkInterfaceType == NetworkInterfaceType.Tunnel)
                    {
                        continue;
                    }
                    byte[] bytes = adapter.GetPhysicalAddress().GetAddressBytes();
                    if (bytes.Length == 0)
                    {
                        continue;
                    }
                    macAddress = BitConverter.ToString(bytes);
                    break;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("获取MAC地址失败:" + ex.Message);
            }
            return macAddress;
        }
    }
}
