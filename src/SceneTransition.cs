using UnityEngine;

// The script of the "0105 Scene Transtition" scene: once it is in, the transition loads the scene it is going to.
public class SceneTransition : MonoBehaviour
{
	void Start()
	{
		GeneralTransition.GetInstance().startLoadLevelAsync();
	}
}
