/*
 * Key 1 checks every loaded UISprite, including inactive ones and prefabs, for a missing atlas or
 * an atlas with no replacement. Key 2 lists each active UILocalize with its key. Each pass
 * collects its lines into one string and logs them together.
 */
using UnityEngine;


// Script Class for DebugCheckReferenceAtlas
public class DebugCheckReferenceAtlas : MonoBehaviour {

	void Start(){
	}

	void Update(){
		// Check Null Reference for Image Atlas
		if(Input.GetKeyDown(KeyCode.Alpha1)){
			string hasil = string.Empty;
			UISprite[] allScene = UnityEngine.Resources.FindObjectsOfTypeAll<UISprite>();

			foreach(UISprite obj in allScene){
				if(obj == null){
					Debug.Log("Null Sprite : "+obj.name , obj);
					hasil += "Null Sprite : "+obj.name + "\n";
				}else if(obj.atlas == null){
					Debug.Log("Null Atlas : "+obj.name , obj);
					hasil += "Null Atlas : "+obj.name + "\n";
				}else if(obj.atlas.replacement == null){
					// A sprite whose atlas has no replacement is listed with that atlas name and
					// no prefix.
					hasil += obj.name + " : " + obj.atlas.name + "\n";
				}
			}

			Debug.Log(hasil);
		}

		// Check Missing Reference for UILocalize
		if(Input.GetKeyDown(KeyCode.Alpha2)){
			string hasil = string.Empty;
			UILocalize[] allScene = GameObject.FindObjectsOfType<UILocalize>();
			foreach(UILocalize localize in allScene){
				if(localize == null){
					Debug.Log("Null Object : "+localize.name , localize);
					hasil += "Null Object : "+localize.name + "\n";
				}else{
					hasil += localize.name + " : " + localize.key + "\n";
				}
			}
			Debug.Log(hasil);
		}
	}
}
