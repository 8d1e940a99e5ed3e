/*
 * Runs HTTP work as coroutines on one persistent object that any scene reaches through the static
 * Instance. Public entry points start a coroutine and return at once; each coroutine sends its
 * request, waits for it to finish, then calls the caller's callback with the download handler on
 * success or null on failure. The JSON posts share a pattern: UTF-8 bytes as the raw upload body,
 * a buffered download handler, a JSON content type, then any extra headers paired by list index.
 * The download path instead decodes the image bytes and writes them to disk as PNG.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class WebRequestManager : MonoBehaviour
{
    public static WebRequestManager Instance;

    /// <summary>
    /// The first instance to wake becomes Instance and survives scene loads; any later copy
    /// destroys its own GameObject and returns before touching Instance, so only one stays.
    /// </summary>
    private void Awake()
    {
        if (Instance != null)
        {
            Destroy(gameObject);
            return;
        }
        Instance = this;
        DontDestroyOnLoad(this.gameObject);
    }

    /// <summary>
    /// Callers must null-check the handler in the callback, because network and HTTP errors both
    /// end in action(null).
    /// </summary>
    public void GetRequest(string url, Action<DownloadHandler> action)
    {
        StartCoroutine(Get(url, action));
    }

    public void GetTextureRequest(string url, Action<DownloadHandlerTexture> action)
    {
        StartCoroutine(GetTexture(url, action));
    }

    public void PostRequest(string url, string data, Action<DownloadHandler> action)
    {
        StartCoroutine(PostData(url, data, action, null, null));
    }

    /// <summary>
    /// keyHeaders and valueHeaders are read by the same index, so valueHeaders needs at least as
    /// many entries as keyHeaders or the loop throws.
    /// </summary>
    public void PostRequestByHeaders(string url, string data, Action<DownloadHandler> action, List<string> keyHeaders, List<string> valueHeaders)
    {
        StartCoroutine(PostData(url, data, action, keyHeaders, valueHeaders));
    }

    /// <summary>
    /// keyFields and valueFields are paired by index like the headers; each valueFields entry
    /// becomes the field name and the matching keyFields int becomes its value.
    /// </summary>
    public void PostRequestByForm(string url, string data, Action<DownloadHandler> action, List<string> keyHeaders, List<string> valueHeaders, List<int> keyFields = null, List<string> valueFields = null)
    {
        StartCoroutine(PostDataByForm(url, data, action, keyHeaders, valueHeaders, keyFields, valueFields));
    }

    //http文件下载
    public void HttpDownTextureToLocal(string url, string path)
    {
        StartCoroutine(Down(url, path));
    }

    IEnumerator Down(string url, string path)
    {
        using (UnityWebRequest www = UnityWebRequest.Get(url))
        {

            yield return www.Send();
            if (www.isNetworkError || www.isHttpError)
            {
                Debug.Log(www.error);
            }
            else
            {
                //根据下载下来的流创建texture   
                int width = 1920;
                int height = 1080;

                byte[] textureData = www.downloadHandler.data;

                // LoadImage resizes the texture to the decoded image, so 1920 by 1080 is only the
                // starting size; a 640 by 480 picture is written out at 640 by 480.
                Texture2D texture = new Texture2D(width, height);

                texture.LoadImage(textureData);

                byte[] pngData = texture.EncodeToPNG();

                // Overwrites any existing file at path; the directory must already exist or
                // WriteAllBytes throws.
                System.IO.File.WriteAllBytes(path, pngData);

                yield return new WaitForSeconds(0.01f);
            }
        }

    }

    IEnumerator Get(string url, Action<DownloadHandler> action)
    {
        UnityWebRequest request = UnityWebRequest.Get(url);
        yield return request.SendWebRequest();
        if (request.isNetworkError || request.isHttpError)
        {
            Debug.LogError(request.error);
            action(null);
        }
        else
        {
            action(request.downloadHandler);
        }
        request.Dispose();

    }

    IEnumerator GetTexture(string url, Action<DownloadHandlerTexture> action)
    {
        UnityWebRequest request = UnityWebRequest.Get(url);
        // Passing true keeps the decoded texture readable, so callers can still access its pixels.
        DownloadHandlerTexture handleTexture = new DownloadHandlerTexture(true);
        request.downloadHandler = handleTexture;
        yield return request.SendWebRequest();
        if (request.isNetworkError || request.isHttpError)
        {
            Debug.LogError(request.error);
            action(null);
        }
        else
        {
            action(handleTexture);
        }
        request.Dispose();
    }



    public IEnumerator PostDataByForm(string url, string data, Action<DownloadHandler> action, List<string> keyHeaders = null, List<string> valueHeaders = null, List<int> keyFields = null, List<string> valueFields = null)
    {
        byte[] bytes = null;
        // A null data leaves bytes null, so this path sends the form instead, while PostData needs
        // data.
        if (data != null)
        {
            bytes = Encoding.UTF8.GetBytes(data);//string转byte[]
        }

        WWWForm form = new WWWForm();

        if (keyFields != null)
        {
            for (int i = 0; i < keyFields.Count; i++)
            {
                form.AddField(valueFields[i], keyFields[i]);
            }
        }

        UnityWebRequest request = UnityWebRequest.Post(url, form);
        UploadHandler formUpload = request.uploadHandler;
        DownloadHandler formDownload = request.downloadHandler;
        // With data, this raw handler replaces the upload handler built from the form, so the bytes
        // sent are the UTF-8 data as JSON. A null data sends the form fields.
        if (bytes != null)
        {
            request.uploadHandler = new UploadHandlerRaw(bytes);//上传处理程序（UploadHandler）
            request.SetRequestHeader("Content-Type", "application/json;charset=utf-8");
            if (formUpload != null)
            {
                formUpload.Dispose();
            }
        }
        request.downloadHandler = new DownloadHandlerBuffer();
        if (formDownload != null)
        {
            formDownload.Dispose();
        }

        if (keyHeaders != null)
        {
            for (int i = 0; i < keyHeaders.Count; i++)
            {
                request.SetRequestHeader(keyHeaders[i], valueHeaders[i]);
            }
        }

        yield return request.SendWebRequest();//SendWebRequest发送请求

        if (request.isHttpError || request.isNetworkError)
        {
            action(null);
        }
        else
        {
            action(request.downloadHandler);
        }
        request.Dispose();
    }

    public IEnumerator PostData(string url, string data, Action<DownloadHandler> action, List<string> keyHeaders = null, List<string> valueHeaders = null)
    {
        // GetBytes throws on null, so data must not be null here.
        byte[] bytes = Encoding.UTF8.GetBytes(data);//string转byte[]
        UnityWebRequest request = new UnityWebRequest(url, "POST");
        
        request.uploadHandler = new UploadHandlerRaw(bytes);//上传处理程序（UploadHandler）
        request.downloadHandler = new DownloadHandlerBuffer();

        request.SetRequestHeader("Content-Type", "application/json;charset=utf-8");
        if (keyHeaders != null)
        {
            for (int i = 0; i < keyHeaders.Count; i++)
            {
                request.SetRequestHeader(keyHeaders[i], valueHeaders[i]);
            }
        }


        yield return request.SendWebRequest();//SendWebRequest发送请求

        if (request.isHttpError || request.isNetworkError)
        {
            action(null);
        }
        else
        {
            action(request.downloadHandler);
        }
        request.Dispose();
    }

    IEnumerator Post(string url, string data, Action<DownloadHandler> action)
    {
        // UnityWebRequest.Post with a string sends it URL-encoded as a form body, not as JSON.
        UnityWebRequest request = UnityWebRequest.Post(url, data);
        yield return request.SendWebRequest();
        if (request.isNetworkError || request.isHttpError)
        {
            Debug.LogError(request.error);
            action(null);
        }
        else
        {
            action(request.downloadHandler);
        }

    }


}
