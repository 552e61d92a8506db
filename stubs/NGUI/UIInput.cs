// Stands in for NGUI: UIInput, a text field that keeps its value; Submit runs onSubmit.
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

	public void Submit() { EventDelegate.Execute(onSubmit); }
}
