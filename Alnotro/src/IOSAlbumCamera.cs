using UnityEngine;

namespace Game
{
    /// <summary>
    /// iOS 相册/相机：原生插件把选好的头像存进 persistentDataPath，再按名字把文件名发给
    /// Android_IOS_Interface 上的 Message，这里交给同一物体上的 AndriodGetImage 读取。
    /// </summary>
    public class IOSAlbumCamera : MonoBehaviour
    {
        public void Message(string fileName)
        {
            GetComponent<AndriodGetImage>().messgae(fileName);
        }
    }
}
