// Stands in for NGUI: UIButtonScale, which scales a button while hovered or pressed (no scaling here).
using UnityEngine;

public class UIButtonScale : MonoBehaviour
{
}
