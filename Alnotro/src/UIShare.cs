/*
 * Shows a share window. Its WeChat button captures the screen and hands the image to native code;
 * the QQ and Weibo buttons only show a not-yet-open notice. FenXiang runs the iOS coroutine on
 * iPhone and the Android coroutine on every other platform. Once a capture goes ahead, both paths
 * have already revealed share_Image and waited 0.3 s. They then wait for the end of the frame,
 * read the whole screen into an RGB24 texture, encode it to PNG into buffer, destroy the texture
 * and finally destroy this window. On Android, before capturing, the activity is asked whether
 * WeChat is present; if not, the image is hidden and onServerCode is fired instead.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using KBEngine;
using Common;
using System.Runtime.InteropServices;

public class UIShare : WindowsBase {

    //关闭按钮
    private Button close;

    //微信分享按键
    private Button wx_Button;

    //qq分享按键
    private Button qq_Button;

    //微博分享按键
    private Button wb_Button;

    //箭头
    private Image jt_Image;

    //背景
    private Transform bj_trans;

    private RawImage share_Image;

    private byte[] buffer;

    /// <summary>
    /// "__Internal" resolves the function from the app binary itself, as on iOS, where native
    /// plugins are linked statically.
    /// </summary>
    [DllImport("__Internal")]
    private static extern void _iosWXShareImage(byte[] b_Image, int length);

    void Start() {
        base.Start();

        bj_trans = transform.Find("BJ");

        jt_Image = bj_trans.Find("JT_Image").GetComponent<Image>();

        share_Image = bj_trans.Find("Share_Image").GetComponent<RawImage>();

        close = transform.Find("Close").GetComponent<Button>();
        close.onClick.AddListener(CloseWin);

        wx_Button = bj_trans.Find("WX_Button").GetComponent<Button>();
        wx_Button.onClick.AddListener(WeiXin_Share);

        qq_Button = bj_trans.Find("QQ_Button").GetComponent<Button>();
        qq_Button.onClick.AddListener(QQ_Share);

        wb_Button = bj_trans.Find("WB_Button").GetComponent<Button>();
        wb_Button.onClick.AddListener(WeiBo_Share);
    }

    private void WeiBo_Share()
    {
        NoticeManager.Instance.ShowTipsNotice("暂未开放！");
    }

    private void QQ_Share()
    {
        NoticeManager.Instance.ShowTipsNotice("暂未开放！");
    }

    private void WeiXin_Share()
    {
        FenXiang();
    }

    //调用入口
    public void FenXiang()
    {
        // Any non-iPhone platform takes the Android path, which relies on AndroidJavaClass.
        if (Application.platform == RuntimePlatform.IPhonePlayer)
            StartCoroutine(FX_IOS());
        else
            StartCoroutine(FX());
    }

    private IEnumerator FX()
    {
        share_Image.gameObject.SetActive(true);
        // share_Image is already active before the wait, so it appears in the captured frame.
        yield return new WaitForSeconds(0.3f);
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        // Only the class handle is freed here; jo is disposed on each branch below.
        jc.Dispose();

        if (jo.Call<bool>("isExistWX"))
        {
            // ReadPixels copies the current framebuffer, so waiting for the end of the frame
            // ensures this frame has finished rendering.
            yield return new WaitForEndOfFrame();

            //截取屏幕图片 第一个参数为宽 第二个参数为高  
            Texture2D texture1 = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);

            texture1.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);

            texture1.Apply();

            yield return null;

            // 将图片信息编码为字节信息  
            buffer = texture1.EncodeToPNG();
            // The texture is freed right after encoding; buffer keeps the PNG bytes.
            Destroy(texture1);

            //调用Android的方法
            jo.Call("SdkScreenshot", buffer, 1);
            // The window destroys itself once the bytes are handed to SdkScreenshot.
            jo.Dispose();

            Destroy(gameObject);
        }
        else
        {
            share_Image.gameObject.SetActive(false);
            jo.Dispose();
            // Reports the missing-WeChat case through the KBEngine onServerCode event. The window
            // stays open.
            KBEngine.Event.fireOut("onServerCode", "微信未安装/打开");
            yield break;
        }

    }

    private IEnumerator FX_IOS()
    {
        share_Image.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.3f);
        yield return new WaitForEndOfFrame();

        //截取屏幕图片 第一个参数为宽 第二个参数为高  
        Texture2D texture1 = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
        texture1.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        texture1.Apply();
        yield return null;
        // 将图片信息编码为字节信息  
        buffer = texture1.EncodeToPNG();
        Destroy(texture1);
        // The length is passed separately because the native side receives the byte array as a
        // bare pointer.
        _iosWXShareImage(buffer, buffer.Length);
        Destroy(gameObject);
    }
}
