// Stands in for NGUI: UIGrid, which arranges its children in cells (nothing is laid out here).
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public void Reposition() { }
}
