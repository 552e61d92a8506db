// Stands in for NGUI: SpringPosition, which eases its object's local position to target and then switches itself off.
using System;
using UnityEngine;

public class SpringPosition : MonoBehaviour
{
	public Vector3 target = Vector3.zero;
	public float strength = 10f;

	void Update()
	{
		float t = 1f - (float)Math.Exp(-strength * Time.deltaTime);
		Vector3 pos = Vector3.Lerp(transform.localPosition, target, t);
		if ((pos - target).sqrMagnitude < 0.01f)
		{
			pos = target;
			enabled = false;
		}
		transform.localPosition = pos;
	}
}
