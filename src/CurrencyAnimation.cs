/*
 * Plays its currency popup animation forward on start; destroy removes the whole object.
 */
using UnityEngine;

public class CurrencyAnimation : MonoBehaviour {

	public UILabel labelValue;
	public UIPlayAnimation playAnim;
	
	void Start () {
		playAnim.Play(true);
	}
	
	public void setText(string text)
	{
		labelValue.text = text;
	}
	
	public void destroy()
	{
		Destroy (gameObject);
	}
}
