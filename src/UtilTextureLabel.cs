/*
 * Renders a text label into a texture. createTextureLabel gives the prefab's camera a new
 * RenderTexture of width by height with a 24-bit depth buffer, then sets the label text and
 * colour. A coroutine waits until the end of the frame so the camera has drawn. It then passes the
 * texture to the callback, detaches it from the camera and destroys this GameObject. The callback
 * owns the texture afterward.
 */
using System.Collections;
using UnityEngine;
public class UtilTextureLabel : MonoBehaviour
{
    public delegate void OnTextureCreated(UtilTextureLabel creator, Texture texture);

    public Camera renderCamera;
    public UILabel contentLabel;
    public int width, height;

    public static UtilTextureLabel CreateTextureLabel(string prefabName, string textContent, Color textColor, OnTextureCreated onCreated)
    {
        GameObject temp = UtilGeneral.ShowPrefab(prefabName);
        UtilTextureLabel creator = temp.GetComponent<UtilTextureLabel>();
        creator.createTextureLabel(textContent, textColor, onCreated);

        return creator;
    }

    public void createTextureLabel(string textContent, Color textColor, OnTextureCreated onCreated)
    {
        renderCamera.targetTexture = new RenderTexture(width, height, 24);
        contentLabel.text = textContent;
        contentLabel.color = textColor;
        // The label's effect colour is set to the text colour as well.
        contentLabel.effectColor = textColor;

        StartCoroutine(createTexture(onCreated));
    }

    private IEnumerator createTexture(OnTextureCreated onCreated)
    {
        yield return new WaitForEndOfFrame();

        onCreated(this, renderCamera.targetTexture);

        // The RenderTexture itself is not released here, only unassigned from the camera before
        // the object is destroyed.
        renderCamera.targetTexture = null;
        Destroy(gameObject);
        yield break;
    }
}
