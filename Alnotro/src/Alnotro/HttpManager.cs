/*
 * Downloads a URL to a file and can resume a partial download. An existing file is reopened at its
 * end and its length is compared with the server's Content-Length; a ranged request then fetches
 * only the remaining bytes. The request and file stream live in static fields, so Stop can abort
 * and close them. DownFile blocks while it reads, reports percent through the ref int and calls
 * loadEnd with the resource id when it finishes or finds the file already complete.
 */
using System;
using System.IO;
using UnityEngine;
using System.Net;
namespace Alnotro
{
    public class HttpManager
    {
        /// <summary>
        /// Holds the latest request so Stop can abort it; each new DownFile call replaces it.
        /// </summary>
        static HttpWebRequest request;
        static FileStream fs;
        public static void Stop()
        {
            if (request != null)
            {
                request.Abort();
                request = null;
            }
            if (fs != null)
            {
                fs.Close();
            }
        }
        public static void DownFile(string url, string savePath, ref int progress, uint resId, Action<uint> loadEnd)
        {
            long range = 0;
            if (File.Exists(savePath))
            {
                // OpenWrite starts at position 0, so seeking by the file length puts new writes
                // after the bytes already saved.
                fs = File.OpenWrite(savePath);
                range = fs.Length;
                fs.Seek(range, SeekOrigin.Current);
            }
            else
            {
                var dir = Path.GetDirectoryName(savePath);
                if (!Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);
                }
                fs = new FileStream(savePath, FileMode.Create);
                range = 0;
            }

            var fileTotleLen = GetFileContentLength(url);
            // A length of 0 means the size lookup failed or reported nothing, so the download goes
            // ahead instead of treating the file as complete.
            if (fileTotleLen != 0 && fileTotleLen == range)
            {
                fs.Close();
                Debug.Log("已经存在");
                if (loadEnd != null)
                    loadEnd.Invoke(resId);
                return;
            }
            try
            {
                Debug.Log("开始请求：" + url);
                request = WebRequest.Create(url) as HttpWebRequest;
                request.Timeout = 2000;
                request.ReadWriteTimeout = 5000;
                if (range > 0)
                {
                    // Requests bytes from offset range onward.
                    request.AddRange((int)range);
                }
                var response = request.GetResponse();
                long curProg = range;
                // ContentLength counts only the remaining bytes, so range is added back; e.g. 500
                // bytes saved and 1500 sent gives a total of 2000 and a starting progress of 25.
                fileTotleLen = response.ContentLength + range;
                progress = (int)(curProg / (double)fileTotleLen * 100f);
                var requestStream = response.GetResponseStream();
                byte[] btt = new byte[512];
                int reLength = 0;
                // Copies the response in 512-byte chunks and recomputes progress after each write.
                reLength = requestStream.Read(btt, 0, 512);
                while (reLength > 0)
                {
                    fs.Write(btt, 0, reLength);
                    curProg = curProg + reLength;
                    progress = (int)(curProg / (double)fileTotleLen * 100f);
                    reLength = requestStream.Read(btt, 0, 512);
                }
                fs.Close();
                requestStream.Close();
                // Progress is set to 100 after the loop in case rounding left it below.
                progress = 100;
                Debug.Log("下载完成");
                if (request != null)
                    request.Abort();
                if (loadEnd != null)
                    loadEnd(resId);
            }
            catch (Exception e)
            {
                // On failure the partial file is left on disk, so a later call resumes from its
                // length; loadEnd is not called.
                fs.Close();
                if (request != null)
                    request.Abort();
                Debug.Log("下载错误" + e);
            }
        }
        /// <summary>
        /// Sends a full GET only to read Content-Length, then aborts it; any exception gives 0.
        /// </summary>
        public static long GetFileContentLength(string url)
        {
            HttpWebRequest httpWebRequest = null;
            try
            {
                httpWebRequest = (HttpWebRequest)HttpWebRequest.Create(url);
                httpWebRequest.Timeout = 5000;
                httpWebRequest.ReadWriteTimeout = 2000;
                var respone = httpWebRequest.GetResponse();
                httpWebRequest.Abort();
                return respone.ContentLength;
            }
            catch (Exception)
            {
                if (httpWebRequest != null)
                    httpWebRequest.Abort();
                return 0;
            }
        }
    }
}
