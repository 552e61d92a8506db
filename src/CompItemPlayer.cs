/*
 * Holds label and object references for one competition player row, with no logic.
 */
using UnityEngine;

public class CompItemPlayer : MonoBehaviour {
	public UILabel positionLabel;
	public UILabel clubNameLabel;
	public GameObject standingIconBlock;
	public UILabel playerNameLabel;
	public UILabel pointLabel;
	public UILabel statusLabel;
	public GameObject markerBlock;
}
