// Stands in for NGUI: UITable, which arranges its children in rows (nothing is laid out here); Reposition reports onReposition.
using UnityEngine;

public class UITable : MonoBehaviour
{
	public delegate void OnReposition();

	public OnReposition onReposition;

	public void Reposition()
	{
		if (onReposition != null) onReposition();
	}
}
