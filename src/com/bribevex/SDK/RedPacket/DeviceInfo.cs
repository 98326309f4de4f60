/*
 * Collects the device identifier, model, operating system and package name once, when the instance
 * is built; the fields are readonly, so later changes are not picked up.
 */
using com.bribevex.Common;
using com.bribevex.SDK.Http;
using UnityEngine;

namespace com.bribevex.SDK.RedPacket
{
    /// <summary>
    /// 本机设备信息：设备标识、型号、系统和包名
    /// </summary>
    public class DeviceInfo : Singleton<DeviceInfo>
    {
        public readonly string deviceId;
        public readonly string deviceModel;
        public readonly string operatingSystem;
        public readonly string packageName;

        public DeviceInfo()
        {
            // The identifier comes from NetworkManager rather than from SystemInfo.
            deviceId = NetworkManager.GetUDID();
            deviceModel = SystemInfo.deviceModel;
            operatingSystem = SystemInfo.operatingSystem;
            packageName = Application.identifier;
        }
    }
}
