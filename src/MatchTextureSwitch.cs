/*
 * Cycles a mesh's texture through textureList, moving to the next texture each time more than
 * switchTime seconds pass and wrapping back to the first.
 */
using UnityEngine;
using System.Collections.Generic;    // daftarkan namespace untuk generic/list
using System.Linq;    // daftarkan namespace untuk LINQ

public class MatchTextureSwitch : MonoBehaviour {

    public List<Texture> textureList;
    public float switchTime;

    private MeshRenderer mesh;
    private float timeCount;
    private int currIndex;

    void Awake() {
        mesh = GetComponent<MeshRenderer>();
        timeCount = 0;

        currIndex = 0;
        // textureList needs at least one texture, because the first one is applied at once.
        mesh.material.mainTexture = textureList[currIndex];
    }

    void Update() {
        timeCount += Time.deltaTime;
        if (timeCount > switchTime) {
            if (++currIndex >= textureList.Count) {
                currIndex = 0;
            }
            mesh.material.mainTexture = textureList[currIndex];
            // The timer is reset to zero rather than reduced by switchTime, so any overshoot past
            // the interval is dropped.
            timeCount = 0;
        }
    }
}
