/*
 * Runs the game loop from one persistent MonoBehaviour. Inst creates the component, and Awake
 * builds the init, update and quit helpers and starts initialization. Update and LateUpdate pass
 * Unity's time values to LogicSystem through GameUpdate, and quitting unloads LogicSystem through
 * GameQuit. The component also receives speech callbacks and plays the recorded speech file.
 */
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using System.Collections;

namespace Alnotro
{
    public class Client : MonoBehaviour
    {
        private static Client m_inst = null;

        public GameInit m_gameInit = null;
        private GameUpdate m_gameUpdate = null;
        private GameQuit m_gameQuit = null;

        // 马匹模型相机渲染到这张图，3 列 5 行，每匹马占一格
        public RenderTexture horseTexture = null;

        /// <summary>
        /// Creates the "Client" object on first call; it lives across scene loads and starts the
        /// game logic in its Awake.
        /// </summary>
        public static Client Inst()
        {
            // AddComponent runs Awake immediately, and Awake stores m_inst, so the return below
            // yields the new component.
            if (m_inst == null)
            {
                GameObject go = new GameObject("Client");
                // Keeps this object, and with it the game loop, alive across scene loads.
                DontDestroyOnLoad(go);
                go.AddComponent<Client>();
            }
            return m_inst;
        }

        void Awake()
        {
            m_inst = this;
            // The texture is 1024x1024 with a 24-bit depth buffer.
            horseTexture = new RenderTexture(1024, 1024, 24);
            m_gameUpdate = new GameUpdate();
            m_gameQuit = new GameQuit();
            // GameInit is created last, so both per-frame helpers already exist when Init runs.
            m_gameInit = new GameInit();
            m_gameInit.Init();
        }

        void Update()
        {
            // The logic modules update before GameInit's own per-frame step.
            m_gameUpdate.Update(Time.time, Time.deltaTime);
            m_gameInit.Update();
        }

        void LateUpdate()
        {
            m_gameUpdate.LateUpdate(Time.time, Time.deltaTime);
        }

        void OnApplicationQuit()
        {
            m_gameQuit.Init();
        }

        public void OnSpeechResults(string info)
        {
            // The info string is not used; the audio comes from the file that the coroutine loads.
            StartCoroutine(Load());
        }
        IEnumerator Load()
        {
            string serverfilepath = "file://" + Application.persistentDataPath + "/speech.wav";
            WWW www = new WWW(serverfilepath);
            yield return www;
            if (www != null)
            {
                byte[] bytes = www.bytes;
                GameObject go = new GameObject("1111");
                AudioSource audiosource = go.AddComponent<AudioSource>();
                audiosource.clip = www.GetAudioClip(false);
                // Each speech result creates a new GameObject that plays the clip on a loop.
                audiosource.loop = true;
                audiosource.Play();
            }
        }

        public void OnSpeechError(string info)
        {
            Debug.Log("error==============" + info);
        }
    }
}
