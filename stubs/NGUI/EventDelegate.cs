// Stands in for NGUI: EventDelegate, a callback kept in the event lists of widgets.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Wraps one callback, and the static helpers manage lists of them. Add reuses an entry that
/// already has the same callback. Execute runs entries in order and drops one-shot ones after they
/// run, even if a callback edits the list.
/// </summary>
public class EventDelegate
{
	public delegate void Callback();

	Callback mCallback;
	public bool oneShot;

	public EventDelegate(Callback call) { mCallback = call; }

	public MonoBehaviour target { get { return mCallback == null ? null : mCallback.Target as MonoBehaviour; } }

	// A copy for an instantiated widget: a callback on an object of the original calls the same method on its copy.
	internal EventDelegate Copy(System.Func<object, object> map)
	{
		Callback call = mCallback;
		if (call != null && call.Target != null && !call.Method.IsStatic)
		{
			object target = map(call.Target);
			if (target != call.Target) call = (Callback)System.Delegate.CreateDelegate(typeof(Callback), target, call.Method);
		}
		return new EventDelegate(call) { oneShot = oneShot };
	}

	public bool Execute()
	{
		if (mCallback == null) return false;
		mCallback();
		return true;
	}

	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		for (int i = 0; i < list.Count; )
		{
			EventDelegate del = list[i];
			if (del != null)
			{
				del.Execute();
				if (i >= list.Count) break;
				if (list[i] != del) continue;
				if (del.oneShot) { list.RemoveAt(i); continue; }
			}
			++i;
		}
	}

	public static void Set(List<EventDelegate> list, Callback callback)
	{
		if (list == null) return;
		list.Clear();
		if (callback != null) list.Add(new EventDelegate(callback));
	}

	public static EventDelegate Add(List<EventDelegate> list, Callback callback) { return Add(list, callback, false); }

	public static EventDelegate Add(List<EventDelegate> list, Callback callback, bool oneShot)
	{
		if (list == null || callback == null) return null;
		foreach (EventDelegate d in list)
			if (d != null && d.mCallback == callback) { d.oneShot &= oneShot; return d; }
		EventDelegate del = new EventDelegate(callback) { oneShot = oneShot };
		list.Add(del);
		return del;
	}

	public static bool Remove(List<EventDelegate> list, Callback callback)
	{
		if (list == null) return false;
		return list.RemoveAll(d => d != null && d.mCallback == callback) > 0;
	}
}
