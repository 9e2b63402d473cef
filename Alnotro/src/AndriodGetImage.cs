/*
 * Loads a picture from the app's persistent data folder into the shared static texture, then
 * raises head_Action once the load is done. The component loads the head portrait file at Awake
 * and stays alive across scene loads. When the file is absent, a built-in sprite's texture is used
 * instead, and head_Action is not raised on that path.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class AndriodGetImage : MonoBehaviour
{
    public static Texture texture;
    public static event Action head_Action;
    void Awake()
    {
        messgae("Image_headPortrait.png");
        DontDestroyOnLoad(gameObject);
    }

    public void messgae(string str)
    {
        StartCoroutine(LoadTexture(str));
    }

    IEnumerator LoadTexture(string name)
    {
        string path = "file://" + Application.persistentDataPath + "/" + name;
        if (!File.Exists(Application.persistentDataPath + "/" + name))
        {
            if (GameRunningManager.Instance.isHotFix)
            {
                AtlasResManager.Inst.GetSpriteByName("ui_en_touxiang", (sp) => 
                {
                    texture = sp.texture;
                });
            }
            else {
                texture = Resources.Load<Sprite>("Texture2D/bbbbb").texture;
            }
            yield break;
        }
        Debug.Log(path);
        WWW www = new WWW(path);
        while (!www.isDone)
        {
            yield return null;
        }
        yield return www;
        texture = www.texture;

        if (head_Action != null)
        {
            head_Action();
        }
    }

    public void ShowMess(string str)
    {
        
    }
    public void Test(string str)
    {
        Debug.Log(str);
        NoticeManager.Instance.ShowLoadNotice(str, -1);
    }
}
