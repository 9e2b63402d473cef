/*
 * Receives a share-result callback string and only writes it to the Unity log.
 */
using UnityEngine;

public class ShareOnResq_IOS : MonoBehaviour
{
    public void ReceiveMsg_WXShare(string str)
    {
        Debug.Log(str);
    }
}
