/*
 * Runs a mission tree laid out on the Transform hierarchy. MissionStart marks a node running and
 * starts its first child or, when parallel, every child. MissionComplete can complete the parent
 * and then starts a sibling chosen by jumpType. GetExData and SetExData carry the settings through
 * the EasyPrefabExData save format, and the GameObject name shows the node's state.
 */
using UnityEngine;
using System.Collections.Generic;

public class MissionNode : EasyPrefabExData
{

	[Header("是否为父节点")]
	public bool isParent;
	[Header("是否为并行")]
	public bool isParallel;
	[Header("是否自动完成")]
	public bool isAutoComplete;
	[Header("完成时完成父节点")]
	public bool isCompleteParent;
	public bool isActive;
	public string nodeName = string.Empty;
	public JumpType jumpType;
	public int JumpTo;
	public bool  useJump = true;

	void Start ()
	{
		
		MissionInit ();
	}

	/// <summary>
	/// nodeName is taken from the GameObject name at save time; values are registered after the
	/// base call clears dataList.
	/// </summary>
	override public void GetExData ()
	{
		base.GetExData ();
		RegisterValue<JumpType> (jumpType, "jumpType");
		RegisterValue<int> (JumpTo, "JumpTo");
		RegisterValue<bool> (isParent, "isParent");
		RegisterValue<bool> (isParallel, "isParallel");
		RegisterValue<bool> (isAutoComplete, "isAutoComplete");
		RegisterValue<bool> (isCompleteParent, "isCompleteParent");
		nodeName = gameObject.name;
		RegisterValue<string> (nodeName, "nodeName");
		RegisterValue<bool> (useJump, "useJump");
	}

	override public void SetExData (List<EasyPrefabsStringData> list)
	{
		// The base class restores the bool, int and string fields by reflection. jumpType is
		// stored under the nested type's full name MissionNode+JumpType, which the base does not
		// handle, so it is parsed below by matching enum names.
		base.SetExData (list);
		
		for (int i = 0; i < list.Count; i++) {
	
			if (list [i].Name == "nodeName") {
		
				gameObject.name = list [i].value;
		
			}
		
		}
	
		for (int i = 0; i < list.Count; i++) {
			
			if (list [i].Name == "jumpType") {
		
				if (list [i].value == JumpType.BACK.ToString ()) {
			
					jumpType = JumpType.BACK;
			
				} 
				if (list [i].value == JumpType.JUMP.ToString ()) {
			
					jumpType = JumpType.JUMP;
			
				} 
				if (list [i].value == JumpType.NEXT.ToString ()) {
			
					jumpType = JumpType.NEXT;
			
				} 
		
			}
		
		}
	}


	 
	//这里是 初始化
	virtual public void MissionInit ()
	{
		
		// Start calls this, so the GameObject takes the saved nodeName.
		name = nodeName;
	}
	//这里是任务开始时
	virtual public void MissionStart ()
	{
		isActive = true;
		 
		name = nodeName + "--Running...";
		if (isParent) {

			// Sequential: only the first child starts; later ones start through their own jumps,
			// so A completing with NEXT starts B.
			if (!isParallel) {
			
				if (transform.childCount > 0) {
				
					Transform child = transform.GetChild (0);
					if (child.GetComponent<MissionNode> () != null) {
				
						child.GetComponent<MissionNode> ().MissionStart ();
				
					}
				}
			} else {
			
				for (int i = 0; i < transform.childCount; i++) {
				
					Transform child = transform.GetChild (i);
					if (child.GetComponent<MissionNode> () != null) {
					
						child.GetComponent<MissionNode> ().MissionStart ();
					
					}
				
				}
			
			}
		
		}

		// Completion runs after the children have started, so an auto-complete parent moves on at
		// once.
		if (isAutoComplete) {
		
			MissionComplete ();	
		
		}



	}


	//这里是任务完成时
	virtual public void MissionComplete ()
	{

		name = nodeName + "--Done";

		isActive = false;
		// The parent completes and jumps before this node's own jump runs.
		if (isCompleteParent) {
			if (transform.parent.GetComponent<MissionNode> () != null) {
			
				transform.parent.GetComponent<MissionNode> ().MissionComplete ();
			
			}
		}
		if (useJump) {
			
			MissionJump ();	
		
		}

	}


	/// <summary>
	/// Targets are siblings under the same parent: NEXT takes index+1, BACK takes index-1, and JUMP
	/// takes the sibling at JumpTo. NEXT past the last sibling, BACK before the first, JumpTo not
	/// below the sibling count, or a target without MissionNode starts nothing.
	/// </summary>
	public void MissionJump ()
	{

		if (JumpType.NEXT == jumpType) {

			if (transform.parent != null && transform.parent.childCount > (transform.GetSiblingIndex () + 1)) {

				Transform sibling = transform.parent.GetChild (transform.GetSiblingIndex () + 1);
				if (sibling.GetComponent<MissionNode> () != null) {

					sibling.GetComponent<MissionNode> ().MissionStart ();

				}
			}

		}

		if (JumpType.BACK == jumpType&& transform.parent != null && transform.GetSiblingIndex () > 0) {


			Transform sibling = transform.parent.GetChild (transform.GetSiblingIndex () - 1);
			if (sibling.GetComponent<MissionNode> () != null) {

				sibling.GetComponent<MissionNode> ().MissionStart ();

			}

		}

		if (JumpType.JUMP == jumpType && transform.parent != null && transform.parent.childCount > JumpTo) {


			Transform sibling = transform.parent.GetChild (JumpTo);
			if (sibling.GetComponent<MissionNode> () != null) {

				sibling.GetComponent<MissionNode> ().MissionStart ();

			}

		}


	}



	public enum JumpType
	{
		NEXT,
		BACK,
		JUMP,
	}



}
