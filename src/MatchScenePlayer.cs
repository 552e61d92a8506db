/*
 * Dresses a skinned player model for match cutscenes, taking meshes and materials from a
 * CutsceneModel. setModel must run first, and prepareShirt must run before setPlayer, because
 * setPlayer writes textures onto the shirt number and name parts that prepareShirt creates.
 * setPlayer picks kit colours and a kit key from the side and keeper flags, applies head and hair
 * through setVisual, then swaps the meshes and materials for shirt, shorts, socks, shoes and
 * gloves. resetPlayer destroys the kit materials and clears the emblem texture.
 */
using UnityEngine;
using System.Collections.Generic;    // daftarkan namespace untuk System.Collection
using System;    // daftarkan namespace untuk System

public class MatchScenePlayer : MonoBehaviour {

    // Visual Obj
    public SkinnedMeshRenderer hair;
    public SkinnedMeshRenderer head;
    public SkinnedMeshRenderer body;
    public SkinnedMeshRenderer shirt;
    public SkinnedMeshRenderer shorts;
    public SkinnedMeshRenderer socks;
    public SkinnedMeshRenderer shoes;
    public SkinnedMeshRenderer emblem;
    public SkinnedMeshRenderer keeperGlove;

    private CutsceneModel model;
    /// <summary>
    /// Stops the glove mesh from being loaded again once set; the glove object is still shown or
    /// hidden on every setPlayer call.
    /// </summary>
    private bool keeperGloveSet = false;

    private SkinnedMeshRenderer shirtNumber;
    private SkinnedMeshRenderer shirtName;

    public void setModel(CutsceneModel cmodel) {
        model = cmodel;
    }

    public void prepareShirt() {
        GameObject newShirtNumber = UtilGeneral.ShowPrefab("00 Prefab/3D Model/Shirt Number");
        GameObject newShirtName = UtilGeneral.ShowPrefab("00 Prefab/3D Model/Shirt Name");

        // Both new parts borrow the glove renderer's skeleton, so they deform with the same bones
        // as the rest of the body.
        shirtNumber = attachNewPart(newShirtNumber, keeperGlove);
        shirtName = attachNewPart(newShirtName, keeperGlove);
    }

    /// <summary>
    /// Moves the first skinned renderer found in newPart onto the bones, root bone, parent and
    /// layer of partEquivalent, so it animates with the existing rig. If that renderer sits on a
    /// child, the wrapper object is destroyed.
    /// </summary>
    private SkinnedMeshRenderer attachNewPart (GameObject newPart, SkinnedMeshRenderer partEquivalent) {
        SkinnedMeshRenderer updatedPart = newPart.GetComponentInChildren<SkinnedMeshRenderer>();
        updatedPart.bones = partEquivalent.bones;
        updatedPart.rootBone = partEquivalent.rootBone;
        updatedPart.transform.parent = partEquivalent.transform.parent;
        updatedPart.gameObject.layer = partEquivalent.gameObject.layer;
        if (updatedPart.gameObject != newPart)
            Destroy(newPart);

        return updatedPart;
    }

    public void resetPlayer() {
        // Unity's material getter returns a per-renderer instance, and each of these calls
        // destroys that instance for its renderer.
        Destroy(hair.material);
        Destroy(shirt.material);
        Destroy(shorts.material);
        Destroy(socks.material);
        Destroy(shoes.material);

        emblem.material.mainTexture = null;
    }

