// Stand-in for the KBEngine client plugin: Dbg, the plugin's log helper, printing through
// UnityEngine.Debug.
namespace KBEngine
{
    public class Dbg
    {
        public static DEBUGLEVEL debugLevel = DEBUGLEVEL.DEBUG;

        public static void DEBUG_MSG(object s)
        {
            if (DEBUGLEVEL.DEBUG >= debugLevel)
                UnityEngine.Debug.Log(s);
        }

        public static void WARNING_MSG(object s)
        {
            if (DEBUGLEVEL.WARNING >= debugLevel)
                UnityEngine.Debug.LogWarning(s);
        }

        public static void ERROR_MSG(object s)
        {
            if (DEBUGLEVEL.ERROR >= debugLevel)
                UnityEngine.Debug.LogError(s);
        }
    }
}
