using UnityEngine;

public class UtilColorUpdate : MonoBehaviour {
	private UIWidget widget;

	void Start () {
		widget = this.GetComponent<UIWidget>();
	}
	
	// Update is called once per frame
	void Update () {
		widget.Invalidate(true);
	}
}
