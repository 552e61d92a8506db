/*
 * Holds the two club emblem textures and lazily caches models and materials loaded from asset
 * bundles by name. A repeated name returns the first loaded result without loading again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CutsceneModel {
	private Texture emblemHome;
	private Texture emblemAway;
	private Dictionary<string, ModelData> modelList;
	private Dictionary<string, Material> materialList;

	public class ModelData {
		public Material material;
		public Mesh mesh;

		public ModelData(SkinnedMeshRenderer obj) {
			this.material = obj.material;
			this.mesh = obj.sharedMesh;
		}
	}

	public CutsceneModel(Texture home, Texture away) {
		this.emblemHome = home;
		this.emblemAway = away;
		this.modelList = new Dictionary<string, ModelData>();
		this.materialList = new Dictionary<string, Material>();
	}

	public Texture getEmblem(bool isHome) {
		if(isHome) {
			return emblemHome;
		} else {
			return emblemAway;
		}
	}

	/// <summary>
	/// Activates the loaded object, keeps the material and shared mesh of its first child
	/// SkinnedMeshRenderer, then destroys the object. Only the cached ModelData outlives the call.
	/// </summary>
	public ModelData getModel(string prefabName) {
		if(!modelList.ContainsKey(prefabName)) {
			Debug.Log("Loading Model : " + prefabName);
			GameObject equipment = DiskAssetsManager.GetEquipmentFromAssetBundle(prefabName);
			equipment.SetActive(true);
			modelList.Add( prefabName, new ModelData(equipment.GetComponentInChildren<SkinnedMeshRenderer>()) );
			UnityEngine.Object.Destroy(equipment);
		}
		return modelList[prefabName];
	}

	public Material getMaterial(string materialName) {
		if(!materialList.ContainsKey(materialName)) {
			Debug.Log("Loading Material : " + materialName);
			materialList.Add( materialName, DiskAssetsManager.GetMaterialFromAssetBundle(materialName) );
		}
		return materialList[materialName];
	}

}
