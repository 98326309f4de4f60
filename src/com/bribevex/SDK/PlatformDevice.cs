/*
 * Persistent singleton exposing SystemInfo device strings, an application quit that logs first,
 * and a local IP lookup over network interfaces that are up.
 */
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using com.bribevex.Common;
using UnityEngine;

namespace com.bribevex.SDK
{
    /// <summary>
    /// 平台设备：退出应用、设备标识与系统信息、本机IP
    /// </summary>
    public class PlatformDevice : UnitySingletonPersistent<PlatformDevice>
    {
        /// <summary>
        /// Selects the address family for GetIp: IPv4 maps to InterNetwork and IPv6 maps to
        /// InterNetworkV6.
        /// </summary>
        public enum ADDRESSFAM
        {
            IPv4,
            IPv6,
        }

        /// <summary>
        /// 设备唯一标识
        /// </summary>
        public string Udid
        {
            get { return SystemInfo.deviceUniqueIdentifier; }
        }

        /// <summary>
        /// 操作系统及版本
        /// </summary>
        public string OperatingSystem
        {
            get { return SystemInfo.operatingSystem; }
        }

        /// <summary>
        /// 设备型号
        /// </summary>
        public string DeviceModel
        {
            get { return SystemInfo.deviceModel; }
        }

        /// <summary>
        /// 退出应用
        /// </summary>
        public void QuitApp()
        {
            LogManager.LogInfo("QuitApp");
            // Application.Quit is ignored when running in the editor.
            Application.Quit();
        }

        /// <summary>
        /// 本机处于连接状态的有线或无线网卡上的IP地址，没有则返回空字符串
        /// </summary>
        public string GetIp(ADDRESSFAM addressFamily)
        {
            // Without OS support for IPv6, the interface scan is skipped and an empty string is
            // returned.
            if (addressFamily == ADDRESSFAM.IPv6 && !Socket.OSSupportsIPv6)
            {
                return string.Empty;
            }

            AddressFamily family = addressFamily == ADDRESSFAM.IPv4 ? AddressFamily.InterNetwork : AddressFamily.InterNetworkV6;
            string output = string.Empty;
            foreach (NetworkInterface item in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (item.OperationalStatus != OperationalStatus.Up)
                {
                    continue;
                }
                // Only Wi-Fi and Ethernet adapters count, so other adapter types such as loopback
                // or tunnel interfaces are skipped.
                if (item.NetworkInterfaceType != NetworkInterfaceType.Wireless80211 && item.NetworkInterfaceType != NetworkInterfaceType.Ethernet)
                {
                    continue;
                }
                foreach (UnicastIPAddressInformation ip in item.GetIPProperties().UnicastAddresses)
                {
                    if (ip.Address.AddressFamily == family && !IPAddress.IsLoopback(ip.Address))
                    {
                        // Each match overwrites output, so the result is the last qualifying
                        // address across all interfaces, not the first; with two Wi-Fi addresses
                        // up, the one listed second wins.
                        output = ip.Address.ToString();
                    }
                }
            }
            return output;
        }
    }
}
