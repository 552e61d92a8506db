using UnityEngine;

// Script class for DebugDataQCutscene
public class DebugDataQCutscene : MonoBehaviour {

}
