/*
 * Base component for a to-do entry: subclasses override go and isCompleted, and isActive reads the
 * UIToggle on the same object.
 */
using UnityEngine;

public class TodoType : MonoBehaviour
{
	public bool enableHotLink = false;

	protected TodoContent content;
	private UIToggle toggle;
	
	public virtual bool go()
	{
		return false;
	}
	
	public bool isActive()
	{
		return GetComponent<UIToggle>().value;
	}
	
	public virtual bool isCompleted()
	{
		return false;
	}
}
