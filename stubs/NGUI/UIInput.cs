// Stands in for NGUI: UIInput, a text field; typed text passes onValidate and characterLimit, Submit runs onSubmit.
using System.Collections.Generic;
using UnityEngine;

public class UIInput : MonoBehaviour
{
	public enum KeyboardType { Default, NumberPad }

	public delegate char OnValidate(string text, int charIndex, char addedChar);

	public KeyboardType keyboardType = KeyboardType.Default;
	public int characterLimit;
	public OnValidate onValidate;
	public List<EventDelegate> onSubmit = new List<EventDelegate>();
	public bool isSelected;

	[SerializeField] string mValue = "";

	public string value { get { return mValue; } set { mValue = value ?? ""; } }

	public void Insert(string text)
	{
		foreach (char ch in text)
		{
			if (characterLimit > 0 && mValue.Length >= characterLimit) break;
			char c = onValidate != null ? onValidate(mValue, mValue.Length, ch) : ch;
			if (c != 0) mValue += c;
		}
	}

	public void Submit() { EventDelegate.Execute(onSubmit); }
}
