using UnityEngine;
using System.IO;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// Hashes whole byte arrays only; a null array makes ComputeHash throw an ArgumentNullException.
/// </summary>
public class Md5
{

    /// <summary>  
    /// 计算字节数据的 MD5 值  
    /// </summary>  
    /// <param name="input">源数据</param>  
    /// <returns>十六进制的哈希字符串</returns>  
    public static string GetMd5Hash(byte[] input)
    {
        // Create a new MD5 instance.  
        MD5 md5Hasher = MD5.Create();

        // Compute the hash of the input bytes.  
        byte[] data = md5Hasher.ComputeHash(input);

        // Create a new Stringbuilder to collect the bytes  
        // and create a string.  
        StringBuilder sBuilder = new StringBuilder();

        // Loop through each byte of the hashed data   
        // and format each one as a hexadecimal string.  
        for (int i = 0; i < data.Length; i++)
        {
            // x2 gives two lowercase hex digits per byte, so the 16-byte hash becomes 32
            // characters.
            sBuilder.Append(data[i].ToString("x2"));
        }

        // Return the hexadecimal string.  
        return sBuilder.ToString();
    }
}
