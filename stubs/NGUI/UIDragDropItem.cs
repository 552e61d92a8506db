// Stands in for NGUI: UIDragDropItem; the OnDragStart message starts a drag, OnDragEnd drops it on UICamera.hoveredObject.
using UnityEngine;

public class UIDragDropItem : MonoBehaviour
{
	bool mDragging;

	void OnDragStart()
	{
		if (enabled && !mDragging) StartDragging();
	}

	void OnDragEnd()
	{
		if (mDragging) OnDragDropRelease(UICamera.hoveredObject);
	}

	public virtual void StartDragging()
	{
		mDragging = true;
		OnDragDropStart();
	}

	protected virtual void OnDragDropStart() { }

	protected virtual void OnDragDropRelease(GameObject surface)
	{
		mDragging = false;
	}
}
