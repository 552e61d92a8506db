/*
 * Slides a profile panel sideways between a shown and a hidden x position, driven by taps
 * (toggleProfile), drag releases (onProfileDrag) and activeProfile. Each move sets the
 * SpringPosition target and enables it, while Update clamps the content's x every frame. isOpen
 * holds the intended state. Once a tap sets isClick, drag releases do nothing until activeProfile
 * clears it.
 */
using UnityEngine;
using System.Collections;
using Newtonsoft.Json.Linq;

public class ChallengeCompactProfile : MonoBehaviour {
    private const int POS_SHOW = -220;
    private const int POS_HIDE = 200;
    
    /// <summary>
    /// Drag release threshold: a content x below -10 (e.g. -50) springs the panel open, while -10
    /// or more (e.g. 0) hides it.
    /// </summary>
    private const int POS_DRAG_OPEN = -10;
	
	public GameObject containerContent;
	public GameObject containerButton;
	public GameObject btnProfile;
    public GameObject colliderObj;

	public SpringPosition springPosition; 
	public UIPlaySound playSound;

	private Vector3 posShow;
	private Vector3 posHide;

	private bool isClick = false;
    private bool isOpen = false;
	
	#region Unity Methods
	// Use this for initialization
	void Start () {
        posShow = new Vector3(POS_SHOW, 0, 0);
        posHide = new Vector3(POS_HIDE, 0, 0);
    }
	
	// Update is called once per frame
	void Update () {
        Vector3 contentPos = containerContent.transform.localPosition;
        
        // Keeps dragging inside the two spring targets: an x of -300 becomes -220, and 250 becomes
        // 200.
        contentPos.x = Mathf.Clamp(contentPos.x, POS_SHOW, POS_HIDE);
        containerContent.transform.localPosition = contentPos;
	}
	#endregion

    private void showProfile (bool play) {
        if (play) {
            springPosition.target = posShow;
            springPosition.enabled = true;
            playSound.Play();
            isOpen = true;
        }
        colliderObj.SetActive(true);
    }
	
	public void hide() {
		springPosition.target = posHide;
		springPosition.enabled = true;
		isOpen = false;
        colliderObj.SetActive(false);
		playSound.Play();
	}
		
	public void toggleProfile() {
		isClick = true;

		if (isOpen) {
			hide();
		} else {
			showProfile (true);
		}
	}

	public void activeProfile() {
		btnProfile.transform.parent = containerContent.transform;
		isClick = false;
        // With play false only the collider is enabled, without moving the panel, playing a sound
        // or changing isOpen.
        showProfile(false);
	}

	public void onProfileDrag() {
		StartCoroutine(waitProfileDrag());
	}

	private IEnumerator waitProfileDrag() {
        // Waits one frame so isClick and the position are read after the rest of this frame's
        // handlers have run.
        yield return null;
        
        if (!isClick) {
			float contentX = containerContent.transform.localPosition.x;

			if (contentX < POS_DRAG_OPEN) {
				springPosition.target = posShow;
                showProfile(true);
			} else {
				hide();
			}

			springPosition.enabled = true;
		}
	}
}
