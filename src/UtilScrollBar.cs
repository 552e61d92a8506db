using System.Collections;
using UnityEngine;
public class UtilScrollBar : MonoBehaviour
{
    public UIScrollBar scroll;

    private void OnEnable()
    {
        scroll.gameObject.SetActive(true);

        StartCoroutine(updateDelayed());
    }

    private void OnDisable()
    {
        scroll.gameObject.SetActive(false);
    }

    //HACK: Delayed UpdateScrollbar for optimization, so it updated one frame later instead of instantly.
    public IEnumerator updateDelayed()
    {
        // Wait to delay the activation
        yield return null;

        GetComponent<UIScrollView>().UpdateScrollbars(true);
    }
}
