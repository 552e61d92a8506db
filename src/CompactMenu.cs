/*
 * Side panel that slides between a shown x of -233 and a hidden x of 195 using a SpringPosition,
 * and holds either the profile or the chat view. Toggle buttons open a view or close whatever is
 * open. Drag callbacks wait one frame, then snap the panel open or shut depending on how far it
 * was pulled. activeProfile and activeChat reparent the two tab buttons so that the active one
 * travels with the panel.
 */
using UnityEngine;
using System.Collections;

public class CompactMenu : MonoBehaviour {

	public GameObject containerContent;
	public GameObject containerButton;
	public GameObject btnChat;
	public GameObject btnProfile;
    public CompactMenuProfile containerProfile;
    public CompactMenuChat containerChat;
    public GameObject colliderObj;

	public SpringPosition springPosition;
	public UIPlaySound playSound;
    
	private bool isProfile;
	private bool isChat;

	private Vector3 posShow;
	private Vector3 posHide;

	/// <summary>
	/// Set by the toggle methods and cleared by activeProfile/activeChat. A drag coroutine only
	/// snaps the panel when this is false, so a click is not also treated as a drag.
	/// </summary>
	private bool isClick;

	// Use this for initialization
	void Start () {
		isProfile = false;
		isChat = false;
		posShow = new Vector3(-233f, 0);
		posHide = new Vector3(195f, 0);
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 tempPos = containerContent.transform.localPosition;
		// Clamps every frame so dragging or spring overshoot can never move the panel past -233 on
		// the left or 195 on the right.
		tempPos.x = Mathf.Clamp(tempPos.x, posShow.x, posHide.x);
		containerContent.transform.localPosition = tempPos;
	}

	/// <summary>
	/// With play false, only swaps which container is active and turns the collider on. The spring
	/// target, sound and flags are left as they are, which lets a tab switch during a drag change
	/// the content without starting a slide.
	/// </summary>
	private void showProfile(bool play){
        if (play)
        {
            springPosition.target = posShow;
            springPosition.enabled = true;
            playSound.Play();
            isProfile = true;
            isChat = false;
        }
        colliderObj.SetActive(true);
        containerProfile.gameObject.SetActive(true);
        containerChat.gameObject.SetActive(false);
	}

	private void showChat(bool play){
        if (play)
        {
            springPosition.target = posShow;
            springPosition.enabled = true;
            playSound.Play();
            isProfile = false;
            isChat = true;
        }
        colliderObj.SetActive(true);
        containerProfile.gameObject.SetActive(false);
        containerChat.gameObject.SetActive(true);
	}

	public void hide() {
		springPosition.target = posHide;
		springPosition.enabled = true;
		isProfile = false;
		isChat = false;
        colliderObj.SetActive(false);
        containerProfile.gameObject.SetActive(false);
        containerChat.gameObject.SetActive(false);
        playSound.Play();
	}

    public void toggleProfile()
    {
        isClick = true;

		// If either view is open, clicking profile closes the panel entirely rather than switching
		// to profile.
		if (isProfile || isChat) {
			hide();
		}else{
			isProfile = true;
			isChat = false;
			showProfile(true);
		}
	}

    public void toggleChat()
    {
        isClick = true;

		if(isChat || isProfile){
			hide();
		}else{
			isProfile = false;
			isChat = true;
			showChat(true);
		}
	}

	public void activeProfile(){
		// The profile button becomes a child of the sliding content, so it moves with the panel,
		// while the chat button goes back to the fixed button container.
		btnProfile.transform.parent = containerContent.transform;
		btnChat.transform.parent = containerButton.transform;

		// Skipped while chat is open so the shown content doesn't change under an open chat.
		if (!isChat) {
            isClick = false;
            showProfile(false);
		}
	}

	public void activeChat(){
		btnChat.transform.parent = containerContent.transform;
		btnProfile.transform.parent = containerButton.transform;
        
        if (!isProfile)
        {
            isClick = false;
            showChat(false);
        }
	}

    public void onProfileDrag()
    {
        StartCoroutine(waitProfileDrag());
    }

    private IEnumerator waitProfileDrag()
    {
        // Waits one frame so a click in the same frame can set isClick before the drag result is
        // decided.
        yield return null;

        if (!isClick)
        {
            float posX = containerContent.transform.localPosition.x;

            // Threshold of -19: a panel dragged to x = -50 snaps open, while one released at x = 0
            // snaps shut.
            if (posX < -19f)
            {
                springPosition.target = posShow;
                showProfile(true);
            }
            else
            {
                hide();
            }

            springPosition.enabled = true;
        }
    }

    public void onChatDrag()
    {
        StartCoroutine(waitChatDrag());
    }

    private IEnumerator waitChatDrag()
    {
        yield return null;

        if (!isClick)
        {
            float posX = containerContent.transform.localPosition.x;

            if (posX < -19f)
            {
                springPosition.target = posShow;
                showChat(true);
            }
            else
            {
                hide();
            }

            springPosition.enabled = true;
        }
    }

    public void showProfileExpand()
    {
    	UtilGeneral.ShowPrefab("00 Prefab/Popups/Popup Profile - Root");
    }
}
