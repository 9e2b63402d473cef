/*
 * Bridges to the Android activity through Unity's JNI wrappers. Init caches the current
 * UnityPlayer activity, but only on Android. The battery, speech, device id and MAC getters call
 * Java methods on that activity and return 0 or an empty string while nothing is cached. Network
 * state and clock text come from Unity and .NET, so they need no activity.
 */
using LitJson;
using System;
using UnityEngine;
namespace Alnotro
{
    public class AndroidInfo
    {
        /// <summary>
        /// Only Init sets this, and only on Android; on other platforms it stays null, which the
        /// getters treat as having no data.
        /// </summary>
        static AndroidJavaObject m_activity;
        public static void Init()
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                m_activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
            }
        }
        public static void SetApplicationBrightnessTo(float brightness)
        {
            // The lambda is handed to runOnUiThread as a Java Runnable, so the window attributes
            // are changed on the Android UI thread.
            m_activity.Call("runOnUiThread", new AndroidJavaRunnable(() =>
            {
                AndroidJavaObject window = null;
                window = m_activity.Call<AndroidJavaObject>("getWindow");
                AndroidJavaObject para = window.Call<AndroidJavaObject>("getAttributes");
                // screenBrightness is written to the attributes object, and setAttributes then
                // applies that object to the window.
                para.Set<float>("screenBrightness", brightness);
                window.Call("setAttributes", para);
            })
            );
        }
        public static int GetBatteryN()
        {
            if (m_activity == null)
            {
                return 0;
            }
            return m_activity.Call<Int32>("BatteryN");
        }
        public static string GetTime()
        {
            DateTime now = DateTime.Now;
            // Hour and minute are each padded to two digits, so 9:05 becomes "09:05".
            string h = (now.Hour < 10 ? "0" + now.Hour : now.Hour.ToString());
            string m = (now.Minute < 10 ? "0" + now.Minute : now.Minute.ToString());
            return string.Format("{0}:{1}", h, m);
        }
        public static int GetNetState()
        {
            var state = Application.internetReachability;
            // Unity reachability maps to -1 for none, 0 for local network and 1 for carrier data;
            // any other value also falls through to -1.
            if (state == NetworkReachability.NotReachable)
                return -1;
            else if (state == NetworkReachability.ReachableViaLocalAreaNetwork)
                return 0;
            else if (state == NetworkReachability.ReachableViaCarrierDataNetwork)
                return 1;
            return -1;
        }
        public static void SpeechStart()
        {
            if (m_activity != null)
                m_activity.Call("SpeechStart");
        }
        public static float GetBatteryT()
        {
            if (m_activity == null)
            {
                return 0;
            }
            float result = m_activity.Call<float>("GetBatteryT");
            // The Java value is scaled by 0.1, so 315 becomes 31.5.
            return result * 0.1f;
        }
        public static int GetBatteryV()
        {
            if (m_activity == null)
            {
                return 0;
            }
            return m_activity.Call<Int32>("BatteryV");
        }
        public static string GetDeviceId()
        {
            if (m_activity == null)
            {
                return string.Empty;
            }
            return m_activity.Call<string>("GetDevideId");
        }
        public static string GetMacAddress()
        {
            if (m_activity == null)
            {
                return string.Empty;
            }
            return m_activity.Call<string>("GetMacAddress");
        }
    }
}
