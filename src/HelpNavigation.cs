/*
 * Builds the help navigation page from the flat HelpData list as a toggle tree up to three levels
 * deep, and opens the chosen entry through the popup. generateTree clones per-level template
 * objects into nested tables, so the toggle at list position i belongs to HelpData entry i. The
 * view button stays disabled until a toggle changes after the first frame; changePage then passes
 * the first selected toggle's index to chainOpen.
 */
using System.Collections.Generic;
using UnityEngine;

public class HelpNavigation : HelpContent {

	public GameObject baseTree;

	private UIButton viewButton;
	private HelpPopup mainPopup;
	private List<UIToggle> toggleList;
	/// <summary>
	/// False until the first Update; toggle changes reported before then leave the view button
	/// disabled.
	/// </summary>
	private bool prepareEnded;

	void Start() {
		prepareEnded = false;
		generateTree();
	}

	void Update() {
		if (!prepareEnded) {
			prepareEnded = true;
		}
	}

	public override void initialize(SubMenuMain main, SubMenuItem nextItem, int contentIndex) {
		// Skips the base page layout, which HelpMenu still calls on this prefab; the tree is built
		// in Start instead.
		return;
	}
	
	public void initializeNavigation(HelpPopup popup) {
		mainPopup = popup;
	}

	public void setViewButton(UIButton button) {
		viewButton = button;
		viewButton.isEnabled = false;
		viewButton.onClick.Add(new EventDelegate(changePage));
	}

	private void enableViewButton() {
		if (prepareEnded && !viewButton.isEnabled) {
			viewButton.isEnabled = true;
		}
	}

	private int getActiveIdx() {
		for (int i = 0; i < toggleList.Count; i++) {
			if (toggleList[i].value) {
				return i;
			}
		}
		return -1;
	}

	private void changePage() {
		int idx = getActiveIdx();

		if (idx != -1) {
			// Clearing onClick keeps a second click from opening another page.
			viewButton.onClick.Clear();
			mainPopup.chainOpen(idx);
		}
	}

	private void generateTree() {
		toggleList = new List<UIToggle>();
		HelpData[] datas = HelpData.GetData();
		HelpData data = null;
		int[] indexes = new int[3];
		GameObject[] currObjects = new GameObject[3];
		Transform[] currTables = new Transform[3] { baseTree.transform, null, null };
		GameObject[] listOfObjects = new GameObject[3] { 
			currTables[0].FindChild("Container Level 1").gameObject, null, null };

		// Starting at 3 means the first entry has no earlier item whose icons get removed.
		int prevLevel = 3;
		for (int i = 0; i < datas.Length; i++) {
			data = datas[i];

			int level = data.level;
			int nextLevel = level + 1;
			int levelIdx = level - 1;
			int parentLevelIdx = levelIdx + 1;
			int prevLevelIdx = prevLevel - 1;

			// Moving back up a level destroys the unused template left in the deeper table.
			if (prevLevel > level) {
				// destroy
				Destroy(listOfObjects[prevLevelIdx]);
				listOfObjects[prevLevelIdx] = null;
			}
			// An earlier item below level 3 that is not followed by a deeper entry has no
			// children, so its expand icon and arrow are removed.
			if (prevLevel < 3 && prevLevel >= level) {
				Destroy(currObjects[prevLevelIdx].transform
				        .FindChild("Button Level " + prevLevel)
				        .FindChild("Block Icon").gameObject);
				Destroy(currObjects[prevLevelIdx].transform
				        .FindChild("Button Level " + prevLevel)
				        .FindChild("Icon Arrow").gameObject);
			}

			// create new object
			currObjects[levelIdx] = (GameObject)Instantiate(listOfObjects[levelIdx]);
			currObjects[levelIdx].name = "Container Level " + level + "-" + indexes[levelIdx];
			currObjects[levelIdx].transform.parent = currTables[levelIdx];
			currObjects[levelIdx].transform.localScale = Vector3.one;
			// Siblings stack 64 apart, so the third item in a table (index 2) goes to y = -128.
			currObjects[levelIdx].transform.localPosition = 
				new Vector3(0f, -64 * indexes[levelIdx]++, 0f);
			currObjects[levelIdx].SetActive(true);

			currObjects[levelIdx].transform.FindChild("Button Level " + level)
				.FindChild("Label Help").GetComponent<UILabel>().text = data.name;
			toggleList.Add(currObjects[levelIdx].transform.FindChild("Button Level " + level)
			               .GetComponent<UIToggle>());

			// child table
			if (level < 3) {
				currTables[parentLevelIdx] = currObjects[levelIdx].transform.FindChild(
					"Content Level " + nextLevel).FindChild("Table Level " + nextLevel);
				listOfObjects[parentLevelIdx] = currTables[parentLevelIdx].FindChild(
					"Container Level " + nextLevel).gameObject;
				indexes[parentLevelIdx] = 0;
			}

			// When a top-level item's child table repositions, the root table repositions too.
			if (level == 1) {
				currTables[1].GetComponent<UITable>().onReposition = 
					currTables[0].GetComponent<UITable>().Reposition;
			}

			prevLevel = data.level;
		}

		// remaining objects
		for (int i = 0; i < 3; i++) {
			if (listOfObjects[i] != null) {
				Destroy(listOfObjects[i]);
				listOfObjects[i] = null;
			}
		}

		// The last entry gets the same no-children treatment.
		if (prevLevel < 3) {
			Destroy(currObjects[prevLevel - 1].transform.FindChild("Button Level " + prevLevel)
			        .FindChild("Block Icon").gameObject);
			Destroy(currObjects[prevLevel - 1].transform.FindChild("Button Level " + prevLevel)
			        .FindChild("Icon Arrow").gameObject);
		}

		foreach (UIToggle toggle in toggleList) {
			toggle.onChange.Add(new EventDelegate(enableViewButton));
		}
	}
}
