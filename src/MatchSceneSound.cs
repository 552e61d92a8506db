/*
 * Sets a sound effect source's volume from the user's saved SFX volume, optionally scaled by a
 * factor.
 */
using UnityEngine;


public class MatchSceneSound : MonoBehaviour {

    private AudioSource source;
    private float baseVolume;
    private bool isInit = false;

    void Awake() {
        if (!isInit) {
            source = gameObject.GetComponent<AudioSource>();

            var userSetting = UserPersistence.GetInstance().soundSetting;
            baseVolume = userSetting.getSfxVolume();
            source.volume = baseVolume;
            isInit = true;
        }
    }

    public void setVolume(float customVolume) {
        // Awake is guarded by isInit, so calling it here lets setVolume work even before Unity has
        // run Awake. Example: base 0.8 times 0.5 gives 0.4.
        Awake();
        source.volume = baseVolume * customVolume;
    }
 }
