/*
 * Maps the user account's stored intro phase to the next scene name. For the two cutscene phases,
 * it first sets the static cutscene id as a side effect. An empty phase leads to registration, and
 * an unknown phase is logged and returns null.
 */
using UnityEngine;
public class UtilTutorial
{
    public const string PHASE_REGISTRATION = "registration";
    public const string PHASE_MATCHINTRO = "matchintro";
    public const string PHASE_HOME = "home";

    public static string GetNextIntroScene()
    {
        string nextPhase = UserAccount.GetInstance().introPhase;

        switch (nextPhase)
        {
            case "":
                return "0104 Registration Screen";
            case PHASE_REGISTRATION:
                // Set before returning the shared cutscene scene name, which is used for both
                // cutscene phases.
                IntroCutsceneControl.CutsceneID = "SCNIN001";
                return "4004 Introduction Cutscene";
            case PHASE_MATCHINTRO:
                IntroCutsceneControl.CutsceneID = "SCNIN002";
                return "4004 Introduction Cutscene";
            case PHASE_HOME:
                return "0201 Home Screen";
        }

        Debug.LogError("Unknown Intro Phase : " + nextPhase);
        return null;
    }
}
