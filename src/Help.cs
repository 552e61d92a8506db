/*
 * A button target that opens the help popup through HelpPopup.ShowHelp.
 */
using UnityEngine;

public class Help : MonoBehaviour {

	public void open() {
		HelpPopup.ShowHelp();
	}
}
