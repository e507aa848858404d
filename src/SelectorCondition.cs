/*
 * Base for filters on the GameObjectSelector of the same GameObject; CullResultWithResearch reruns
 * its search, then calls CullResult, which subclasses override.
 */
using UnityEngine;
using ExtensityMethodLibrary;


[RequireComponent (typeof(GameObjectSelector))]
public class SelectorCondition : MonoBehaviour{

	public GameObjectSelector targetSelector;


	public virtual  void  Reset () {
	
		targetSelector = gameObject.GetComponent<GameObjectSelector> ();

	}


	[ContextMenu("Cull Result With Research")]
	public virtual  void CullResultWithResearch () {

		targetSelector.SearchType ();

		CullResult ();
	
	}


	public virtual  void CullResult () {
	
	}
}
