/*
 * Keeps one scene-transition object alive across scene loads; it plays the start and end sounds
 * and starts the scene manager's loading coroutine.
 */
using UnityEngine;

public class GeneralTransition : MonoBehaviour {
	private static GeneralTransition Instance;

	public Animation anim;
	public UIPlayAnimation control;
	public UIPlaySound soundControl;
	public AudioClip audioStart;
	public AudioClip audioEnd;
	
	public static GeneralTransition GetInstance(){
		return Instance;
	}
	
	void Awake(){
		// A later copy destroys itself, so the first instance stays the one GetInstance returns;
		// that survivor starts inactive.
		if(Instance != null){
			Destroy(gameObject);
			return;
		}
		DontDestroyOnLoad(gameObject);
		Instance = this;
		gameObject.SetActive(false);
	}

	public void playSoundStart(){
		soundControl.audioClip = audioStart;
		soundControl.Play();
	}
	public void playSoundEnd(){
		soundControl.audioClip = audioEnd;
		soundControl.Play();
	}
	
	// Start async for Load Level (reduce display lag too by showing progress bar)
	public void startLoadLevelAsync(){
		// The coroutine runs on this object, so the object must be active when this is called.
		StartCoroutine(SceneManager.GetInstance().gotoActualScene());
	}
}
