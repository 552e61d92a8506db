// Stands in for NGUI: UICenterOnChild, which centres a scroll view on a child; here it reports the child.
using UnityEngine;

public class UICenterOnChild : MonoBehaviour
{
	public delegate void OnCenterCallback(GameObject centeredObject);

	public OnCenterCallback onCenter;

	public void CenterOn(Transform target)
	{
		if (target != null && onCenter != null) onCenter(target.gameObject);
	}
}
