/*
 * Shows and animates the 3D player mannequin used in menus. GenerateModel instantiates a base
 * prefab with its own camera and light limited to the parent's layer, then puts the model inside
 * it and aligns it horizontally with a UI anchor. Avatar and equipment changes go through
 * switchPart, which copies meshes and materials from asset bundles into fixed SkinnedMeshRenderer
 * slots. Animation sets are loaded by name into parallel character and ball clip-name arrays.
 * Update drives a small state machine over currentSet: random idle clips, looping custom clips,
 * one-shot clips, and special clips that alternate with idle. Dragging on the model with the mouse
 * rotates it around Y.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MannequinModel : MonoBehaviour
{
	const float CROSSFADE_START = 1f;
	const float CROSSFADE_TIME = 0.5f;
	const float CROSSFADE_IDLE = 1f;
	const string ANIMSET_CHARACTER = "Character";
	const string ANIMSET_BALL = "Ball";
	const float MIN_IDLE_RANDOM = 5f;
	const float MAX_IDLE_RANDOM = 10f;

	public const string IDLE_SET = "animation_idle";
	public const string CUSTOM_SET = "animation_custom";
	public const string DEFAULT_SET = "animation_juggling";

	public const string CATEGORY_SHIRT = "shirt";
	public const string CATEGORY_SHORTS = "shorts";
	public const string CATEGORY_SOCKS = "socks";
	public const string CATEGORY_SHOES = "shoes";
	public const string CATEGORY_HEAD = "head";
	public const string CATEGORY_ACC = "acc";

	const string DEFAULT_SHIRT = "defaultshirt";
	const string DEFAULT_SHORTS = "defaultshorts";
	const string DEFAULT_SOCKS = "defaultsocks";
	const string DEFAULT_SHOES = "defaultshoes";

	public const int CUSTOM_GOALKEEPER = 0;
	public const int CUSTOM_DEFENDER = 1;
	public const int CUSTOM_MIDFIELDER = 2;
	public const int CUSTOM_FORWARD = 3;
	public const int CUSTOM_INJURY_LIGHT = 4;
	public const int CUSTOM_INJURY_SEVERE = 5;
	public const int CUSTOM_CHANGE_GENERAL = 6;
	public const int CUSTOM_CHANGE_FOOT = 7;
	public const int CUSTOM_TRAINING_BORED = 8;

	/// <summary>
	/// NONE and CUSTOM leave playback alone, IDLE and SPECIAL pick clips on a timer, and ONCE
	/// returns to IDLE when its clip nears its end.
	/// </summary>
	public enum ANIMATION_SET {
		NONE = 0,
		IDLE = 1,
		CUSTOM = 2,
		SPECIAL = 3,
		ONCE = 4,
	}

	string currentAnimation;
	/// <summary>
	/// Set name to clip names, indexed in parallel with animationSetBall. An empty entry stands for
	/// a missing clip, so the indices stay aligned.
	/// </summary>
	Dictionary<string, string[]> animationSetChar;
	Dictionary<string, string[]> animationSetBall;
	ANIMATION_SET currentSet = ANIMATION_SET.NONE;

	bool isDrag = false;
	float startMousePosX;
	Vector3 curRot;

	/// <summary>
	/// Seconds left before the next clip is picked in IDLE and in the waiting phase of SPECIAL.
	/// </summary>
	float idleRandom;
	string specialAnimationSet;
	/// <summary>
	/// In SPECIAL, true means a special clip is playing and idle will be played once it nears its
	/// end.
	/// </summary>
	bool idleTransition;

	/// <summary>
	/// Accessory object that is not skinned and is parented directly under the model. It is
	/// destroyed when the accessory is replaced or removed.
	/// </summary>
	GameObject addedAcc;

	public Animation charAnim;
	public Animation ballAnim;

	public Camera cam;
	public Camera anchorCam;
	public Transform anchor;
	public bool showBall = true;
	public bool isInteractive = true;

	public SkinnedMeshRenderer baseHair;
	public SkinnedMeshRenderer baseHead;
	public SkinnedMeshRenderer baseBody;
	public SkinnedMeshRenderer extShirt;
	public SkinnedMeshRenderer extShorts;
	public SkinnedMeshRenderer eqpShirt;
	public SkinnedMeshRenderer eqpShorts;
	public SkinnedMeshRenderer eqpSocks;
	public SkinnedMeshRenderer eqpShoes;
	public SkinnedMeshRenderer eqpAcc;
	public SkinnedMeshRenderer eqpHead;
	public SkinnedMeshRenderer ball;

	public bool setDefault;

	/// <summary>
	/// Passing -1 for cameraDepth keeps the prefab's own camera depth.
	/// </summary>
	public static MannequinModel GenerateModel(Transform parent, Transform anchor, Camera anchorCam, int cameraDepth) {
		GameObject model3D = UtilGeneral.ShowPrefab("00 Prefab/Shared/Mannequin - Base", parent);
		
		Transform charContainer = model3D.transform.Find("Model Container");
		Camera cam = model3D.transform.GetComponentInChildren<Camera>();
		Light light = model3D.transform.GetComponentInChildren<Light>();

		// Bit mask of the parent's layer: layer 5 gives 1 << 5 = 32. The camera and light then
		// only see and light that layer.
		int cameraMask = 1 << (parent.gameObject.layer);
		cam.cullingMask = cameraMask;
		light.cullingMask = cameraMask;

		if (cameraDepth != -1) {
			cam.depth = cameraDepth;
		}

		GameObject mdlObj = UtilGeneral.ShowPrefab("00 Prefab/Shared/Mannequin - Model", charContainer);
		MannequinModel model = mdlObj.GetComponent<MannequinModel>();
		model.cam = cam;
		model.anchor = anchor;
		model.anchorCam = anchorCam;

		// Aligns right away. Start repeats the alignment one frame later.
		model.resetPosition();
		return model;
	}

	void Awake() {
		animationSetChar = new Dictionary<string, string[]>();
		animationSetBall = new Dictionary<string, string[]>();

		// Both sets use Loop, so custom clips keep repeating while in CUSTOM, because
		// updateAnimation never replaces them there.
		registerAnimationSet(IDLE_SET, IDLE_SET, WrapMode.Loop);
		registerAnimationSet(CUSTOM_SET, CUSTOM_SET, WrapMode.Loop);

		ball.gameObject.SetActive(showBall);

		// setDefault shows the default avatar, resets all six equipment slots and starts the idle
		// cycle. Ball 1 is applied in every case.
		if (setDefault) {
			changeAvatar(new BaseUser.UserAvatar());
			removeEquip(CATEGORY_SHIRT);
			removeEquip(CATEGORY_SHORTS);
			removeEquip(CATEGORY_SOCKS);
			removeEquip(CATEGORY_SHOES);
			removeEquip(CATEGORY_HEAD);
			removeEquip(CATEGORY_ACC);
			cycleSetIdle();
		}

		changeBall(1);
	}

	void Start() {
		StartCoroutine(delayResetPos());
	}

	IEnumerator delayResetPos() {
		yield return null;
		resetPosition();
	}

	public void resetPosition() {
		resetPosition(anchorCam, anchor);
	}

	/// <summary>
	/// Maps the model's screen position from cam into targetCamera's world, snaps x to the anchor
	/// and maps back, so the model lines up horizontally with the anchor while keeping its viewport
	/// y. Does nothing when either argument is null.
	/// </summary>
	public void resetPosition(Camera targetCamera, Transform targetAnchor) {
		if (targetCamera != null && targetAnchor != null) {
			Vector3 vp = targetCamera.ViewportToWorldPoint(cam.WorldToViewportPoint(transform.position));
			if (vp.x != targetAnchor.position.x) {
				vp.x = targetAnchor.position.x;
				transform.position = cam.ViewportToWorldPoint(targetCamera.WorldToViewportPoint(vp));
			}
		}
	}

	void Update() {
		updateInteractive();
		updateAnimation();
	}

	void updateInteractive() {
		if (isInteractive && cam != null) {
			if (Input.GetMouseButtonDown(0)) {
				Ray ray = cam.ScreenPointToRay(Input.mousePosition);
				RaycastHit hit;
				
				// A drag only starts when the click ray's first hit is this object, which needs a
				// collider on it.
				if (Physics.Raycast(ray, out hit) && hit.transform.gameObject == this.gameObject) {
					isDrag = true;

					startMousePosX = Input.mousePosition.x;
					curRot = this.gameObject.transform.localRotation.eulerAngles;
				}
			} else if (Input.GetMouseButtonUp(0)) {
				isDrag = false;
			}

			if (isDrag && Input.GetMouseButton(0)) {
				// Rotation is measured from the press point, not from the previous frame: dragging
				// 100 px left gives 100 / π ≈ 31.8 degrees added to the starting Y angle.
				float dragAmount = startMousePosX - Input.mousePosition.x;
				var addRotation = new Vector3(0, dragAmount / Mathf.PI, 0);
				Quaternion targetRotation = Quaternion.Euler(curRot + addRotation);

				this.gameObject.transform.localRotation = targetRotation;
			}
		}
	}

	/// <summary>
	/// Clothing slots fall back to default items, head and accessory are hidden, and any other
	/// category does nothing.
	/// </summary>
	public void removeEquip(string category) {
		switch (category) {
			case CATEGORY_SHIRT:
				changeEquip(DEFAULT_SHIRT, category);
				break;
			case CATEGORY_SHORTS:
				changeEquip(DEFAULT_SHORTS, category);
				break;
			case CATEGORY_SOCKS:
				changeEquip(DEFAULT_SOCKS, category);
				break;
			case CATEGORY_SHOES:
				changeEquip(DEFAULT_SHOES, category);
				break;
			case CATEGORY_HEAD:
				getMeshRenderer(CATEGORY_HEAD).gameObject.SetActive(false);
				break;
			case CATEGORY_ACC:
				if (addedAcc != null) { 
					Destroy(addedAcc);
					addedAcc = null;
				}
				getMeshRenderer(CATEGORY_ACC).gameObject.SetActive(false);
				break;
		}
	}

	public void changeBall(int ballID) {
		// {0:00} pads to two digits, so ID 1 loads "model_Ball01".
		string assetNameMesh = string.Format("model_Ball{0:00}", ballID);
		switchPart(ball, assetNameMesh, string.Empty);
	}

	/// <summary>
	/// A null entry removes that category's item. Otherwise the category comes from the item's ID,
	/// not from the key.
	/// </summary>
	public void changeEquip(Dictionary<string, BaseUser.UserEquipEquipment> userEquipment) {
		foreach (KeyValuePair<string, BaseUser.UserEquipEquipment> kvp in userEquipment) {
			if (kvp.Value != null) {
				changeEquip(kvp.Value.itemID);
			} else {
				removeEquip(kvp.Key);
			}
		}
	}

	public void changeEquip(Dictionary<string, string> userEquipment) {
		foreach (KeyValuePair<string, string> kvp in userEquipment) {
			if (!string.IsNullOrEmpty(kvp.Value)) {
				changeEquip(kvp.Value);
			} else {
				removeEquip(kvp.Key);
			}
		}
	}

	public void changeEquip(string itemID) {
		// Category is looked up from EquipmentAction, so the item must be known there.
		string category = EquipmentAction.GetInstance().getEquipmentCategory(itemID);
		changeEquip(itemID, category);
	}

	/// <summary>
	/// category must be one of the six CATEGORY_ constants, since getMeshRenderer returns null for
	/// anything else.
	/// </summary>
	public void changeEquip(string itemID, string category) {
		SkinnedMeshRenderer equipment = getMeshRenderer(category);
		equipment.gameObject.SetActive(true);

		GameObject mesh = switchPart(equipment, "model_" + itemID, string.Empty);

		// An accessory without a skinned mesh comes back from switchPart as an object. It is kept
		// under the model on the model's layer and the skinned accessory slot is hidden. A skinned
		// accessory is copied into eqpAcc and that slot stays visible.
		if (category == CATEGORY_ACC) {
			if (addedAcc != null) { 
				Destroy(addedAcc);
				addedAcc = null;
			}
			if (mesh != null) {
				addedAcc = mesh;
				addedAcc.transform.parent = transform;
				addedAcc.transform.localPosition = Vector3.zero;
				addedAcc.transform.localScale = Vector3.one;
				addedAcc.transform.localEulerAngles = Vector3.zero;
				setLayerRecursive (addedAcc.transform, this.gameObject.layer);
				equipment.gameObject.SetActive (false);
			}

		}
		else if (category == CATEGORY_SHIRT) {
			// extShirt shows for the default shirt, for IDs SystemEquipment doesn't know, and for
			// items marked ext3DModel.
			bool show = false;
			if (itemID.Equals(DEFAULT_SHIRT)) {
				show = true;
			}
			else {
				BaseSystemEquipment sysEquip = SystemEquipment.GetInstance().getEquipmentById(itemID);
				show = (sysEquip == null || sysEquip.ext3DModel);
			}


			extShirt.gameObject.SetActive(show);
		}
		else if (category == CATEGORY_SHORTS) {
			// Unlike the shirt, the default shorts hide extShorts. Other shorts follow the same
			// rule as shirts.
			bool show = false;
			if (itemID.Equals(DEFAULT_SHORTS)) {
				show = false;
			}
			else {
				BaseSystemEquipment sysEquip = SystemEquipment.GetInstance().getEquipmentById(itemID);
				show = (sysEquip == null || sysEquip.ext3DModel);
			}
			extShorts.gameObject.SetActive(show);
		}
	}

	public void changeAvatar(BaseUser.UserAvatar avatar) {
		int hairID = avatar.hair;
		int headID = avatar.head;
		int bodyColor = avatar.skincolor;
		int hairColor = avatar.haircolor;
		string assetNameHair = string.Format("model_Hair{0:00}", hairID);
		string assetNameHead = string.Format("model_Head{0:00}", headID);
		// Hair 3 with colour 12 gives "mat_hair03_color12". The skin colour also picks the head
		// and body materials.
		string assetNameHairMat = string.Format("mat_hair{0:00}_color{1:00}", hairID, hairColor);
		string assetNameHeadMat = string.Format("mat_head{0:00}_color{1:00}", headID, bodyColor);
		string assetNameBodyMat = string.Format("mat_base{0:00}", bodyColor);

		switchPart(baseHair, assetNameHair, assetNameHairMat);
		switchPart(baseHead, assetNameHead, assetNameHeadMat);
		// An empty mesh name swaps only the material, so body, extShirt and extShorts keep their
		// meshes but take the skin material.
		switchPart(baseBody, string.Empty, assetNameBodyMat);
		switchPart(extShirt, string.Empty, assetNameBodyMat);
		switchPart(extShorts, string.Empty, assetNameBodyMat);
	}

	#region Animation

	public bool isAnimationSetPlaying() {
		// True for CUSTOM, SPECIAL and ONCE.
		return currentSet != ANIMATION_SET.NONE && currentSet != ANIMATION_SET.IDLE;
	}

	void setLayerRecursive(Transform trans, int layer) {
		trans.gameObject.layer = layer;
		
		foreach (Transform child in trans) {
			setLayerRecursive(child, layer);
		}
	}

	SkinnedMeshRenderer getMeshRenderer(string category) {
		switch (category) {
			case CATEGORY_SHIRT:
				return eqpShirt;
			case CATEGORY_SHORTS:
				return eqpShorts;
			case CATEGORY_SOCKS:
				return eqpSocks;
			case CATEGORY_SHOES:
				return eqpShoes;
			case CATEGORY_HEAD:
				return eqpHead;
			case CATEGORY_ACC:
				return eqpAcc;
			default:
				Debug.LogError("Invalid Item Category");
				return null;
		}
	}

	/// <summary>
	/// Copies the bundle object's mesh into part and then destroys the loaded object. The bundle
	/// object's material is used only when no material name is given, otherwise the named material
	/// overrides it. If the loaded object has no SkinnedMeshRenderer, it is returned to the caller
	/// as is, with part unchanged and no material applied. Otherwise returns null.
	/// </summary>
	GameObject switchPart(SkinnedMeshRenderer part, string assetNameMesh, string assetNameMaterial) {
		if (!string.IsNullOrEmpty(assetNameMesh)) {
			GameObject obj = DiskAssetsManager.GetEquipmentFromAssetBundle(assetNameMesh);
			SkinnedMeshRenderer loadedMesh = obj.GetComponentInChildren<SkinnedMeshRenderer>();
			if (loadedMesh == null) {
				return obj;
			}

			part.sharedMesh = loadedMesh.sharedMesh;
			if (string.IsNullOrEmpty(assetNameMaterial))
				part.material = loadedMesh.sharedMaterial;

			Destroy(obj);
		}

		if (!string.IsNullOrEmpty(assetNameMaterial)) {
			Material loadedMaterial = DiskAssetsManager.GetMaterialFromAssetBundle(assetNameMaterial);

			part.material = loadedMaterial;
		}
		return null;
	}

	/// <summary>
	/// Binds newPart's renderer to the existing skeleton by copying bones and rootBone from
	/// partEquivalent and moving it beside that part. When the renderer sat on a child, the
	/// now-empty wrapper is destroyed.
	/// </summary>
	public SkinnedMeshRenderer attachNewPart(GameObject newPart, SkinnedMeshRenderer partEquivalent) {
		SkinnedMeshRenderer smr = newPart.GetComponentInChildren<SkinnedMeshRenderer>();
		smr.bones = partEquivalent.bones;
		smr.rootBone = partEquivalent.rootBone;
		smr.transform.parent = partEquivalent.transform.parent;
		smr.gameObject.layer = partEquivalent.gameObject.layer;

		if (smr.gameObject != newPart) {
			Destroy(newPart);
		}
		return smr;
	}

	public void stopCycle() {
		currentSet = ANIMATION_SET.NONE;
		currentAnimation = string.Empty;

		Debug.Log("Stop Animation");
	}

	public void cycleSetIdle() {
		currentSet = ANIMATION_SET.IDLE;
		currentAnimation = string.Empty;

		Debug.Log("Cycle Animation Idle");
	}


	/// <summary>
	/// New special sets use ClampForever, so a finished clip holds its last frame and still counts
	/// as playing. updateAnimation therefore looks at time against length rather than IsPlaying
	/// alone. A set name that is already registered keeps its original wrap mode.
	/// </summary>
	public void cycleSetSpecial(string assetName) {
		if (!animationSetChar.ContainsKey(assetName)) {
			registerAnimationSet(assetName, assetName, WrapMode.ClampForever);
		}

		currentSet = ANIMATION_SET.SPECIAL;
		specialAnimationSet = assetName;
		idleTransition = false;
		currentAnimation = string.Empty;

		Debug.Log("Cycle Animation Set: " + assetName);
	}

	/// <summary>
	/// With delayIdle true, the first Update sees an empty currentAnimation in the transition
	/// branch, plays idle first, and the special clip waits for the 5–10 s timer.
	/// </summary>
	public void cycleSetSpecial(string assetName, bool delayIdle) {
		cycleSetSpecial(assetName);
		idleTransition = delayIdle;
	}

	public void cycleAnimationCustom(int customType, string setName) {
		currentSet = ANIMATION_SET.CUSTOM;

		// customType is an index into the set's clip list, for example CUSTOM_CHANGE_FOOT = 7
		// picks the eighth clip.
		playSpecificAnimation(setName, customType);

		Debug.Log("Cycle Animation Custom: " + setName + "|" + customType);
	}

	public void cycleAnimationCustom(int customType) {
		cycleAnimationCustom(customType, CUSTOM_SET);
	}

	public void playAnimationCustom(int customType, string setName) {
		currentSet = ANIMATION_SET.ONCE;

		playSpecificAnimation(setName, customType);

		Debug.Log("Play Animation Custom: " + setName + "|" + customType);
	}

	public void playAnimationCustom(int customType) {
		playAnimationCustom(customType, CUSTOM_SET);
	}

	/// <summary>
	/// Shoes and socks use the foot change clip, every other category the general one.
	/// </summary>
	public void playAnimationChange(string itemID) {
		string category = EquipmentAction.GetInstance().getEquipmentCategory(itemID);
		bool isFoot = category == CATEGORY_SHOES || category == CATEGORY_SOCKS;
		int type = isFoot ? CUSTOM_CHANGE_FOOT : CUSTOM_CHANGE_GENERAL;
		playAnimationCustom(type);
	}

	public string[] getAnimationName(string setName) {
		// Throws KeyNotFoundException for a set that was never registered.
		return animationSetChar[setName];
	}

	void updateAnimation() {
		switch (currentSet) {
			case ANIMATION_SET.NONE:
			case ANIMATION_SET.CUSTOM:
				break;
			case ANIMATION_SET.IDLE:
				idleRandom -= Time.deltaTime;
				if (string.IsNullOrEmpty(currentAnimation) || idleRandom < 0f) {
					playRandomAnimation(IDLE_SET);
					idleRandom = UnityEngine.Random.Range(MIN_IDLE_RANDOM, MAX_IDLE_RANDOM);
				}
				break;
			case ANIMATION_SET.ONCE:
				// Ends one second before the clip's length: a 4 s clip switches back to idle at 3
				// s, so the 0.5 s crossfade starts before the clip is over.
				bool isOnce = string.IsNullOrEmpty(currentAnimation) || !charAnim.IsPlaying(currentAnimation) || charAnim[currentAnimation].time >= charAnim[currentAnimation].length - 1f;
				if (isOnce) {
					cycleSetIdle();
					playRandomAnimation(IDLE_SET);
					idleRandom = UnityEngine.Random.Range(MIN_IDLE_RANDOM, MAX_IDLE_RANDOM);
				}
				break;
			case ANIMATION_SET.SPECIAL:
				if (idleTransition) {
					// Same end test as ONCE. Once the special clip nears its end, idle plays and
					// the wait for the next special clip begins.
					bool isLooped = string.IsNullOrEmpty(currentAnimation) || !charAnim.IsPlaying(currentAnimation) || charAnim[currentAnimation].time >= charAnim[currentAnimation].length - 1f;
					if (isLooped) {
						playRandomAnimation(IDLE_SET);
						idleRandom = UnityEngine.Random.Range(MIN_IDLE_RANDOM, MAX_IDLE_RANDOM);
						idleTransition = false;
					}
				} else {
					idleRandom -= Time.deltaTime;
					if (string.IsNullOrEmpty(currentAnimation) || idleRandom < 0f) {
						playRandomAnimation(specialAnimationSet);
						idleTransition = true;
					}
				}
				break;
		}
	}

	public void registerAnimationSet(string name, string assetName, WrapMode wrapMode) {
		AnimationHolder animList = DiskAssetsManager.GetScriptableObjectFromAssetBundle<AnimationHolder>(assetName);
		registerAnimationSet(name, animList, wrapMode);
	}

	/// <summary>
	/// A name that is already registered is ignored. Wrap mode is set on the clip assets themselves
	/// before they are added under their own names.
	/// </summary>
	public void registerAnimationSet(string name, AnimationHolder animList, WrapMode wrapMode) {
		if (!animationSetChar.ContainsKey(name)) {
			// Create character animation sets
			List<string> snap = new List<string>();
			foreach (AnimationClip clip in animList.characterAnimation) {
				if (clip != null) {
					clip.wrapMode = wrapMode;
					snap.Add(clip.name);
					charAnim.AddClip(clip, clip.name);
				} else {
					snap.Add(string.Empty);
				}
			}
			animationSetChar.Add(name, snap.ToArray());

			// Create ball animation sets
			snap = new List<string>();
			foreach (AnimationClip clip in animList.ballAnimation) {
				if (clip != null) {
					clip.wrapMode = wrapMode;
					snap.Add(clip.name);
					ballAnim.AddClip(clip, clip.name);
				} else {
					snap.Add(string.Empty);
				}
			}
			animationSetBall.Add(name, snap.ToArray());
		}
	}

	/// <summary>
	/// Delayed gives a new 5–10 s wait and, in SPECIAL's waiting phase, restarts the clip in
	/// currentAnimation, which is then the idle clip chosen after the special one. Not delayed sets
	/// -1, so the next Update in IDLE or SPECIAL picks a clip at once.
	/// </summary>
	public void resetIdleRandom(bool delayed) {
		if (delayed) {
			idleRandom = UnityEngine.Random.Range(MIN_IDLE_RANDOM, MAX_IDLE_RANDOM);
			if (currentSet == ANIMATION_SET.SPECIAL && !idleTransition && !string.IsNullOrEmpty(currentAnimation)) {
				charAnim.Play(currentAnimation);
			}
		}
		else {
			idleRandom = -1f;
		}
	}

	void playRandomAnimation(string setName) {
		string[] animListChar = animationSetChar[setName];
		string[] animListBall = animationSetBall[setName];
		
		// Integer Range excludes the upper bound, so any index in the character list can come up.
		// The ball clip with the same index plays only if the ball list is that long.
		int idx = UnityEngine.Random.Range(0, animListChar.Length);
		string animName = animListChar[idx];
		if (setName.Equals(IDLE_SET)) {
			// Idle clips blend over 1 s, all others over 0.5 s.
			charAnim.CrossFade(animName, CROSSFADE_IDLE);
		}
		else {
			charAnim.CrossFade(animName, CROSSFADE_TIME);
		}
		if (idx < animListBall.Length)
			ballAnim.CrossFade(animListBall[idx], CROSSFADE_TIME);
		currentAnimation = animName;

		Debug.Log("Playing: " + currentAnimation);
	}

	void playSpecificAnimation(string setName, int index) {
		string[] animListChar = animationSetChar[setName];
		string[] animListBall = animationSetBall[setName];

		string animName = animListChar[index];
		charAnim.CrossFade(animName, CROSSFADE_TIME);
		// The ball is skipped when it has no clip at that index, so the ball keeps its current
		// animation.
		if (index < animListBall.Length && !string.IsNullOrEmpty(animListBall[index]))
			ballAnim.CrossFade(animListBall[index], CROSSFADE_TIME);
		currentAnimation = animName;
	}
	#endregion
}
