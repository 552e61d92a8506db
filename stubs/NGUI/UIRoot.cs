// Stands in for NGUI: UIRoot, the root that scales the UI to the screen (nothing to scale here).
using UnityEngine;

public class UIRoot : MonoBehaviour
{
}
