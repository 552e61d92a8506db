/*
 * Runs a debug harness that plays MatchScene cutscenes one at a time. Awake loads config and card
 * data from JSON, has the scene fill its 2D and 3D cutscene data lists, applies club IDs, kit
 * colors and cards, then builds shirt number and name textures asynchronously. showMenu gates the
 * whole GUI: texture building and a playing sequence hide it, and the build callback or
 * OnSequenceFinished shows it again. When visible, the menu offers editable cheat fields with an
 * Apply button and a paged list of 3D then 2D sequences. playSequence records which objects are
 * active, scrambles the 3D objects, sets player visuals, fills 2D components from the matched data
 * entry and starts playback.
 */
using UnityEngine;
using System.Collections.Generic;
using WellFired;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public class DebugMatchCutscene : MonoBehaviour {

	public MatchScene scene;
	public DebugMatchCutscene2 cutscene2;

	// unused
	private List<Rect> rectAct;

	private bool showMenu;

	private List<BaseCutsceneData.Data2D> scene2dData;
	private List<BaseCutsceneData.BaseData3D> scene3dBase;
	private List<BaseCutsceneData.ConvertData3D> scene3dConvert;

	private Dictionary<int, Color> tempCreateColor;
	private List<KeyValuePair<int[], string>> tempCreateNumber;
	private List<KeyValuePair<int[], string>> tempCreateName;
	private Dictionary<UtilTextureLabel, int[]> tempCreateProcess;
	private Texture[][] tempShirtTexture;

	private int page;

	private List<GameObject> objectPool2D;
	private List<GameObject> objectPool3D;

	// for cheat
	private bool CHEATMODE = true;
	private string clubidHome 		= "TTR0001";
	private string shirtHome		= "FFFFFF";
	private string shortHome		= "000000";
	private string numberHome		= "000000";
	private string clubidAway 		= "TTR0002";
	private string shirtAway		= "000000";
	private string shortAway		= "FFFFFF";
	private string numberAway		= "FFFFFF";
	private string cardList			= string.Empty;
	private string forceKeeper		= "-1";
	private int forceKeeperIdx		= -1;

	void Awake(){
		gameObject.AddComponent<AudioListener>();

		this.rectAct = new List<Rect>();
		int i = 0;
		int limit = this.scene.sequence3DList.Length + this.scene.sequence2DList.Length + 200;
		for(i = 0; i < limit; i++){
			float x = 140 * Mathf.Floor((float)i/8);
			float y = 60 * (i%8);

			this.rectAct.Add(new Rect(x, y, 140, 60));
		}

		float xx = 140 * Mathf.Floor((float)i/8);
		float yy = 60 * (i%8);
		this.rectAct.Add(new Rect(xx, yy, 140, 60));

		// The JSON must have "configgamepublic" and "cards" keys; both systems are synced before
		// the scene is set up.
		JToken allConfig = JsonConvert.DeserializeObject<JToken>(cutscene2.debugCardData.text);
		SystemConfig.GetInstance().syncSystemConfigWithJSON(allConfig["configgamepublic"]);
		SystemCard.GetInstance().syncSystemCardWithJSON(allConfig["cards"]);

		// Registers OnSequenceFinished and receives the three lists; scene3dBase is read by 3D
		// sequence index in playSequence.
		this.scene.setUpDebug(OnSequenceFinished, out this.scene2dData, out this.scene3dBase, out this.scene3dConvert);
		// Color order is home shirt, home short, away shirt, away short; number colors are used
		// only by setupShirtNumber.
		this.scene.customizeDebug(new string[]{
			this.clubidHome,
			this.clubidAway,
		}, new Color[]{
			getColor(this.shirtHome),
			getColor(this.shortHome),
			getColor(this.shirtAway),
			getColor(this.shortAway),
		}, this.getCardList(this.cardList));

		// Hides the menu until every shirt texture has been created.
		setupShirtNumber();
	}

	void OnGUI(){
		if(showMenu){
			int x 		= 0;
			int y 		= 0;
			int width 	= 140;
			int height 	= 20;

			if(CHEATMODE){
				#region SHIRT COLOR

				// Labels are drawn at x=0 and fields at x=width; each extra y step leaves a blank
				// row between groups.
				x = width;
				y = 0;
				this.showEdit(ref clubidHome,	"HOME | Club ID", 		x, y, width, height);
				y += height;
				this.showEdit(ref shirtHome, 	"HOME | Shirt Color", 	x, y, width, height);
				y += height;
				this.showEdit(ref shortHome,	"HOME | Short Color", 	x, y, width, height);
				y += height;
				this.showEdit(ref numberHome,	"HOME | Number Color", 	x, y, width, height);
				y += height;

				y += height;
				this.showEdit(ref clubidAway,	"AWAY | Club ID", 		x, y, width, height);
				y += height;
				this.showEdit(ref shirtAway, 	"AWAY | Shirt Color", 	x, y, width, height);
				y += height;
				this.showEdit(ref shortAway,	"AWAY | Short Color", 	x, y, width, height);
				y += height;
				this.showEdit(ref numberAway,	"AWAY | Number Color", 	x, y, width, height);
				y += height;

				y += height;
				this.showEdit(ref forceKeeper,	"Force Keeper Index",	x, y, width, height);
				y += height;

				this.showEdit2(ref cardList, 	"List: Card ID", 		x, y, width, height * 3);
				y += height * 3;
				y += height;
				// Reapplies the edited data and rebuilds the textures, which hides the menu again
				// until the build finishes.
				this.showButton("Apply Data", 0, y, width, height * 2, delegate(){
					this.scene.customizeDebug(new string[]{
						this.clubidHome,
						this.clubidAway,
					}, new Color[]{
						getColor(this.shirtHome),
						getColor(this.shortHome),
						getColor(this.shirtAway),
						getColor(this.shortAway),
					}, this.getCardList(this.cardList));

					// Text that is not an integer, e.g. "abc", sets the forced index to -1; the
					// typed value takes effect only through this button.
					if(!int.TryParse(this.forceKeeper, out this.forceKeeperIdx)) this.forceKeeperIdx = -1;

					this.setupShirtNumber();

					Debug.Log("APPLY DATA");
				});

				this.showButton("Reset SFX Volume", width, y, width, height * 2, delegate() {
					UserPersistence.UserSound setting = UserPersistence.GetInstance().soundSetting;
					// Sets the stored SFX volume setting back to 1.
					setting.setSfx(1, false);

					Debug.Log("Reset Volume");
				});

				#endregion
			}

			#region PLAY CUTSCENE

			int maxPerPage		= 10;
			// Sequences are paged over the combined 3D and 2D count; e.g. 12 + 5 = 17 gives
			// ceil(1.7) = 2 pages.
			int maxPage			= (int)Mathf.Ceil((float)(this.scene.sequence3DList.Length + this.scene.sequence2DList.Length) / maxPerPage);
			GUI.Box(new Rect(width * 2, 0, width, height), "Page " + (this.page+1) + "/" + maxPage);
			if(page > 0){
				this.showButton("PrevPage", width * 3, 0, width, height, delegate() {
					this.page--;
				});
			}
			if(page < (maxPage - 1)){
				this.showButton("NextPage", width * 4, 0, width, height, delegate() {
					this.page++;
				});
			}

			// Page 1 covers combined indices 10 to 19.
			int pageStart		= maxPerPage * this.page;
			int pageEnd 		= (pageStart + maxPerPage);

			// Widens the list buttons to 350 by 30, placed at x=350 and starting at y=40.
			x 		= (int)(width * 2.5f);
			y		= height * 2;
			width	= (int)(width * 2.5f);
			height	= (int)(height * 1.5f);

			int i = pageStart;
			int counter = 0;
			// Combined indices run through the 3D list first; with 12 3D sequences, page 1 shows
			// 3D 10 and 11, then combined index 12 onward maps to 2D index 0 onward through the
			// offset.
			while(i < this.scene.sequence3DList.Length && i < pageEnd){
				// Declared inside the loop, so each button's delegate captures its own sequence.
				USSequencer sequence = this.scene.sequence3DList[i];
				string label = sequence.name;
				this.showButton(label, x, y + (counter * height), width, height, delegate() {
					this.playSequence(sequence, true);
				});

				i++;
				counter++;
			}

			int offset 	= this.scene.sequence3DList.Length;
			while((i-offset) < this.scene.sequence2DList.Length && i < pageEnd){
				USSequencer sequence = this.scene.sequence2DList[i-offset];
				string label = sequence.name;
				this.showButton(label, x, y + (counter * height), width, height, delegate() {
					this.playSequence(sequence, false);
				});

				i++;
				counter++;
			}

			#endregion
		}
	}

	/// <summary>
	/// The label box is always drawn at x=0 whatever x is; only the field moves to x.
	/// </summary>
	void showEdit(ref string content, string desc, int x, int y, int width, int height){
		GUI.Box(new Rect(0, y, width, height), string.Empty);
		GUI.Label(new Rect(0, y, width, height), desc);
		content = GUI.TextField(new Rect(x, y, width, height), content);
	}

	/// <summary>
	/// Uses a multi-line area so card IDs can be entered one per line.
	/// </summary>
	void showEdit2(ref string content, string desc, int x, int y, int width, int height){
		GUI.Box(new Rect(0, y, width, height), string.Empty);
		GUI.Label(new Rect(0, y, width, height), desc);
		content = GUI.TextArea(new Rect(x, y, width, height), content);
	}

	void showButton(string desc, int x, int y, int width, int height, EventDelegate.Callback onClick){
		if(GUI.Button(new Rect(x, y, width, height), desc)){
			onClick();
		}
	}

	/// <summary>
	/// Builds four rows of 16 textures: rows 0 and 1 hold home and away numbers, and rows 2 and 3
	/// hold home and away names. Color keys 0 to 3 match the rows, and keys 4 to 7 serve positions
	/// 0 and 11, holding the same colors here. Positions 11 to 15 share one name.
	/// </summary>
	void setupShirtNumber(){
		this.showMenu = false;

		int numberPerSide = 16;
		this.tempCreateProcess 	= new Dictionary<UtilTextureLabel, int[]>();
		this.tempShirtTexture	= new Texture[][]{
			new Texture[numberPerSide],
			new Texture[numberPerSide],
			new Texture[numberPerSide],
			new Texture[numberPerSide],
		};

		Color colorNumberHome	= this.getColor(this.numberHome);
		Color colorNumberAway	= this.getColor(this.numberAway);
		string[] nameHome 		= new string[]{
			"HOMEONE",
			"HOMETWO",
			"HOMETHREE",
			"HOMEFOUR",
			"HOMEFIVE",
			"HOMESIX",
			"HOMESEVEN",
			"HOMEEIGHT",
			"HOMENINE",
			"HOMETEN",
			"HOMEELEVEN",
			"HOMESUBS",
			"HOMESUBS",
			"HOMESUBS",
			"HOMESUBS",
			"HOMESUBS",
		};
		string[] nameAway 		= new string[]{
			"AWAYONE",
			"AWAYTWO",
			"AWAYTHREE",
			"AWAYFOUR",
			"AWAYFIVE",
			"AWAYSIX",
			"AWAYSEVEN",
			"AWAYEIGHT",
			"AWAYNINE",
			"AWAYTEN",
			"AWAYELEVEN",
			"AWAYSUBS",
			"AWAYSUBS",
			"AWAYSUBS",
			"AWAYSUBS",
			"AWAYSUBS",
		};

		// color
		this.tempCreateColor = new Dictionary<int, Color>();
		this.tempCreateColor.Add(0, colorNumberHome);
		this.tempCreateColor.Add(1, colorNumberAway);
		this.tempCreateColor.Add(2, colorNumberHome);
		this.tempCreateColor.Add(3, colorNumberAway);
		this.tempCreateColor.Add(4, colorNumberHome);
		this.tempCreateColor.Add(5, colorNumberAway);
		this.tempCreateColor.Add(6, colorNumberHome);
		this.tempCreateColor.Add(7, colorNumberAway);

		// steps
		this.tempCreateNumber	= new List<KeyValuePair<int[], string>>();
		this.tempCreateName		= new List<KeyValuePair<int[], string>>();
		for(int i = 0; i < numberPerSide; i++){
			// Numbers are one-based: position 0 gets "1" and position 15 gets "16".
			this.tempCreateNumber.Add(new KeyValuePair<int[], string>(new int[]{0, i}, (i+1).ToString()));
			this.tempCreateNumber.Add(new KeyValuePair<int[], string>(new int[]{1, i}, (i+1).ToString()));
			this.tempCreateName.Add(new KeyValuePair<int[], string>(new int[]{2, i}, nameHome[i].ToUpper()));
			this.tempCreateName.Add(new KeyValuePair<int[], string>(new int[]{3, i}, nameAway[i].ToUpper()));
		}

		this.createTextureShirtRecursive();
	}

	/// <summary>
	/// Acts only when no creation is pending: it takes at most one number job and one name job, and
	/// each callback removes its creator and calls back here. The next pair therefore starts only
	/// after both finish, 16 rounds in all. Once both queues and the pending map are empty, it
	/// hands the textures to the scene, clears the temporaries and shows the menu.
	/// </summary>
	void createTextureShirtRecursive(){
		if(tempCreateProcess.Count == 0){
			if(this.tempCreateNumber.Count == 0 && this.tempCreateName.Count == 0){
				this.scene.setShirtTexture(this.tempShirtTexture);
				this.tempCreateColor	= null;
				this.tempCreateNumber 	= null;
				this.tempCreateName   	= null;
				this.tempCreateProcess	= null;
				this.tempShirtTexture 	= null;

				showMenu = true;
			}else{
				if(this.tempCreateNumber.Count > 0){
					KeyValuePair<int[], string> kvp = this.tempCreateNumber[0];
					this.tempCreateNumber.RemoveAt(0);

					int colorIdx = kvp.Key[0];
					int posIdx	 = kvp.Key[1];
					// Positions 0 and 11 shift to the second color set; e.g. key {1,11} uses color
					// 5.
					if(posIdx == 0 || posIdx == 11){
						colorIdx = colorIdx + 4;
					}

					UtilTextureLabel creator = UtilTextureLabel.CreateTextureLabel(
						"00 Prefab/Texture Label/Texture Shirt Number",
						kvp.Value,
						this.tempCreateColor[colorIdx],
						this.onShirtTextureCreated
					);

					// The creator maps to its [row, position] key so the callback knows where to
					// store the result.
					this.tempCreateProcess.Add(creator, kvp.Key);
				}


				if(this.tempCreateName.Count > 0){
					KeyValuePair<int[], string> kvp = this.tempCreateName[0];
					this.tempCreateName.RemoveAt(0);

					int colorIdx = kvp.Key[0];
					int posIdx	 = kvp.Key[1];
					if(posIdx == 0 || posIdx == 11){
						colorIdx = colorIdx + 4;
					}

					UtilTextureLabel creator = UtilTextureLabel.CreateTextureLabel(
						"00 Prefab/Texture Label/Texture Shirt Name",
						kvp.Value,
						this.tempCreateColor[colorIdx],
						this.onShirtTextureCreated
					);

					this.tempCreateProcess.Add(creator, kvp.Key);
				}
			}
		}
	}

	/// <summary>
	/// Stores the texture at the row and position recorded for this creator.
	/// </summary>
	void onShirtTextureCreated(UtilTextureLabel creator, Texture texture){
		int[] kvp = this.tempCreateProcess[creator];
		this.tempShirtTexture[kvp[0]][kvp[1]] = texture;

		this.tempCreateProcess.Remove(creator);
		this.createTextureShirtRecursive();
	}

	/// <summary>
	/// Reads the first six characters as RRGGBB with alpha 255; e.g. "FF8000" gives 255, 128, 0. A
	/// string shorter than six characters or containing non-hex text throws.
	/// </summary>
	Color getColor(string hexString){
		int r = int.Parse(hexString.Substring(0, 2), System.Globalization.NumberStyles.HexNumber);
		int g = int.Parse(hexString.Substring(2, 2), System.Globalization.NumberStyles.HexNumber);
		int b = int.Parse(hexString.Substring(4, 2), System.Globalization.NumberStyles.HexNumber);

		Debug.Log("Color Switch: " + r + " | " + g + " | " + b);

		return new Color32((byte)r, (byte)g, (byte)b, 255);
	}

	/// <summary>
	/// Splits on '\n' and drops empty lines, e.g. "A\n\nB\n" gives ["A","B"]; null or empty input
	/// gives an empty array. A trailing '\r' stays on the ID.
	/// </summary>
	string[] getCardList(string cardString){
		List<string> list = new List<string>();
		if(!string.IsNullOrEmpty(cardString)){
			string[] array = cardString.Split('\n');
			foreach(string s in array){
				if(!string.IsNullOrEmpty(s)){
					list.Add(s);
				}
			}
		}

		return list.ToArray();
	}

	/// <summary>
	/// Reshows the menu, then logs an error for each object in the pools captured by playSequence
	/// that is still active, before letting the scene end the sequence.
	/// </summary>
	void OnSequenceFinished(USSequencer sequence){
		this.showMenu = true;
		foreach(GameObject obj in this.objectPool2D){
			if(obj.activeSelf){
				Debug.LogError("Sequence Error: 2D Object Still Active [" + obj.name + "]", obj);
			}
		}
		foreach(GameObject obj in this.objectPool3D){
			if(obj.activeSelf){
				Debug.LogError("Sequence Error: 3D Object Still Active [" + obj.name + "]", obj);
			}
		}
		this.scene.sequenceEnd(sequence);
	}

	private void playSequence(USSequencer sequence, bool is3D){
		this.objectPool2D = new List<GameObject>();
		this.objectPool3D = new List<GameObject>();

		// Copies the scene's off-lists so that membership checks run against a local list.
		List<GameObject> objectOff2D = new List<GameObject>(	this.scene.offObject2D);
		List<GameObject> objectOff3D = new List<GameObject>(	this.scene.offObject3D);

		// The 2D pool is every grandchild of root2D, and the 3D pool is every direct child of
		// root3D, excluding the objects in the off-lists.
		for(int i = 0; i < this.scene.root2D.transform.childCount; i++){
			Transform child = this.scene.root2D.transform.GetChild(i);

			for(int j = 0; j < child.childCount; j++){
				Transform grandChild = child.GetChild(j);

				if(!objectOff2D.Contains(grandChild.gameObject)){
					this.objectPool2D.Add(grandChild.gameObject);
				}
			}
		}

		for(int i = 0; i < this.scene.root3D.transform.childCount; i++){
			Transform child = this.scene.root3D.transform.GetChild(i);

			if(!objectOff3D.Contains(child.gameObject)){
				this.objectPool3D.Add(child.gameObject);
			}
		}

		Debug.Log("Play Sequence: " + sequence.name);

		if(is3D){
			// Every root3D child except the two named ones gets a random local position of 0 to 99
			// per axis and random rotation components; each object3D is then reset.
			foreach(Transform t in this.scene.root3D.transform){
				if(!t.name.Equals("UI Root") && !t.name.Equals("Directional light")){
					t.localPosition = new Vector3(
						Random.Range(0, 100),
						Random.Range(0, 100),
						Random.Range(0, 100)
					);

					t.localRotation = new Quaternion(
						Random.Range(0, 100),
						Random.Range(0, 100),
						Random.Range(0, 100),
						Random.Range(0, 100)
					);
				}
			}

			for(int i = 0; i < this.scene.object3D.Length; i++){
				this.scene.object3D[i].resetPlayer();
			}
		}

		int cutsceneData2dIdx = -1;

		#region 3D Visualization
		// The i < Count guard skips 3D sequences that have no base data entry.
		for(int i = 0; i < this.scene.sequence3DList.Length; i++){
			if(this.scene.sequence3DList[i] == sequence && i < this.scene3dBase.Count){
				BaseCutsceneData.BaseData3D base3D 				= this.scene3dBase[i];

				// A forced index wins over the position code; visual 0 is used for the forced
				// player and for "GK", 1 for everyone else, and the third argument is true for
				// side 0.
				for(int j = 0; j < base3D.playerList.Count; j++){
					BaseCutsceneData.PlayerData playerData 	= base3D.playerList[j];

					// !cheat to force keeper index
					if(CHEATMODE && this.forceKeeperIdx == playerData.playerIndex){
						this.scene.set3DPlayerVisual(playerData.playerIndex, 0, playerData.playerSide == 0);
					}
					// !! GK
					else if(playerData.playerCode.Equals("GK")){
						this.scene.set3DPlayerVisual(playerData.playerIndex, 0, playerData.playerSide == 0);
					}
					// !! NORMAL
					else{
						this.scene.set3DPlayerVisual(playerData.playerIndex, 1, playerData.playerSide == 0);
					}
				}

				if(CHEATMODE){
					this.scene.randomizeAvatar();
				}


				BaseCutsceneData.ConvertData3D convert3D 		= null;
				// Takes the first conversion entry whose sequence index matches.
				foreach(BaseCutsceneData.ConvertData3D check in this.scene3dConvert){
					if(check.sequenceIndex == i){
						convert3D = check;
						break;
					}
				}

				if(convert3D != null){
					// A 2D entry matches if the conversion is general or shares a club type, club
					// index or user index, and the two share at least one scene index; the last
					// matching entry wins.
					for(int j = 0; j < this.scene2dData.Count; j++){
						if(	convert3D.general ||
							(convert3D.clubDataType != string.Empty && convert3D.clubDataType == this.scene2dData[j].clubDataType) ||
							(convert3D.clubDataIndex != -1 && convert3D.clubDataIndex == this.scene2dData[j].clubDataIndex) ||
							(convert3D.userDataIndex != -1 && convert3D.userDataIndex == this.scene2dData[j].userDataIndex)
						){
							foreach(int valCheck in convert3D.sceneIndexes){
								foreach(int valComp in this.scene2dData[j].sceneIndexes){
									if(valCheck == valComp){
										cutsceneData2dIdx = j;
									}
								}
							}
						}
					}
				}
			}
		}
		#endregion

		#region 2D Visualization
		// For a 2D sequence, the last data entry with the same sequence index wins.
		for(int i = 0; i < this.scene.sequence2DList.Length; i++){
			if(this.scene.sequence2DList[i] == sequence){
				for(int j = 0; j < this.scene2dData.Count; j++){
					if(this.scene2dData[j].sequenceIndex == i){
						cutsceneData2dIdx = j;
					}
				}
			}
		}

		if(cutsceneData2dIdx != -1){
			BaseCutsceneData.Data2D data2D 			= this.scene2dData[cutsceneData2dIdx];
			foreach(BaseCutsceneData.DataModify modify in data2D.dataModify){
				Transform target 					= this.scene.root2D.transform;
				// The path is walked one '|'-separated name at a time from root2D; e.g.
				// "Panel|Title" finds Panel, then Title under it.
				string[] tree 						= modify.treeString.Split('|');
				for(int j = 0; j < tree.Length; j++){
					target 							= target.Find(tree[j]);
				}

				string temp 						= this.getModifiedContent(modify.dataContent);
				// In cheat mode, an empty resolved value skips this entry and leaves the component
				// unchanged.
				if(CHEATMODE && string.IsNullOrEmpty(temp)){
					continue;
				}

				// The component type picks which component receives the value; other types are
				// ignored.
				switch(modify.componentType){
				case "texture":
					target.GetComponent<UtilUITextureSwitcher>().loadTexture(temp);
					break;

				case "sprite":
					target.GetComponent<UISprite>().spriteName = temp;
					break;

				case "label":
					target.GetComponent<UILabel>().text = temp;
					break;
				}
			}
		}
		#endregion

		if(is3D)
			this.scene.root3D.SetActive(true);
		this.scene.root2D.SetActive(true);
		this.scene.customizeCutscene(sequence);
		// Rewinds before playing, so replaying a sequence starts from its beginning; the menu
		// stays hidden until OnSequenceFinished.
		sequence.SetPlaybackTime(0);
		sequence.Play();

		showMenu = false;
	}

	/// <summary>
	/// In cheat mode, only the two logo placeholders resolve, to the home club ID, and any other
	/// non-empty content becomes empty, so playSequence skips it. Otherwise, '#' placeholders get
	/// random values: the integer Random.Range excludes its maximum, so numbers run 0 to 99, scores
	/// 0 to 98, and logos use suffix 1 or 2. Any other content is returned unchanged.
	/// </summary>
	string getModifiedContent(string content){
		// Cut-scene: on cheat mode, enrolls user data from cheat
		if(this.CHEATMODE && !string.IsNullOrEmpty(content)){
			if(content.Substring(0, 1).Equals("#")){
				switch(content){
				case "#playerClubLogo":
				case "#clubLogo":
					return this.clubidHome;
				}
			}

			return string.Empty;
		}
		if(!string.IsNullOrEmpty(content) && content.Substring(0, 1).Equals("#")){
			switch(content){
			// random names
			case "#playerName":
				return Random.Range(0, 100) + " M. Mamahmudam";

			// alias for lazines
			case "#playerClubLogo":
			case "#clubLogo":
				return "logo_TTR000" + Random.Range(1,3);

			// random numbers
			case "#playerNumber":
				return Random.Range(0, 100).ToString();

			// random scores
			case "#score":
			case "#scoreMinus":
			case "#scoreOpp":
			case "#scoreHome":
			case "#scoreAway":
				return Random.Range(0, 99).ToString();

			// random clubs
			case "#clubName":
				return "Mamahmudam Mamahmudam";
			}
		}

		return content;
	}

}
