/*
 * Gives a MonoBehaviour subclass T one shared instance. Instance returns the cached component if
 * there is one, otherwise searches the loaded scenes with FindObjectOfType, and otherwise creates
 * a new GameObject carrying a fresh T. Awake caches the first instance that wakes, and any later
 * ones are left alone.
 */
namespace Common
{
    using UnityEngine;

    /// <summary>
    /// Mono单例模式
    /// 1. 必须继承MonoSingleton<T>
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class MonoSingleton<T> : MonoBehaviour
        where T : MonoSingleton<T>
    {
        private static T instance;

        public static T Instance
        { 
            get 
            {
                if(MonoSingleton<T>.instance == null)
                {
                    MonoSingleton<T>.instance = GameObject.FindObjectOfType<T>();
                    if(MonoSingleton<T>.instance == null)
                    {
                        MonoSingleton<T>.instance = new GameObject("Singleto of " + typeof(T).ToString()).AddComponent<T>();
                    }
                }

                return MonoSingleton<T>.instance; 
            } 
        }

        private void Awake()
        {
            if(MonoSingleton<T>.instance == null)
            {
                MonoSingleton<T>.instance = this as T;
            }
        }

    }
}
