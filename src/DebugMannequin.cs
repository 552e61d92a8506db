/*
 * Runs an on-screen debug panel for a MannequinModel, with a mode button that cycles through three
 * animation modes and one equipment mode. In the animation modes, the user picks a set, either an
 * external name (registered on click) or a test GameObject's name, then picks an index and starts
 * or stops playback. In equipment mode, the user picks a category and an item ID and toggles the
 * shirt and shorts extension objects. Start must run before OnGUI, because it builds the button
 * rectangles and the category list that OnGUI indexes.
 */
using UnityEngine;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public class DebugMannequin : MonoBehaviour {

	private const int MODE_CYCLE_SPECIAL 	= 0;
	private const int MODE_CYCLE_CUSTOM 	= 1;
	private const int MODE_PLAY_CUSTOM		= 2;
	private const int MODE_CHANGE_EQUIP		= 3;

	public MannequinModel model;
	public List<string> animationSetExternal;
	public List<GameObject> animationSetTest;

	private List<Rect> rectMode;
	private List<Rect> rectAct;

	private int mode;
	private string currentSet;
	private int currentIndex;

	private string[] categoryList;
	private int currCategory;
	private string itemID;

	void Awake(){
		foreach(GameObject test in this.animationSetTest){
			// The prefixed name is what OnGUI later stores as currentSet, so the model is asked
			// for the set under "test_" plus the original name.
			test.name = "test_" + test.name;
		}
	}

	// Use this for initialization
	void Start () {
		mode 			= MODE_CYCLE_SPECIAL;
		currentSet 		= "animation_juggling";
		currentIndex	= 0;
		itemID			= "EQPA0001";

		this.model.registerAnimationSet("animation_juggling", "animation_juggling", WrapMode.Loop);

		// These two names are inserted ahead of any inspector entries, so they take the first two
		// grid buttons; duplicates are not checked.
		this.animationSetExternal.Insert(0, "animation_custom");
		this.animationSetExternal.Insert(1, "animation_juggling");

		rectAct = new List<Rect>();
		rectMode= new List<Rect>();

		// Lays out 21 buttons in three columns of seven to the right of the mode column; e.g. i=9
		// gives 9/7=1, so x=300 and y=120. External plus test entries must not exceed 21, because
		// OnGUI indexes this list by their running count.
		int total = 21;
		for(int i = 0; i < total; i++){
			float x = (140 * Mathf.Floor(i/7)) + 160;
			float y = 60 * (i%7);

			this.rectAct.Add(new Rect(x, y, 140, 60));
		}

		this.rectMode.Add(new Rect(0, 0, 140, 60));
		this.rectMode.Add(new Rect(0, 60, 140, 60));
		this.rectMode.Add(new Rect(0, 120, 140, 60));
		this.rectMode.Add(new Rect(0, 200, 140, 60));
		this.rectMode.Add(new Rect(0, 260, 140, 60));
		this.rectMode.Add(new Rect(0, 320, 140, 60));

		// Uses mode 0 with the juggling set registered above, so registration must come first.
		playAnimation();

		categoryList = new string[]{
			"shirt",
			"shorts",
			"socks",
			"shoes",
			"head",
			"acc"
		};
	}

	void OnGUI(){
		if(GUI.Button(this.rectMode[0], "Mode: " + getModeName())){
			// Mode goes 0→1→2→3→0; the index resets when entering the two custom modes because
			// they index into the set's animation names.
			mode = (mode+1) % 4;
			if(mode == MODE_CYCLE_CUSTOM || mode == MODE_PLAY_CUSTOM) currentIndex = 0;
		}

		if(mode == MODE_CHANGE_EQUIP){
			if(GUI.Button(this.rectMode[1], "Category: " + categoryList[this.currCategory])){
				this.currCategory = (this.currCategory+1) % this.categoryList.Length;
			}

			this.itemID = GUI.TextArea(this.rectMode[2], this.itemID);

			if(GUI.Button(this.rectMode[3], "Change Equip")){
				// An empty item ID removes whatever is equipped in the selected category instead
				// of equipping.
				if(string.IsNullOrEmpty(itemID)){
					this.model.removeEquip(categoryList[currCategory]);
				}else{
					this.model.changeEquip(this.itemID, this.categoryList[currCategory]);
				}
			}

			if(GUI.Button(this.rectMode[4], (!this.model.extShirt.gameObject.activeSelf) ? "Shirt Ext: Hidden" : "Shirt Ext: Active")){
				this.model.extShirt.gameObject.SetActive(!this.model.extShirt.gameObject.activeSelf);
			}

			if(GUI.Button(this.rectMode[5], (!this.model.extShorts.gameObject.activeSelf) ? "Shorts Ext: Hidden" : "Shorts Ext: Active")){
				this.model.extShorts.gameObject.SetActive(!this.model.extShorts.gameObject.activeSelf);
			}
		}else{
			GUI.TextArea(this.rectMode[1], "Current Set: " + currentSet);

			// The mode check short-circuits, so Cycle Special never reads an indexed name; the
			// index wraps, e.g. with 3 names, 2 becomes 0.
			if(mode != MODE_CYCLE_SPECIAL && GUI.Button(this.rectMode[2], "Index: " + currentIndex + "\n" + model.getAnimationName(currentSet)[currentIndex])){
				int max = model.getAnimationName(currentSet).Length;
				currentIndex = (currentIndex+1) % max;
			}

			// Choosing a set or index only stores it; nothing plays until this button calls
			// playAnimation with the current mode.
			if(GUI.Button(this.rectMode[3], "Start Animating")){
				playAnimation();
			}

			if(GUI.Button(this.rectMode[4], "Stop Animating")){
				model.cycleSetIdle();
			}

			// The counter is shared by both loops so that test buttons continue in the grid after
			// the external ones.
			int count = 0;
			for(int i = 0; i < this.animationSetExternal.Count; i++){
				if(GUI.Button(this.rectAct[count++], "External:\n" + this.animationSetExternal[i])){
					model.registerAnimationSet(this.animationSetExternal[i], this.animationSetExternal[i], WrapMode.Loop);
					currentSet = this.animationSetExternal[i];
					currentIndex = 0;
				}
			}

			for(int i = 0; i < this.animationSetTest.Count; i++){
				if(GUI.Button(this.rectAct[count++], "Test:\n" + this.animationSetTest[i].name)){
					currentSet = this.animationSetTest[i].name;
					currentIndex = 0;
				}
			}
		}
	}

	/// <summary>
	/// Does nothing in Change Equip mode, since no branch matches 3.
	/// </summary>
	public void playAnimation(){
		if(mode == MODE_CYCLE_SPECIAL){
			this.model.cycleSetSpecial(currentSet);
		}else if(mode == MODE_CYCLE_CUSTOM){
			this.model.cycleAnimationCustom(currentIndex, this.currentSet);
		}else if(mode == MODE_PLAY_CUSTOM){
			this.model.playAnimationCustom(currentIndex, this.currentSet);
		}
	}

	private string getModeName(){
		switch(mode){
		case MODE_CYCLE_SPECIAL:	return "Cycle Special";
		case MODE_CYCLE_CUSTOM:		return "Cycle Custom";
		case MODE_PLAY_CUSTOM:		return "Play Custom";
		case MODE_CHANGE_EQUIP:		return "Change Equip";
		}

		return string.Empty;
	}

}
