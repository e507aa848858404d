/*
 * Filters a GameObjectSelector's results by whether each result's GameObject has a component with
 * the given type name. It keeps those with it when expectComponent is true and those without it
 * otherwise.
 */
using UnityEngine;
using ExtensityMethodLibrary;


public class  SelectorComponentCondition : SelectorCondition{

	public bool expectComponent = false;
	public string targetComponentName = "Collider";

	public override  void Reset () {
		base.Reset ();
		targetSelector.targetTypeName = "Transform";
	}

	[ContextMenu("Cull Result")]
	public override void CullResult () {


		if (targetSelector == null) {
			return;
		}
		
		ExtensityMethod.ClearNullItem<Component> (ref targetSelector.results);

		for (int i = 0; i < targetSelector.results.Count; i++) {


			Transform currenttarget = targetSelector.results [i].transform;
			if (CheckComponentWithRequire (currenttarget, targetComponentName, expectComponent)) {
			
				continue;
			
			} else {
			
				// Stepping i back after RemoveAt keeps the next entry, now at index i, from being
				// skipped.
				targetSelector.results.RemoveAt (i);
				i--;
			}

	
		}

	}

	public bool CheckComponentWithRequire (Transform target, string componentName, bool requireFlag)
	{

		if ((requireFlag && target.GetComponent (componentName) != null) ||
		    (!requireFlag && target.GetComponent (componentName) == null)) {

			return true;
		} else {

			return false;

		}

	}

}
