using System.Collections.Generic;
using UnityEngine;
using LitJson;
using System.Collections;

namespace Alnotro
{
    public class Client : MonoBehaviour
    {
        public void OnSpeechResults(string info)
        {
            // info is not used; the clip is always read from speech.wav in persistentDataPath.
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
                // Plays on a new looping AudioSource, so each result adds another GameObject.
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
