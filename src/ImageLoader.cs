/*
 * Downloads an image from ConfigUrl.AssetURL plus a relative path and hands the decoded texture to
 * a callback, a UITexture (through a new unlit material) or an existing material. Each overload is
 * a coroutine, so the returned IEnumerator only does work when a runner such as StartCoroutine
 * drives it. On a download error it logs the error and destroys the objects it created, so nothing
 * is left half-assigned.
 */
using UnityEngine;
using System.Collections;

public class ImageLoader {
    public ImageLoader() {}

    private IEnumerator LoadImage(string imagepath, callbackFunction callback) {
        string url = ConfigUrl.AssetURL + imagepath;
        WWW www = new WWW(url);

        // The 4x4 size is only a starting point, because LoadImageIntoTexture resizes the texture
        // to the downloaded image.
        Texture2D loadedTexture = new Texture2D(4, 4, TextureFormat.DXT1, false);

        // The coroutine pauses here until the request completes, and only then are error and data
        // valid.
        yield return www;

        if (www.error != null) {
            Debug.LogError("Load Image error: " + www.error);
            www.Dispose();
            Object.Destroy(loadedTexture);
        }
        else {
            www.LoadImageIntoTexture(loadedTexture);
 
            callback(loadedTexture);

            www.Dispose();
            www = null;
        }
    }

    public IEnumerator LoadImage(string imagepath, UITexture placeholder) {
        string url = ConfigUrl.AssetURL + imagepath;
        WWW www = new WWW(url);

        // Allocated before the wait so the success branch can fill it. The error branch destroys
        // it together with the material.
        Texture2D loadedTexture = new Texture2D(4, 4, TextureFormat.DXT1, false);

        // The shader is looked up by name, so it has to be present in the build for Find to return
        // it.
        Material material = new Material(Shader.Find("Unlit/Transparent Colored"));

        yield return www;

        if (www.error != null) {
            Debug.LogError("Load Image error: " + www.error);
            www.Dispose();
            Object.Destroy(loadedTexture);
            Object.Destroy(material);
        }
        else {
            www.LoadImageIntoTexture(loadedTexture);
            material.mainTexture = loadedTexture;
            placeholder.material = material;

            www.Dispose();
            www = null;
        }
    }

    /// <summary>
    /// Swaps only mainTexture, so any other settings on the caller's material are kept.
    /// </summary>
    public IEnumerator LoadImage(string imagepath, Material placeholder) {
        string url = ConfigUrl.AssetURL + imagepath;
        WWW www = new WWW(url);

        Texture2D loadedTexture = new Texture2D(4, 4, TextureFormat.DXT1, false);

        yield return www;

        if (www.error != null) {
            Debug.LogError("Load Image error: " + www.error);
            www.Dispose();
            Object.Destroy(loadedTexture);
        }
        else {
            www.LoadImageIntoTexture(loadedTexture);
            placeholder.mainTexture = loadedTexture;

            www.Dispose();
            www = null;
        }
    }

    public delegate void callbackFunction(Texture2D texture);
}
