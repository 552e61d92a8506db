/*
 * Holds references to cup blocks: two arrays and one single block, with no logic.
 */
using UnityEngine;

public class CompItemCup : MonoBehaviour {
	
	public CompBlockCup[] blockA;
	public CompBlockCup[] blockB;
	public CompBlockCup blockC;
	
}
