/*
 * Switches a map between day and night by swapping shared materials on collected mesh renderers
 * and toggling point lights. Editor menus fill mapRendererList and mapPointLightList by recursive
 * walks from root; ChangeToDay and ChangeToNight then replace each material found in one list with
 * the one at the same index in the other. Night switches the lights on and day switches them off.
 */
using UnityEngine;
using System.Collections.Generic;

public class MaterialReplace : MonoBehaviour {

	public List<Material> nightMaterialList = new List<Material>();
	public List<Material> dayMaterialList = new List<Material>();
	public List<MeshRenderer> mapRendererList = new List<MeshRenderer>();
	public List<Light> mapPointLightList = new List<Light>();
	public Transform root;
	public string parentKeyStr;

	void Start() {
		
	}

	void Update() {

	}
	[ContextMenu("SearchChildrenTargetType")]
	public void SearchChildrenTargetType ()
	{
		if (root == null) {
			return;
		}
		mapRendererList.Clear ();
		SearchChildrenTargetType (root, ref mapRendererList);
	}

	public void SearchChildrenTargetType (Transform target, ref List<MeshRenderer> resultList)
	{
		Transform currentChild;
		MeshRenderer currentRenderer;
		for (int i = 0; i < target.childCount; i++) {
			currentChild = target.GetChild (i);

			currentRenderer = currentChild.gameObject.GetComponent<MeshRenderer> ();
			if (currentRenderer != null) {
				// A renderer is kept when its parent's name contains parentKeyStr or the key is
				// empty; the walk goes on into every child either way, so the whole hierarchy
				// under root is searched.
				if (target.name.Contains(parentKeyStr) || string.IsNullOrEmpty(parentKeyStr)) {
					resultList.Add (currentRenderer);
				}
			}
			SearchChildrenTargetType (currentChild, ref resultList);
		}
	}
	[ContextMenu("SearchChildrenPointLightTargetType")]
	public void SearchChildrenPointLightTargetType ()
	{
		if (root == null) {
			return;
		}
		mapPointLightList.Clear ();
		SearchChildrenPointLightTargetType (root, ref mapPointLightList);
	}

	public void SearchChildrenPointLightTargetType (Transform target, ref List<Light> resultList)
	{
		Transform currentChild;
		Light currentPointLight;
		for (int i = 0; i < target.childCount; i++) {
			currentChild = target.GetChild (i);

			currentPointLight = currentChild.gameObject.GetComponent<Light> ();
			// Only point lights are collected; spot, directional and area lights are skipped.
			if (currentPointLight != null && currentPointLight.type == LightType.Point) {
				if (target.name.Contains(parentKeyStr) || string.IsNullOrEmpty(parentKeyStr)) {
					resultList.Add (currentPointLight);
				}
			}
			SearchChildrenPointLightTargetType (currentChild, ref resultList);
		}
	}
	[ContextMenu("ChangeToDay")]
	public void ChangeToDay ()
	{
		ChangeTimeType (true);
	}
	[ContextMenu("ChangeToNight")]
	public void ChangeToNight ()
	{
		ChangeTimeType (false);
	}

	void ChangeTimeType (bool changeToDayTime)
	{
		for (int i = 0; i < mapRendererList.Count; i++) {
			if (mapRendererList [i] != null) {
				// The array from sharedMaterials is a copy, so it is edited here and assigned back
				// below for the renderer to change.
				Material[] rendererSharedMatArray = mapRendererList [i].sharedMaterials;
				if (changeToDayTime) {
					ReplaceMateriArray (ref rendererSharedMatArray, nightMaterialList, dayMaterialList);
				} else {
					ReplaceMateriArray (ref rendererSharedMatArray, dayMaterialList, nightMaterialList);
				}

				mapRendererList [i].sharedMaterials = rendererSharedMatArray;
			}
		}
		// Lights follow the time of day: on for night, off for day.
		TogglePointLights (!changeToDayTime);

	}

	[ContextMenu("TogglePointLightOn")]
	public void TogglePointLightOn ()
	{
		TogglePointLights (true);

	}
	[ContextMenu("TogglePointLightOff")]
	public void TogglePointLightOff ()
	{
		TogglePointLights (false);
	}

	public void TogglePointLights (bool isToggleOn)
	{
		for (int i = 0; i < mapPointLightList.Count; i++) {
			if (mapPointLightList [i] != null) {
				// Lights are switched by activating their game objects, not the Light component.
				mapPointLightList [i].gameObject.SetActive (isToggleOn);
			}
		}
	}


	public void ReplaceMateriArray (ref Material[] current, List<Material> old, List<Material> targetNew)
	{
		for (int i = 0; i < current.Length; i++) {
			if (old.Contains (current [i])) {
				// The material at index k of old becomes the one at index k of targetNew, so
				// targetNew needs at least as many entries as old; a material listed twice in old
				// maps by its first position.
				current [i] = targetNew[old.IndexOf (current [i])];
			}
		}
	}
}
