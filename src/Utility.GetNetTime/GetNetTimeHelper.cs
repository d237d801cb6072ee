/*
 * Gets the current time from the network in one of two ways. The first reads the Date header of an
 * HTTP HEAD response from one of two fixed web sites. The second makes a single SNTP exchange with
 * a fixed time server. The HTTP path returns a nullable local DateTime and the NTP path a
 * formatted local-time string. On failure both print the error and return null or an empty string,
 * with every network wait bounded by the shared 3-second timeout.
 */
using System;
using System.Globalization;
using System.Net;
using System.Net.Sockets;

namespace Utility.GetNetTime
{
    /// <summary>
    /// 获取网络时间：Web服务器响应头中的时间，或NTP时间服务器的时间
    /// </summary>
    public class GetNetTimeHelper
    {
        //超时时间(毫秒)
        private const int TIME_OUT = 3000;
        //Web服务器
        private const string WEB_URL = "http://www.baidu.com";
        //国家授时中心网站
        private const string STD_TIME_URL = "http://www.ntsc.ac.cn";
        //微软NTP时间服务器
        private const string NTP_SERVER = "time.windows.com";

        /// <summary>
        /// 从Web服务器的响应头获取网络时间
        /// </summary>
        /// <returns>本地时区的网络时间；获取失败返回null</returns>
        public DateTime? getWebTime()
        {
            return GetHttpDate(WEB_URL);
        }

        /// <summary>
        /// 从国家授时中心网站的响应头获取网络时间
        /// </summary>
        /// <returns>本地时区的网络时间；获取失败返回null</returns>
        public DateTime? DataStandardTime()
        {
            return GetHttpDate(STD_TIME_URL);
        }

        /// <summary>
        /// 从NTP时间服务器获取网络时间
        /// </summary>
        /// <returns>本地时区的网络时间，格式"yyyy-MM-dd HH:mm:ss"；获取失败返回空字符串</returns>
        public string GetNetDateTime()
        {
            try
            {
                //NTP请求报文：LI = 0, VN = 3, Mode = 3(客户端)
                byte[] ntpData = new byte[48];
                ntpData[0] = 0x1B;
                IPAddress[] addresses = Dns.GetHostAddresses(NTP_SERVER);
                // Only the first DNS address is tried; an empty result throws, which the catch
                // below turns into an empty string. Port 123 is the NTP port.
                IPEndPoint ipEndPoint = new IPEndPoint(addresses[0], 123);
                using (Socket socket = new Socket(ipEndPoint.AddressFamily, SocketType.Dgram, ProtocolType.Udp))
                {
                    socket.SendTimeout = TIME_OUT;
                    socket.ReceiveTimeout = TIME_OUT;
                    // Connect on UDP only fixes the default peer for Send and Receive; the reply
                    // then overwrites the same 48-byte buffer, and the timeouts make Receive throw
                    // instead of blocking forever.
                    socket.Connect(ipEndPoint);
                    socket.Send(ntpData);
                    socket.Receive(ntpData);
                }
                //发送时间戳(Transmit Timestamp)位于第40字节起：32位秒数 + 32位秒的小数部分
                ulong intPart = (ulong)ntpData[40] << 24 | (ulong)ntpData[41] << 16 | (ulong)ntpData[42] << 8 | ntpData[43];
                ulong fractPart = (ulong)ntpData[44] << 24 | (ulong)ntpData[45] << 16 | (ulong)ntpData[46] << 8 | ntpData[47];
                // The 32-bit fraction counts units of 1/2^32 second: a fraction of 0x80000000
                // gives 0x80000000*1000/2^32 = 500 ms added to the seconds.
                ulong milliseconds = (intPart * 1000) + ((fractPart * 1000) / 0x100000000L);
                // NTP seconds count from the start of 1900 in UTC, so the base is built with
                // DateTimeKind.Utc for ToLocalTime to shift it correctly.
                DateTime netTime = new DateTime(1900, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddMilliseconds((long)milliseconds);
                return netTime.ToLocalTime().ToString("yyyy-MM-dd HH:mm:ss");
            }
            catch (Exception ex)
            {
                Console.WriteLine("获取NTP时间失败:" + ex.Message);
                return string.Empty;
            }
        }

        /// <summary>
        /// 向Web服务器发送HEAD请求，取响应头中的Date
        /// </summary>
        private DateTime? GetHttpDate(string url)
        {
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                request.Method = "HEAD";
                request.Timeout = TIME_OUT;
                request.ReadWriteTimeout = TIME_OUT;
                // No redirect is followed, so the request stays a single round trip to the named
                // host; error statuses throw WebException and end in the catch.
                request.AllowAutoRedirect = false;
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                {
                    string date = response.Headers["Date"];
                    if (string.IsNullOrEmpty(date))
                    {
                        return null;
                    }
                    //响应头时间为GMT时间，转换为本地时间
                    return DateTime.Parse(date, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal).ToLocalTime();
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("获取网络时间失败:" + ex.Message);
                return null;
            }
        }
    }
}
