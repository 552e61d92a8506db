// Stands in for NGUI: UICamera, which delivers touch events to widgets as messages (no input of its own).
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public class MouseOrTouch
	{
		public GameObject pressed;
	}

	public static MouseOrTouch currentTouch = new MouseOrTouch();
	public static GameObject hoveredObject;

	public static void Notify(GameObject go, string funcName, object obj)
	{
		if (go == null || !go.activeInHierarchy) return;
		bool press = funcName == "OnPress" && obj is bool;
		if (press && (bool)obj) currentTouch.pressed = go;
		go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
		if (press && !(bool)obj) currentTouch.pressed = null;
	}
}
