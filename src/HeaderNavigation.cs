/*
 * Declares an empty MonoBehaviour that adds no data or behavior to its GameObject.
 */
using UnityEngine;

public class HeaderNavigation : MonoBehaviour
{
}
