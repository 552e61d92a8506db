/*
 * Marks a drop target that jersey drag items look for.
 */
using UnityEngine;

public class JerseyDragDropContainer : MonoBehaviour
{
}
