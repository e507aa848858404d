/*
 * Collects components of a named type under a list of root transforms into results, which
 * SelectorCondition components then filter; it also maps asset types to search filter strings.
 */
using UnityEngine;
using System.Collections.Generic;
using ExtensityMethodLibrary;


public class  GameObjectSelector : MonoBehaviour{

	public enum AssetType
	{
		AnimationClip,
		AudioClip,
		AudioMixer,
		Font,
		GUISkin,
		Material,
		Mesh,
		Model,
		PhysicMaterial,
		Prefab,
		Scene,
		Script,
		Shader,
		Sprite,
		Texture,
	}

	public string targetTypeName = "Transform";
	public bool  includeInactive = true;
	public List<Transform> roots = new List<Transform>();
	public List<Component> results = new List<Component>();


	/// <summary>
	/// Each Reset call appends this transform again, so roots can hold duplicates.
	/// </summary>
	public void Reset(){


		roots.Add(transform);
}


	[ContextMenu("SearchType")]
	public void  SearchType(){

		if (roots == null) {
			return;
		}
			
		// Cleared once, then each root's matches are appended, so overlapping roots give repeated
		// entries.
		results.Clear ();
	
	
		for (int i = 0; i < roots.Count; i++) {

			results.AddRange (roots [i].gameObject.GetComponentsInChildren (targetTypeName, includeInactive));

		}

	}


	/// <summary>
	/// Material gives "t:Material", MonoScript gives "t:Script", GameObject gives "t:Prefab", and a
	/// type outside AssetType, such as Texture2D, gives "t:Texture2D".
	/// </summary>
	public static string GetFilterStr<T> () where T : UnityEngine.Object
	{
		string typeStr = typeof(T).Name;
		string filter = string.Empty;
		string tStr = "t:";

		if (System.Enum.IsDefined (typeof(AssetType), typeStr)) {
			filter = tStr + typeStr;
		} else if (typeStr == "MonoBehaviour" || typeStr == "MonoScript") { 

			filter = tStr + AssetType.Script;

		} else if (typeStr == "GameObject") {

			filter = tStr + AssetType.Prefab;

		} else {
			filter = tStr + typeStr;
		}

		return filter;
	}
	
}
