/*
 * Wraps a native iOS battery function that is linked into the app through __Internal.
 */
using System.Runtime.InteropServices;
using LitJson;
using UnityEngine;

namespace Alnotro
{
    public class IOSInfo : MonoBehaviour
    {
        [DllImport("__Internal")]
        private static extern float GetiOSBatteryLevel();
        void Start()
        {

        }
        public void Init()
        {

        }
        /// <summary>
        /// 获取电池电量
        /// </summary>
        /// <returns></returns>
        public static float GetIosBattery()
        {
            // The native value is multiplied by 100, so 0.42 becomes 42.
            return GetiOSBatteryLevel() * 100;
        }
    }
}