    public void setPlayer(MatchData data, BaseMatchData.MatchPlayerVisual visual, Texture shirtNumberTxr, Texture shirtNameTxr, bool isHome, bool isKeeper) {

        Color color1, color2;
        string formatKey;
        // Example: an away keeper gets the away keeper shirt colour, the away shorts colour and
        // key match0004, giving model names such as model_EQPA_match0004.
        if (isHome) {
            if (isKeeper) {
                color1 = data.colorShirtHomeKeeper;
                color2 = data.colorShortHome;
                formatKey = "match0003";
            } else {
                color1 = data.colorShirtHome;
                color2 = data.colorShortHome;
                formatKey = "match0001";
            }
        } else {
            if (isKeeper) {
                color1 = data.colorShirtAwayKeeper;
                color2 = data.colorShortAway;
                formatKey = "match0004";
            } else {
                color1 = data.colorShirtAway;
                color2 = data.colorShortAway;
                formatKey = "match0002";
            }
        }

        string shoesKey = visual.shoes;
        // An empty or missing shoes entry falls back to the defaultshoes model.
        if (string.IsNullOrEmpty(shoesKey)) {
            shoesKey = "defaultshoes";
        }

        setVisual(visual);
        CutsceneModel.ModelData shirtMD = model.getModel("model_EQPA_" + formatKey);
        CutsceneModel.ModelData shortsMD = model.getModel("model_EQPB_" + formatKey);
        CutsceneModel.ModelData socksMD = model.getModel("model_EQPC_" + formatKey);
        CutsceneModel.ModelData shoesMD = model.getModel("model_" + shoesKey);
        keeperGlove.gameObject.SetActive(isKeeper);

        emblem.material.mainTexture = model.getEmblem(isHome);

        shirt.sharedMesh = shirtMD.mesh;
        shirt.material = shirtMD.material;
        shirt.material.SetColor("_TintColorRAdd", color1);

        shorts.sharedMesh = shortsMD.mesh; 
        shorts.material = shortsMD.material;
        shorts.material.SetColor("_TintColorRAdd", color2);

        socks.sharedMesh = socksMD.mesh; 
        socks.material = socksMD.material;
        // Socks are tinted with the shirt colour, not the shorts colour.
        socks.material.SetColor("_TintColorRAdd", color1);

        shoes.sharedMesh = shoesMD.mesh; 
        shoes.material = shoesMD.material; 

        if (isKeeper && !keeperGloveSet) {
            CutsceneModel.ModelData glovesMD = model.getModel("model_EQPE0011");
            keeperGlove.sharedMesh = glovesMD.mesh; 
            keeperGlove.material = glovesMD.material;
            keeperGloveSet = true;
        }

        // prepareShirt must have run first; otherwise shirtNumber and shirtName are still
        // unassigned.
        shirtNumber.material.mainTexture = shirtNumberTxr;
        shirtName.material.mainTexture = shirtNameTxr;
    }

    public void setVisual(BaseMatchData.MatchPlayerVisual visual) {
        Debug.LogWarning("Checking for deprecated data format. Remove this in next update");
        // A zero in any of these fields is treated as 1 before the asset names are built.
        if (visual.head == 0) visual.head = 1;
        if (visual.skincolor == 0) visual.skincolor = 1;
        if (visual.hair == 0) visual.hair = 1;
        if (visual.haircolor == 0) visual.haircolor = 1;

        // The 00 format pads to two digits: hair 3 with hair colour 12 gives model_Hair03 and
        // mat_hair03_color12.
        CutsceneModel.ModelData hairMD = model.getModel(string.Format("model_Hair{0:00}", visual.hair));
        CutsceneModel.ModelData headMD = model.getModel(string.Format("model_Head{0:00}", visual.head));
        Material hairMat = model.getMaterial(string.Format("mat_hair{0:00}_color{1:00}", visual.hair, visual.haircolor));
        Material headMat = model.getMaterial(string.Format("mat_head{0:00}_color{1:00}", visual.head, visual.skincolor));
        // The body keeps its mesh; only its material changes, and skin colour alone chooses it.
        Material bodyMat = model.getMaterial(string.Format("mat_base{0:00}", visual.skincolor));

        hair.sharedMesh = hairMD.mesh;
        hair.material = hairMat;
        head.sharedMesh = headMD.mesh;
        head.material = headMat;
        body.material = bodyMat;
    }
}
