/*
 * Plays the match cutscenes. setUp builds a CutsceneData table from the text assets, gives every
 * 3D player a model carrying both club logos, and sends each sequencer's finish to sequenceEnd or
 * endCardSequence. playScene asks the table whether a scene code is 2D or 3D. handle2dScene fills
 * labels, sprites and textures found by '|' paths under root2D, while handle3dScene picks lineup
 * players for each actor slot, dresses them and may arm a card cutscene. startCardSequence pauses
 * the shared currentCutscene and endCardSequence resumes it, and sceneCallback reports back
 * whenever a scene ends or nothing was played.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using WellFired;

using Newtonsoft.Json;

public class MatchScene : MonoBehaviour {
	/// <summary>
	/// Component type keys used by the cutscene data; DICT_COMPONENTTYPE maps each one to a case in
	/// apply2dData's switch.
	/// </summary>
	public const string COMPONENT_TEXTURE = "texture";
	public const string COMPONENT_SPRITE = "sprite";
	public const string COMPONENT_LABEL = "label";

	/// <summary>
	/// sceneCallback fires when a 2D or 3D sequence finishes or when playScene handles nothing;
	/// introCallback fires only for the intro.
	/// </summary>
	private EventDelegate.Callback sceneCallback;
	private EventDelegate.Callback introCallback;

	public TextAsset cutscene2dList;
	public TextAsset cutscene2dData;
	public TextAsset cutscene3dList;
	public TextAsset cutscene3dConvert;
	public TextAsset cutscene3dBase;

	public UtilUITextureSwitcherControl logoTexture;

	public GameObject root3D;
	public MatchScenePlayer[] object3D;
	public USSequencer[] sequence3DList;
	public GameObject[] offObject3D;

	public GameObject root2D;
	public GameObject[] object2D;
	public USSequencer[] sequence2DList;
	public GameObject[] offObject2D;

	public GameObject containerCard;
	/// <summary>
	/// objectCard and sequenceCard are indexed by card count minus one, and the selection loops
	/// walk six objectCard entries, so objectCard needs at least six.
	/// </summary>
	public GameObject[] objectCard;
	public USSequencer[] sequenceCard;

	public USSequencer sequenceIntro;

	public UIButton buttonSkipIntro;

	private MatchData data;
	private MatchController control;
	private SystemCard systemCard;

	/// <summary>
	/// The main sequence last started; the card cutscene pauses it and resumes it afterwards.
	/// </summary>
	private USSequencer currentCutscene;
	/// <summary>
	/// Non-null means a card cutscene is armed for the current scene; endCardSequence clears it so
	/// it plays once.
	/// </summary>
	private USSequencer cardCutscene;

	private CutsceneData cutsceneData;

	/// <summary>
	/// Suffix letter per card slot in the card object names: with two cards the objects are
	/// "Animation Card 2a" and "Animation Card 2b", so at most six cards can be shown.
	/// </summary>
	private string[] codeString = {"a","b","c","d","e","f"};

	/// <summary>
	/// Indexed by lineup position and read by set3DPlayerVisual, so setShirtTexture must run before
	/// any 3D scene.
	/// </summary>
	private Texture[] shirtNumberHome;
	private Texture[] shirtNumberAway;
	private Texture[] shirtNameHome;
	private Texture[] shirtNameAway;

	public void prepareCutscene()
	{
		root2D.SetActive(false);
		root3D.SetActive(false);
	}

	/// <summary>
	/// Must run before playScene or playIntroScene, since those read data, cutsceneData and control
	/// set here.
	/// </summary>
	public void setUp(MatchController controller, MatchData mData, EventDelegate.Callback callback)
	{
		control = controller;
		data = mData;
		sceneCallback = callback;
		// The scene random code from the match data is handed to the table along with the five
		// JSON assets.
		cutsceneData = new CutsceneData(cutscene3dList.text, cutscene3dBase.text, cutscene3dConvert.text, cutscene2dList.text, cutscene2dData.text, data.sceneRandomCode);

		Texture logoHome = logoTexture.loadReplacementTexture("logo_"+data.clubHome.clubId);
		Texture logoAway = logoTexture.loadReplacementTexture("logo_"+data.clubAway.clubId);
		var cutsceneModel = new CutsceneModel(logoHome, logoAway);

		foreach(MatchScenePlayer player in object3D)
		{
			player.setModel(cutsceneModel);
			player.prepareShirt();
		}

		foreach(USSequencer us3d in sequence3DList)
		{
			us3d.PlaybackFinished = sequenceEnd;
		}

		foreach(USSequencer us2d in sequence2DList)
		{
			us2d.PlaybackFinished = sequenceEnd;
		}

		foreach(USSequencer usCard in sequenceCard)
		{
			usCard.PlaybackFinished = endCardSequence;
		}

		systemCard = SystemCard.GetInstance();
	}

	/// <summary>
	/// Expected order of the outer array: home numbers, away numbers, home names, away names.
	/// </summary>
	public void setShirtTexture(Texture[][] textureData)
	{
		shirtNumberHome = textureData[0];
		shirtNumberAway = textureData[1];
		shirtNameHome = textureData[2];
		shirtNameAway = textureData[3];
	}

	/// <summary>
	/// Sets up a debug run: fixed test logos, the caller's finish delegate on every 2D and 3D
	/// sequencer, placeholder match data, and the three parsed JSON lists handed back through the
	/// out parameters.
	/// </summary>
	public void setUpDebug(USSequencer.PlaybackDelegate onSequenceFinished, out List<BaseCutsceneData.Data2D> scene2DData, out List<BaseCutsceneData.BaseData3D> scene3DBase, out List<BaseCutsceneData.ConvertData3D> scene3DConvert) 
	{
		Texture logoHome = logoTexture.loadReplacementTexture("logo_TTR0001");
		Texture logoAway = logoTexture.loadReplacementTexture("logo_TTR0002");

		var cutsceneModel = new CutsceneModel(logoHome, logoAway);
		foreach(MatchScenePlayer player in object3D)
		{
			player.setModel(cutsceneModel);
			player.prepareShirt();
		}

		for(int i = 0 ; i < sequence3DList.Length ; i++)
		{
			sequence3DList[i].PlaybackFinished = onSequenceFinished;
		}

		for(int i = 0 ; i < sequence2DList.Length ; i++)
		{
			sequence2DList[i].PlaybackFinished = onSequenceFinished;
		}

		// Both lineups get two entries that reference the same MatchPlayerVisual instance, so a
		// change to one shows up in all four.
		data = new MatchData("");
		data.homeVisual = new List<BaseMatchData.MatchPlayerVisual>();
		data.awayVisual = new List<BaseMatchData.MatchPlayerVisual>();

		var playerVisual = new BaseMatchData.MatchPlayerVisual();
		data.homeVisual.Add(playerVisual);
		data.homeVisual.Add(playerVisual);
		data.awayVisual.Add(playerVisual);
		data.awayVisual.Add(playerVisual);

		// A no-op so sequenceEnd can call it without a null check.
		sceneCallback = delegate(){};

		scene2DData = JsonConvert.DeserializeObject<List<BaseCutsceneData.Data2D>>(cutscene2dData.text);
		scene3DBase = JsonConvert.DeserializeObject<List<BaseCutsceneData.BaseData3D>>(cutscene3dBase.text);
		scene3DConvert = JsonConvert.DeserializeObject<List<BaseCutsceneData.ConvertData3D>>(cutscene3dConvert.text);
	}

	/// <summary>
	/// Reads and writes data, so setUpDebug must have run first; it rewires the card sequencers and
	/// team colours, rebuilds the player models, and arms a card cutscene from cardList.
	/// </summary>
	public void customizeDebug(string[] clubID, Color[] colorData, string[] cardList)
	{
		systemCard = SystemCard.GetInstance();

		foreach(USSequencer usCard in sequenceCard)
		{
			usCard.PlaybackFinished = endCardSequence;
		}

		data.colorShirtHome = colorData[0];
		data.colorShortHome = colorData[1];
		data.colorShirtAway = colorData[2];
		data.colorShortAway = colorData[3];

		Texture logoHome = logoTexture.loadReplacementTexture("logo_"+clubID[0]);
		Texture logoAway = logoTexture.loadReplacementTexture("logo_"+clubID[1]);

		var cutsceneModel = new CutsceneModel(logoHome, logoAway);
		foreach(MatchScenePlayer player in object3D)
		{
			player.setModel(cutsceneModel);
		}

		// N cards pick sequenceCard[N-1] and enable only objectCard[N-1]. For example, three cards
		// enable index 2 and fill "Animation Card 3a" to "Animation Card 3c". An empty list
		// disarms the card cutscene.
		if(cardList.Length > 0)
		{
			int size = cardList.Length;
			cardCutscene = sequenceCard[size-1];

			GameObject container = null;
			for(int i = 0; i < 6; ++i)
			{
				if(i == size-1)
				{
					objectCard[i].SetActive(true);
					container = objectCard[i];
				}
				else
				{
					objectCard[i].SetActive(false);
				}
			}
				
			for(int i = 0; i < cardList.Length; ++i)
			{
				BaseSystemCard card = systemCard.getCardById(cardList[i]);

				string findCard = "Animation Card " + size + codeString[i];
				container.transform.Find(findCard).Find("Card - Block Large Cutscene").GetComponent<SkillCardDetailMatch>().setCard(card);
			}
		}
		else
		{
			cardCutscene = null;
		}
	}

	public void customizeCutscene(USSequencer seq)
	{
		currentCutscene = seq;
	}

	/// <summary>
	/// Random.Range with ints excludes the upper bound, so head and skin colour fall in 0–3, hair
	/// in 0–4 and hair colour in 0–11.
	/// </summary>
	public void randomizeAvatar()
	{
		foreach(MatchScenePlayer player in object3D)
		{
			BaseMatchData.MatchPlayerVisual playerVisual = new BaseMatchData.MatchPlayerVisual();
			playerVisual.head = UnityEngine.Random.Range(0, 4);
			playerVisual.skincolor = UnityEngine.Random.Range(0, 4);
			playerVisual.hair = UnityEngine.Random.Range(0, 5);
			playerVisual.haircolor = UnityEngine.Random.Range(0, 12);
			player.setVisual(playerVisual);
		}
	}

	/// <summary>
	/// The home lineup is checked before the away lineup; an id in neither gives an empty string.
	/// </summary>
	public string getName(string userId)
	{
		int userIdx = data.lineupHome.IndexOf(userId);
		if(userIdx >= 0)
		{
			return data.matchNameHome[userIdx];
		}

		userIdx = data.lineupAway.IndexOf(userId);
		if(userIdx >= 0)
		{
			return data.matchNameAway[userIdx];
		}

		return string.Empty;
	}

	/// <summary>
	/// playerIndex selects the 3D actor object and pIdx the lineup slot whose visual and shirt
	/// textures it wears; the last argument is true only for lineup slots 0 and 11.
	/// </summary>
	public void set3DPlayerVisual(int playerIndex, int pIdx, bool isHome)
	{
		if(isHome)
		{
			object3D[playerIndex].setPlayer(data, data.homeVisual[pIdx], shirtNumberHome[pIdx], shirtNameHome[pIdx], true , pIdx == 0 || pIdx == 11);
		}
		else
		{
			object3D[playerIndex].setPlayer(data, data.awayVisual[pIdx], shirtNumberAway[pIdx], shirtNameAway[pIdx], false, pIdx == 0 || pIdx == 11);
		}
	}

	/// <summary>
	/// Hides both scene roots before reporting, so the caller regains a clear screen.
	/// </summary>
	public void sequenceEnd(USSequencer sequence)
	{
		Debug.Log("SEQUENCE ENDED: "+sequence.name);

		turnOff2DScene();
		turnOff3DScene();

		sceneCallback();
	}

	/// <summary>
	/// Reached when the intro finishes or from skipIntro; it also hides the skip button.
	/// </summary>
	public void introSequenceEnd(USSequencer sequence)
	{
		Debug.Log("INTRO SEQUENCE ENDED");

		turnOff2DScene();
		turnOff3DScene();
		buttonSkipIntro.gameObject.SetActive(false);

		introCallback();
	}

	public void turnOff2DScene()
	{
		root2D.SetActive(false);
	}

	public void turnOff3DScene()
	{
		root3D.SetActive(false);
	}

	/// <summary>
	/// Does nothing unless a card cutscene is armed. It shows the card container over the paused
	/// main sequence and plays the card sequence from its start.
	/// </summary>
	public void startCardSequence()
	{
		if(cardCutscene != null)
		{
			root2D.SetActive(true);
			containerCard.SetActive(true);

			currentCutscene.Pause();
			cardCutscene.SetPlaybackTime(0);
			cardCutscene.Play();
		}
	}

	/// <summary>
	/// Clearing cardCutscene makes a later signal in the same scene a no-op; the main sequence then
	/// continues from where it was paused.
	/// </summary>
	public void endCardSequence(USSequencer sequence)
	{
		containerCard.SetActive(false);
		cardCutscene = null;

		currentCutscene.Play();
	}

	/// <summary>
	/// Fills every intro graphic from the match data before playing sequenceIntro, and stores
	/// onFinished for introSequenceEnd.
	/// </summary>
	public void playIntroScene(EventDelegate.Callback onFinished)
	{
		introCallback = onFinished;
		sequenceIntro.PlaybackFinished = introSequenceEnd;

		root3D.SetActive(true);
		root2D.SetActive(true);
		buttonSkipIntro.gameObject.SetActive(true);

		// Without a round text, only the competition's full name is shown; otherwise the localized
		// format combines the name and the round.
		string compRound = UtilMatch.GetCompRound(data.compDetail);
		if(string.IsNullOrEmpty(compRound))
		{
			compRound = data.compDetail.compFullname;
		}
		else 
		{
			compRound = string.Format(Localization.Get("1012 Intro - Comp Display"), data.compDetail.compFullname, compRound);
		}

		apply2dData(COMPONENT_TEXTURE,"Graphics Match Intro|Graphic Competition Logo",UtilMatch.GetCompLogo(data.compDetail.compId));
		apply2dData(COMPONENT_LABEL,"Graphics Match Intro|Block Match Status|Label Club Away",compRound);
		apply2dData(COMPONENT_LABEL,"Graphics Match Intro|Block Club Home|Label Club Home",data.clubHome.clubName);
		apply2dData(COMPONENT_TEXTURE,"Graphics Match Intro|Block Club Home|Graphic Emblem Home","logo_"+data.clubHome.clubId);
		apply2dData(COMPONENT_LABEL,"Graphics Match Intro|Block Club Away|Label Club Away",data.clubAway.clubName);
		apply2dData(COMPONENT_TEXTURE,"Graphics Match Intro|Block Club Away|Graphic Emblem Away","logo_"+data.clubAway.clubId);
		apply2dData(COMPONENT_LABEL,"Graphics Match Intro|Block Club Formation Home|Label Club Home",data.clubHome.clubName);
		apply2dData(COMPONENT_TEXTURE,"Graphics Match Intro|Block Club Formation Home|Graphic Emblem Home","logo_"+data.clubHome.clubId);
		apply2dData(COMPONENT_LABEL,"Graphics Match Intro|Block Club Formation Away|Label Club Away",data.clubAway.clubName);
		apply2dData(COMPONENT_TEXTURE,"Graphics Match Intro|Block Club Formation Away|Graphic Emblem Away","logo_"+data.clubAway.clubId);

		Vector3[] mainHome = UtilMatch.GetFormationPositionIntro(data.clubHome.formation);
		Vector3[] mainAway = UtilMatch.GetFormationPositionIntro(data.clubAway.formation);
		// Starters 1–11 are placed at the formation positions for each club; the lineup arrays
		// must hold at least 16 entries per side, because slot i reads index i-1.
		for(int i = 1; i <= 11; ++i)
		{
			string treeString = "Graphics Match Intro|Formation Home Main Shirt|Avatar Intro Match "+i; 

			apply2dData(COMPONENT_LABEL,treeString+"|Label Title",data.shirtNumberHome[i-1]+" "+data.matchNameHome[i-1]);

			Transform avatarContainer = get2DTransform(treeString);
			avatarContainer.localPosition = mainHome[i-1];
			avatarContainer.GetComponent<AvatarItem>().setAvatar(
				data.homeVisual[i-1].head,
				data.homeVisual[i-1].hair,
				data.homeVisual[i-1].skincolor,
				data.homeVisual[i-1].haircolor
			);

			string treeString2 = "Graphics Match Intro|Formation Away Main Shirt|Avatar Intro Match "+i; 

			apply2dData(COMPONENT_LABEL,treeString2+"|Label Title",data.shirtNumberAway[i-1]+" "+data.matchNameAway[i-1]);

			Transform avatarContainer2 = get2DTransform(treeString2);
			avatarContainer2.localPosition = mainAway[i-1];
			avatarContainer2.GetComponent<AvatarItem>().setAvatar(
				data.awayVisual[i-1].head,
				data.awayVisual[i-1].hair,
				data.awayVisual[i-1].skincolor,
				data.awayVisual[i-1].haircolor
			);
		}

		// Substitutes 12–16 get a label and an avatar but keep their positions from the scene.
		for(int i = 12; i <= 16; ++i)
		{
			string treeString = "Graphics Match Intro|Formation Home Subsitute Shirt|Avatar Intro Match "+i; 

			apply2dData(COMPONENT_LABEL,treeString+"|Label Title",data.shirtNumberHome[i-1]+" "+data.matchNameHome[i-1]);

			Transform avatarContainer = get2DTransform(treeString);
			avatarContainer.GetComponent<AvatarItem>().setAvatar(
				data.homeVisual[i-1].head,
				data.homeVisual[i-1].hair,
				data.homeVisual[i-1].skincolor,
				data.homeVisual[i-1].haircolor
			);

			string treeString2 = "Graphics Match Intro|Formation Away Subsitute Shirt|Avatar Intro Match "+i; 

			apply2dData(COMPONENT_LABEL,treeString2+"|Label Title",data.shirtNumberAway[i-1]+" "+data.matchNameAway[i-1]);

			Transform avatarContainer2 = get2DTransform(treeString2);
			avatarContainer2.GetComponent<AvatarItem>().setAvatar(
				data.awayVisual[i-1].head,
				data.awayVisual[i-1].hair,
				data.awayVisual[i-1].skincolor,
				data.awayVisual[i-1].haircolor
			);
		}

		currentCutscene = sequenceIntro;
		playCutscene(currentCutscene);
	}

	/// <summary>
	/// Acts only while the intro is the current cutscene; it stops the intro and runs
	/// introSequenceEnd itself.
	/// </summary>
	public void skipIntro()
	{
		if(currentCutscene == sequenceIntro)
		{
			currentCutscene.Stop();
			introSequenceEnd(currentCutscene);
		}
	}

	/// <summary>
	/// The 2D path is tried first. A 2D scene marked as a sub-scene returns false, so a 3D scene
	/// for the same code can still play. If neither path takes the code, sceneCallback fires at
	/// once.
	/// </summary>
	public void playScene(int sceneCode, string[] sceneData)
	{
		if(cutsceneData.is2DScene(sceneCode))
		{
			if(handle2dScene(sceneCode, sceneData))
			{
				return;
			}
		}

		if(cutsceneData.is3DScene(sceneCode))
		{
			if(handle3dScene(sceneCode, sceneData))
			{
				return;
			}
		}

		sceneCallback();
	}

	/// <summary>
	/// Walks the path one name at a time from root2D: "A|B|C" becomes
	/// root2D.Find("A").Find("B").Find("C").
	/// </summary>
	private Transform get2DTransform(string treeString)
	{
		Transform container = root2D.transform;

		string[] treeData = treeString.Split(new char[]{'|'});
		for(int i = 0; i < treeData.Length; ++i)
		{
			container = container.Find(treeData[i]);
		}

		return container;
	}

	private static Dictionary<string,int> DICT_COMPONENTTYPE = new Dictionary<string,int>()
	{
		{COMPONENT_TEXTURE,0},
		{COMPONENT_SPRITE,1},
		{COMPONENT_LABEL,2}
	};

	/// <summary>
	/// A null or unknown type changes nothing; the target must carry the component that matches its
	/// type.
	/// </summary>
	private void apply2dData(string type, string treeString, string content)
	{
		Transform target = get2DTransform(treeString);

		int typeValue;
		if(type != null && DICT_COMPONENTTYPE.TryGetValue(type, out typeValue))
		{
			switch(typeValue)
			{
			case 0: target.GetComponent<UtilUITextureSwitcher>().loadTexture(content); break;
			case 1: target.GetComponent<UISprite>().spriteName = content; break;
			case 2: target.GetComponent<UILabel>().text = content; break;
			}
		}
	}

	/// <summary>
	/// Returns true only when a 2D entry exists and is not a sub-scene. A sequenceIndex of -1
	/// applies the UI changes without starting a new sequence.
	/// </summary>
	public bool handle2dScene(int sceneCode, string[] sceneData)
	{
		BaseCutsceneData.Data2D data2d = null;
		cutsceneData.getData2D(sceneCode, sceneData, data, out data2d);

		Debug.Log("Handle 2D Scene ["+sceneCode+"]");
		if(data2d != null)
		{
			root2D.SetActive(true);

			foreach(BaseCutsceneData.DataModify dMod in data2d.dataModify)
			{
				Debug.Log(dMod.treeString);
				// Placeholders are resolved against this scene's data before they are written into
				// the UI.
				string newContent = getModifiedContent(dMod.dataContent, dMod, sceneData);
				apply2dData(dMod.componentType, dMod.treeString, newContent);
			}

			if(data2d.sequenceIndex != -1)
			{
				currentCutscene = sequence2DList[data2d.sequenceIndex];
				playCutscene(currentCutscene);
			}

			return !data2d.subScene;
		}

		return false;
	}

	/// <summary>
	/// Content that starts with "#" is a placeholder resolved from sceneData[mData.indexData] or
	/// from the score. Plain content, empty content and unknown "#" words come back unchanged. A
	/// known placeholder that cannot be resolved gives an empty string.
	/// </summary>
	private string getModifiedContent(string content, BaseCutsceneData.DataModify mData, string[] sceneData)
	{
		if(content.Length > 0 && content.Substring(0,1).Equals("#"))
		{
			switch(content)
			{
			case "#playerName":
				string playerUID = sceneData[mData.indexData];
				if(data.lineupHome.Contains(playerUID))
				{
					int playerIndex = data.lineupHome.IndexOf(playerUID);
					return string.Format(Localization.Get("1012 Scene - Player Name"), data.shirtNumberHome[playerIndex], data.matchNameHome[playerIndex]);
				}
				else if(data.lineupAway.Contains(playerUID))
				{
					int playerIndex = data.lineupAway.IndexOf(playerUID);
					return string.Format(Localization.Get("1012 Scene - Player Name"), data.shirtNumberAway[playerIndex], data.matchNameAway[playerIndex]);
				}
				return string.Empty;

			case "#playerClubLogo":
				string playerUIDB = sceneData[mData.indexData];
				if(data.lineupHome.Contains(playerUIDB))
				{
					return "logo_"+data.clubHome.clubId;
				}
				else if(data.lineupAway.Contains(playerUIDB))
				{
					return "logo_"+data.clubAway.clubId;
				}
				return string.Empty;

			case "#playerNumber":
				string playerUID2 = sceneData[mData.indexData];
				if(data.lineupHome.Contains(playerUID2))
				{
					int playerIndex = data.lineupHome.IndexOf(playerUID2);
					return UtilTextFormat.FormatNumber(data.shirtNumberHome[playerIndex]);
				}
				else if(data.lineupAway.Contains(playerUID2))
				{
					int playerIndex = data.lineupAway.IndexOf(playerUID2);
					return UtilTextFormat.FormatNumber(data.shirtNumberAway[playerIndex]);
				}
				return string.Empty;

			case "#score":
				string clubCode = sceneData[mData.indexData];
				if(clubCode.Equals("HOME"))
				{
					return UtilTextFormat.FormatNumber(getScore(0));
				}
				else if(clubCode.Equals("AWAY"))
				{
					return UtilTextFormat.FormatNumber(getScore(1));
				}
				return string.Empty;

			// One below the club's current score; a home score of 2 yields "1".
			case "#scoreMinus":
				string clubCodeB = sceneData[mData.indexData];
				if(clubCodeB.Equals("HOME"))
				{
					return UtilTextFormat.FormatNumber((getScore(0)-1));
				}
				else if(clubCodeB.Equals("AWAY"))
				{
					return UtilTextFormat.FormatNumber((getScore(1)-1));
				}
				return string.Empty;

			// Gives the other club's score: "HOME" reads index 1 and "AWAY" reads index 0.
			case "#scoreOpp":
				string clubCodeOpp = sceneData[mData.indexData];
				if(clubCodeOpp.Equals("HOME"))
				{
					return UtilTextFormat.FormatNumber(getScore(1));
				}
				else if(clubCodeOpp.Equals("AWAY"))
				{
					return UtilTextFormat.FormatNumber(getScore(0));
				}
				return string.Empty;

			case "#scoreHome":
				return UtilTextFormat.FormatNumber(getScore(0));

			case "#scoreAway":
				return UtilTextFormat.FormatNumber(getScore(1));

			// Accepts "HOME", "AWAY" or a player id, which resolves to that player's club.
			case "#clubName":
				string clubCodeName = sceneData[mData.indexData];
				if(clubCodeName.Equals("HOME"))
				{
					return data.clubHome.clubName;
				}
				else if(clubCodeName.Equals("AWAY"))
				{
					return data.clubAway.clubName;
				}
				else if(data.lineupHome.Contains(clubCodeName))
				{
					return data.clubHome.clubName;
				}
				else if(data.lineupAway.Contains(clubCodeName))
				{
					return data.clubAway.clubName;
				}
				return string.Empty;

			case "#clubLogo":
				string clubCodeLogo = sceneData[mData.indexData];
				if(clubCodeLogo.Equals("HOME"))
				{
					return "logo_"+data.clubHome.clubId;
				}
				else if(clubCodeLogo.Equals("AWAY"))
				{
					return "logo_"+data.clubAway.clubId;
				}
				else if(data.lineupHome.Contains(clubCodeLogo))
				{
					return "logo_"+data.clubHome.clubId;
				}
				else if(data.lineupAway.Contains(clubCodeLogo))
				{
					return "logo_"+data.clubAway.clubId;
				}
				return string.Empty;
			}
		}

		return content;
	}

	/// <summary>
	/// Index 0 is the home score and 1 the away score, as returned by the controller.
	/// </summary>
	private int getScore(int clubIndex)
	{
		return control.getScore()[clubIndex];
	}

	/// <summary>
	/// Returns true once a 3D sequence starts. A side of -1 or missing convert or base data returns
	/// false, which lets playScene fire sceneCallback.
	/// </summary>
	public bool handle3dScene(int sceneCode, string[] sceneData)
	{
		BaseCutsceneData.ConvertData3D cData = null;
		BaseCutsceneData.BaseData3D bData = null;

		int side = cutsceneData.getConvertData3D(sceneCode, sceneData, data, out cData);
		if(cData != null)
		{
			bData = cutsceneData.getSequenceData3D(cData.sequenceIndex);
		}

		Debug.Log("Handle 3D Scene ["+sceneCode+"] | SIDE: "+side);

		if(side != -1)
		{
			if(cData != null && bData != null)
			{
				root2D.SetActive(true);
				root3D.SetActive(true);

				// Side 0 starts from the home perspective. If the base data lists the core-role
				// player on side 1, the perspective flips so that player lands on the correct
				// club.
				bool isHome = side == 0;
				if(cData.userDataIndex != -1)
				{
					string playerCode = cData.getCoreRole();
					foreach(BaseCutsceneData.PlayerData pData3d in bData.playerList)
					{
						if(pData3d.playerCode.Equals(playerCode))
						{
							if(pData3d.playerSide == 1)
							{
								isHome = !isHome;
							}
							break;
						}
					}
				}

				// One flag per lineup slot on each side; every pick marks its slot as used, so a
				// player fills at most one actor slot.
				bool[] homeAvailable = new bool[16];
				bool[] awayAvailable = new bool[16];

				for(int i = 0; i < 16; i++)
				{
					homeAvailable[i] = true;
					awayAvailable[i] = true;
				}

				int sequenceIndex = bData.sequenceIndex;

				List<string> assistedCodeList = new List<string>();
				foreach(BaseCutsceneData.PlayerData player in bData.playerList)
				{
					string playerCode = player.playerCode;
					string playerUID = string.Empty;
					// True means home. For example, with isHome true, a playerSide of 0 gives
					// true; with isHome false, it gives false. A playerSide of 1 inverts the
					// result.
					bool playerSide = !(isHome ^ (player.playerSide == 0));

					int uIdx = -1;
					bool actorFound = false;
					// Usually runs once. A "SELF" not found on the chosen side loops again as role
					// "ST" and takes the role-based branch.
					while(true)
					{
						if(playerCode == "ACTOR_1" || playerCode == "ACTOR_2" || playerCode == "ACTOR_3"	|| playerCode == "SELF")
						{
							if(playerCode != "SELF")
							{
								int uidIdx = cData.getSceneDataIndex(playerCode);
								playerUID = sceneData[uidIdx];
							}
							else
							{
								playerUID = data.userId;
							}

							// An actor is searched only in the lineup of the side computed for
							// this slot.
							if(playerSide)
							{
								uIdx = data.lineupHome.IndexOf(playerUID);
								if(uIdx != -1) homeAvailable[uIdx] = false;
							}
							else
							{
								uIdx = data.lineupAway.IndexOf(playerUID);
								if(uIdx != -1) awayAvailable[uIdx] = false;
							}

							if(uIdx != -1)
							{
								actorFound = true;
								break;
							}

							if(playerCode == "SELF")
							{
								playerCode = "ST";
							}
							else
							{
								// An actor id absent from that side's lineup logs both lineups and
								// aborts the scene, even though earlier slots may already be
								// dressed.
								string errorMessage = "User ID NOT FOUND: "+playerUID;
								errorMessage += "\n"+JsonConvert.SerializeObject(data.lineupHome);
								errorMessage += "\n"+JsonConvert.SerializeObject(data.lineupAway);
								UtilError.LogMatch(3, new Exception(errorMessage));
								return false;
							}
						}
						else
						{
							if(playerSide)
							{
								uIdx = cutsceneData.getAvailablePlayer(data, playerCode.ToLower(), homeAvailable, true);
								homeAvailable[uIdx] = false;
								playerUID = data.lineupHome[uIdx];
							}
							else
							{
								uIdx = cutsceneData.getAvailablePlayer(data, playerCode.ToLower(), awayAvailable, false);
								awayAvailable[uIdx] = false;
								playerUID = data.lineupAway[uIdx];
							}

							break;
						}
					}

					// Only for the user's own player placed as an actor: each of their cards with
					// any listed stat above zero is collected once, since the inner loop breaks on
					// the first match.
					if(actorFound && data.userId.Equals(playerUID))
					{
						//Assisted card highlight
						if(bData.stats.ContainsKey(playerCode))
						{
							string[] cards = null;
							List<string> stats = bData.stats[playerCode];
							if(playerSide)
							{
								cards = data.homeVisual[uIdx].cards;
							}
							else
							{
								cards = data.awayVisual[uIdx].cards;
							}

							foreach(string cID in cards)
							{
								BaseStats cardStats = systemCard.getCardById(cID).stats;
								foreach(string stat in stats)
								{
									if(cardStats[stat] > 0)
									{
										assistedCodeList.Add(cID);
										break;
									}
								}
							}
						}
					}

					Debug.Log("Set Visual ["+uIdx+"]["+playerSide+"]["+playerCode+"]");
					set3DPlayerVisual(player.playerIndex, uIdx, playerSide);
				}

				// Arms the card cutscene the same way as customizeDebug, with one card object per
				// collected card.
				if(assistedCodeList.Count > 0)
				{
					int size = assistedCodeList.Count;
					cardCutscene = sequenceCard[size-1];

					GameObject container = null;
					for(int i = 0; i < 6; ++i)
					{
						if(i == size-1)
						{
							objectCard[i].SetActive(true);
							container = objectCard[i];
						}
						else
						{
							objectCard[i].SetActive(false);
						}
					}

					for(int i = 0; i < assistedCodeList.Count; ++i)
					{
						string findCard = "Animation Card " + size + codeString[i];

						container.transform.Find(findCard).Find("Card - Block Large Cutscene").GetComponent<SkillCardDetailMatch>().setCard(systemCard.getCardById(assistedCodeList[i]));
					}
				}

				// The base data decides which 3D sequencer plays, independent of the 2D list.
				currentCutscene = sequence3DList[sequenceIndex];
				playCutscene(currentCutscene);

				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Rewinding to zero makes a reused sequencer start from the beginning.
	/// </summary>
	private void playCutscene(USSequencer sequence)
	{
		sequence.SetPlaybackTime(0);
		sequence.Play();
	}

	/// <summary>
	/// Deactivates every grandchild of root2D except those listed in offObject2D; the first-level
	/// children stay as they are.
	/// </summary>
	public void disable2DObject()
	{
		List<GameObject> offObjects = new List<GameObject>(offObject2D);
		for(int i = 0; i < root2D.transform.childCount; ++i)
		{
			Transform block = root2D.transform.GetChild(i);
			for(int j = 0; j < block.childCount; ++j)
			{
				GameObject curObj = block.GetChild(j).gameObject;
				if(!offObjects.Contains(curObj))
				{
					curObj.SetActive(false);
				}
			}
		}
	}
}
