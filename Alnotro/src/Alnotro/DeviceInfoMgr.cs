/*
 * Picks a per-platform source for each piece of device data. The editor gets fixed values, Android
 * goes through AndroidInfo, and iPhone goes through IOSInfo or AndroidInfo. Any other platform
 * gets a default. The Android battery value stays 0 until AndroidInfo.Init has run.
 */
using LitJson;
using System;

using UnityEngine;
namespace Alnotro
{
    public class DeviceInfoMgr
    {

        public static void SendDeviceInfo()
        {
        }

        public static int GetPlatID()
        {
            // Android and unrecognised platforms both give 1; only iPhone gives 0.
            if (Application.platform == RuntimePlatform.Android)
            {
                return 1;
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                return 0;
            }
            return 1;
        }
        public static string GetDeviceId()
        {
            return SystemInfo.deviceUniqueIdentifier;
        }

        public static int GetBatteryN()
        {
            // The editor check comes first, so play in the editor always reports 60.
            if (Application.isEditor)
            {
                return 60;
            }
            else if (Application.platform == RuntimePlatform.Android)
            {
                return AndroidInfo.GetBatteryN();
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                // The cast truncates, so a level of 42.9 becomes 42.
                return (int)IOSInfo.GetIosBattery();
            }
            return 0;
        }
        public static string GetTime()
        {
            DateTime now = DateTime.Now;
            // Hour and minute are padded to two digits, e.g. "09:05".
            string h = (now.Hour < 10 ? "0" + now.Hour : now.Hour.ToString());
            string m = (now.Minute < 10 ? "0" + now.Minute : now.Minute.ToString());
            return string.Format("{0}:{1}", h, m);
        }
        /// <summary>
        /// 0 wifi 1 gprs -1 无网
        /// </summary>
        /// <returns></returns>
        public static int GetNetState()
        {
            // The editor reports 0, the same value as a local network.
            if (Application.isEditor)
            {
                return 0;
            }
            else if (Application.platform == RuntimePlatform.Android)
            {
                return AndroidInfo.GetNetState();
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                // iPhone also uses AndroidInfo.GetNetState, which reads only
                // Application.internetReachability and needs no activity.
                return AndroidInfo.GetNetState();
            }
            return -1;
        }


        public static void SetBrightness(bool bLow)
        {
            if (Application.isEditor)
            {
                return;
            }
        }
    }
}
