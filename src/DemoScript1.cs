/*
 * Finds components by a type-name string on this GameObject and its children, on Start or from the
 * context menu, keeping the first match in current and all matches in list.
 */
using System.Collections.Generic;
using UnityEngine;
using ExtensityMethodLibrary;

public class DemoScript1 : MonoBehaviour
{

	public bool includeInactive=false;
	public string targetTypeName;
	public Component current;

	public List<Component> list = new List<Component>();
	void Start ()
	{
		GetComponentList ();
	}
	
	[ContextMenu ("GetComponentList")]
	public void GetComponentList ()
	{
		current = this.gameObject.GetComponentInChildren (targetTypeName,  includeInactive);

		list = this.gameObject.GetComponentsInChildren (targetTypeName,  includeInactive);

	}
	
	void Update ()
	{
	}
}
