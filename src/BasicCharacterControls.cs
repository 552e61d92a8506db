/*
 * Pushes the rigidbody with W, A, S and D forces in its local space, and ignores input while the
 * assigned cutscene is playing.
 */
using UnityEngine;
using WellFired;

public class BasicCharacterControls : MonoBehaviour
{
	public USSequencer cutscene;
	public float strength = 10f;

	private void Update()
	{
		if (this.cutscene && this.cutscene.IsPlaying)
		{
			return;
		}
		// Scaling by frame time keeps the push per second near strength. W pushes along local -x,
		// S along +x, A along -z and D along +z.
		float force = this.strength * Time.deltaTime;
		if (UnityEngine.Input.GetKey(KeyCode.W))
		{
			this.GetComponent<Rigidbody>().AddRelativeForce(-force, 0f, 0f);
		}
		if (UnityEngine.Input.GetKey(KeyCode.S))
		{
			this.GetComponent<Rigidbody>().AddRelativeForce(force, 0f, 0f);
		}
		if (UnityEngine.Input.GetKey(KeyCode.A))
		{
			this.GetComponent<Rigidbody>().AddRelativeForce(0f, 0f, -force);
		}
		if (UnityEngine.Input.GetKey(KeyCode.D))
		{
			this.GetComponent<Rigidbody>().AddRelativeForce(0f, 0f, force);
		}
	}
}
