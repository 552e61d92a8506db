/*
 * Debug helper that persists across scene loads and, on number keys 1 to 3, scans loaded objects
 * and writes its findings to the Unity console. Keys 1 and 2 walk every UISprite: key 1 reports
 * atlases with no replacement, and key 2 reports active sprites that use one atlas chosen by name.
 * Key 3 runs checkNullAssignedScripts, which uses reflection over the public instance fields of
 * every MonoBehaviour and counts the empty ones, using getObjectHierarchy to show where each one
 * sits.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Reflection;

// Script class for DebugAssetChecker
public class DebugAssetChecker : MonoBehaviour {

	void Start(){
		// Keeps this checker alive through Application.LoadLevel, so the keys keep working in
		// scenes loaded afterwards.
		DontDestroyOnLoad(gameObject);
	}

	void Update(){
        if(Input.GetKeyDown(KeyCode.Alpha1)){
            Debug.Log("Iterate UI Sprites");
            // Iterate through all UISprite
            UISprite[] uiSprites = UnityEngine.Resources.FindObjectsOfTypeAll<UISprite>();
            foreach(UISprite s in uiSprites){
                UIAtlas itsAtlas = s.atlas;
                if(itsAtlas != null && !itsAtlas.replacement){
                    Debug.Log("Not Found : "+itsAtlas.gameObject.name+" , parent : " + (itsAtlas.transform.parent != null ? itsAtlas.transform.parent.name : ""));
                }
            }
        }

        if(Input.GetKeyDown(KeyCode.Alpha2)){
            Debug.Log("Iterate UI Sprites");
            // Iterate through all UISprite
            UISprite[] uiSprites = UnityEngine.Resources.FindObjectsOfTypeAll<UISprite>();
            string targetReference = "Reference 0801 Skill Card";
            foreach(UISprite s in uiSprites){
                UIAtlas itsAtlas = s.atlas;
                // Unlike key 1, this skips inactive sprites, and it matches the atlas by its exact
                // name.
                if(s.gameObject.activeInHierarchy && itsAtlas != null && itsAtlas.name == targetReference){
                    string p1Name = "";
                    string p2Name = "";
                    if(s.transform.parent != null){
                        GameObject p1 = s.transform.parent.gameObject;
                        p1Name = p1.name;
                        if(p1.transform.parent != null){
                            GameObject p2 = p1.transform.parent.gameObject;
                            p2Name = p2.name;
                        }
                    }
                    Debug.Log(s.gameObject.name+" , parent1 : "+p1Name + " , parent2 : "+p2Name);
                }
            }
        }

        if (Input.GetKeyDown(KeyCode.Alpha3)) {
            checkNullAssignedScripts();
        }
	}

	void checkNullAssignedScripts() {
        Dictionary<string, string[]> ignoreScript = new Dictionary<string, string[]>();
        // A null array skips the whole class; a non-null array would list only the field names to
        // skip, as handled below.
        ignoreScript["UtilBack"] = null;

        Debug.Log("Iterating All Monobehaviours");
		int problemCount = 0;
		MonoBehaviour[] allBehaviours = UnityEngine.Resources.FindObjectsOfTypeAll<MonoBehaviour>();
		foreach (MonoBehaviour context in allBehaviours) {
            string className = context.GetType().Name;
            Dictionary<string, int> fieldsToIgnore = null;
            if (ignoreScript.ContainsKey(className)){
                string[] fieldValToIgnore = ignoreScript[className];
                if(fieldValToIgnore == null){
                    continue;
                }else{
                    fieldsToIgnore = new Dictionary<string, int>();
                    for (int i = 0; i < fieldValToIgnore.Length; i++){
                        fieldsToIgnore[fieldValToIgnore[i]] = 1;
                    }
                }
            }

			// GetFields() without binding flags returns only public fields, so private serialized
			// fields are never checked.
			FieldInfo[] fields = context.GetType().GetFields();
			foreach (FieldInfo field in fields) {
				if (!field.IsStatic) {
                    if(fieldsToIgnore != null){
                        if(fieldsToIgnore.ContainsKey(field.Name)){
                            // Ignore Field
                            continue;
                        }
                    }

					bool isNull = false;
					object val = field.GetValue(context);
					try{
						// A real null makes Equals throw, and the catch counts that as null; a
						// Unity object whose reference is missing or destroyed compares equal to
						// null without throwing.
						isNull = (val.Equals(null));
					}catch(System.Exception){
						isNull = true;
					}
					// also if use an EventDelegate list, it need to check if it has at least 1 callback
					if (!isNull && field.FieldType == typeof(List<EventDelegate>) && (val as List<EventDelegate>).Count <= 0){
						isNull = true;
					}
					if (isNull) {
						Debug.Log("Null Assign = " + field.Name + " in " + className + ". Object = " + getObjectHierarchy(context.transform));
						problemCount++;
					}
				}
			}
		}
		Debug.Log("Iteration Complete. " + problemCount + " problems found.");
	}

	/// <summary>
	/// Builds the path from the object up to the root, for example a Button under Panel under Root
	/// gives "Button:Panel:Root".
	/// </summary>
	string getObjectHierarchy(Transform t) {
		string result = t.name;
		if (t.parent != null) {
			result += ":" + getObjectHierarchy(t.parent);
		}
		return result;
	}

}
