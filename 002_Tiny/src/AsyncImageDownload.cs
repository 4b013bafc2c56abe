using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the picture at a URL (a head icon, a QR code) in an Image. The downloads run on an object
/// of its own that is kept across scenes. An empty URL or a failed download leaves the Image as it
/// was.
/// </summary>
public class AsyncImageDownload : MonoBehaviour
{
    private static AsyncImageDownload instance;

    public static AsyncImageDownload Instance
    {
        get
        {
            if (instance == null)
            {
                GameObject go = new GameObject("AsyncImageDownload");
                DontDestroyOnLoad(go);
                instance = go.AddComponent<AsyncImageDownload>();
            }
            return instance;
        }
    }

    public void SetAsyncImage(string url, Image image)
    {
        if (string.IsNullOrEmpty(url))
            return;
        StartCoroutine(DownloadImage(url, image));
    }

    private IEnumerator DownloadImage(string url, Image image)
    {
        WWW www = new WWW(url);
        yield return www;
        // The Image may have gone with its panel while the picture was loading.
        if (string.IsNullOrEmpty(www.error) && www.texture != null && image != null)
        {
            Texture2D texture = www.texture;
            image.sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
        }
        www.Dispose();
    }
}
