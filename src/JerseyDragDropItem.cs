/*
 * Drags a jersey between containers and reports the container it lands on, or null, to its
 * ClubItemLineup.
 */
using UnityEngine;

public class JerseyDragDropItem : UIDragDropItem
{
	public ClubItemLineup item;
	public Transform cloneParent;

	[HideInInspector]
	public bool dragEnabled = true;


	/// <summary>
	/// When dragEnabled is false the call is skipped, so no drag starts. The parent is swapped for
	/// the base call, so anything created under the current parent ends up under cloneParent.
	/// </summary>
	public override void StartDragging() {
		if(dragEnabled) {
			Transform t = transform.parent;
			transform.parent = cloneParent;
			base.StartDragging();
			transform.parent = t;
		}
	}

	protected override void OnDragDropStart() {
		base.OnDragDropStart();
		item.hideJersey();
	}

	protected override void OnDragDropRelease(GameObject surface) {
		base.OnDragDropRelease(surface);

		JerseyDragDropContainer playerPosition = null;
		
		if (surface != null) {
			playerPosition = surface.GetComponent<JerseyDragDropContainer>();
		}
		
		// Receives null when the drop surface is missing or has no JerseyDragDropContainer.
		item.onJerseyDrop(playerPosition);
	}
}
