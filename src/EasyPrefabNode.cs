/*
 * Rebuilds a saved hierarchy of prefab instances under this object and captures the current one.
 * GetNowData walks the children that carry EasyPrefabNode into an EasyPrefabNodeDataTree, then
 * flattens it depth-first into nodeList, where each entry records a depth instead of a parent
 * link. LoadAsset and AsyncLoadAsset first destroy the existing node children, then instantiate
 * nodeList in order and use each depth to pick the parent. Extra field values travel through
 * EasyPrefabExData: GetExData fills them on capture, and SetExData writes them back after
 * instantiation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// One flattened entry of nodeList; its parent is implied by its depth and by the entries before
/// it.
/// </summary>
[System.Serializable]
public class EasyPrefabNodeData
{

	public string name;
	public Vector3 position;
	public Vector3 angle;
	public Vector3 scale;
	public int depth;
	public GameObject prefab;
	public List<EasyPrefabsStringData> exData;
	/// <summary>
	/// Set only on the first entry of each sibling list by TreeDataToUseData; nothing here reads
	/// it.
	/// </summary>
	public bool isFirsrOfChild;


}

/// <summary>
/// Nested form used only while capturing; list holds the child nodes, which TreeDataToUseData
/// flattens.
/// </summary>
public class EasyPrefabNodeDataTree
{

	public string name;
	public Vector3 position;
	public Vector3 angle;
	public Vector3 scale;
	public GameObject prefab;
	public List<EasyPrefabsStringData> exData;
	public List<EasyPrefabNodeDataTree> list = new List<EasyPrefabNodeDataTree> ();
}

public class EasyPrefabNode : MonoBehaviour
{

	/// <summary>
	/// When true, capture records this node but not its children.
	/// </summary>
	public bool CreatBySelf = false;
	public string assetName = string.Empty;
	public string tag1 = string.Empty;
	public string tag2 = string.Empty;
	public string tag3 = string.Empty;
	public List<EasyPrefabNodeData> nodeList = new List<EasyPrefabNodeData> ();
	public bool AutoCreat = false;


	void Start ()
	{

		if (AutoCreat) {
		
			StartCoroutine (AsyncLoadAsset ());
		
		}


	}


	/// <summary>
	/// Same steps as LoadAsset; all instantiation happens before the single yield, so it finishes
	/// in the frame the coroutine starts.
	/// </summary>
	IEnumerator AsyncLoadAsset ()
	{

		CleanNodes ();

		// _transforms[d] is the parent for depth d: this object is index 0, and each new object
		// becomes the parent for depth+1. Depths 0,1,1,0 put A under this object, B and C under A,
		// and D under this object. A depth may exceed the previous entry's depth by at most one,
		// or the index is out of range.
		List<Transform> _transforms = new List<Transform> ();
		_transforms.Add (transform);
		int nowdepth = 0;
		for (int i = 0; i < nodeList.Count; i++) {
			nowdepth = nodeList [i].depth;

			GameObject obj = GameObject.Instantiate (nodeList [i].prefab);
			obj.transform.parent = _transforms [nowdepth];
			obj.transform.localPosition = nodeList [i].position;
			obj.transform.localEulerAngles = nodeList [i].angle;
			obj.transform.localScale = nodeList [i].scale;

			if (obj.GetComponent<EasyPrefabExData> () != null) {

				obj.GetComponent<EasyPrefabExData> ().SetExData (nodeList [i].exData);

			}
			// Overwrite when the slot exists, so a later branch reuses the depth slots of an
			// earlier one.
			if (_transforms.Count <= nowdepth + 1) {
				_transforms.Add (obj.transform);
			} else {

				_transforms [nowdepth + 1] = obj.transform;

			}
		}

		yield return 0;
	}

	/// <summary>
	/// Synchronous form of AsyncLoadAsset, with the same steps.
	/// </summary>
	public void LoadAsset ()
	{

		CleanNodes ();

		List<Transform> _transforms = new List<Transform> ();
		_transforms.Add (transform);
		int nowdepth = 0;
		for (int i = 0; i < nodeList.Count; i++) {
			nowdepth = nodeList [i].depth;

			GameObject obj = GameObject.Instantiate (nodeList [i].prefab);
			obj.transform.parent = _transforms [nowdepth];
			obj.transform.localPosition = nodeList [i].position;
			obj.transform.localEulerAngles = nodeList [i].angle;
			obj.transform.localScale = nodeList [i].scale;

			if (obj.GetComponent<EasyPrefabExData> () != null) {

				obj.GetComponent<EasyPrefabExData> ().SetExData (nodeList [i].exData);

			}
			if (_transforms.Count <= nowdepth + 1) {
				_transforms.Add (obj.transform);
			} else {

				_transforms [nowdepth + 1] = obj.transform;

			}
		}
	}


	//for custom,not for everyone
	public void GetNowData ()
	{
		
		// Only direct children with EasyPrefabNode are recorded; other children and everything
		// beneath them are skipped.
		List<EasyPrefabNodeDataTree> nodeTree = new List<EasyPrefabNodeDataTree> ();
		for (int i = 0; i < transform.childCount; i++) {
			EasyPrefabNodeDataTree easyPrefabNodeData = new EasyPrefabNodeDataTree ();	
			Transform child = transform.GetChild (i);
		
		
			if (child.GetComponent<EasyPrefabNode> () != null) {
		
				easyPrefabNodeData.name = child.GetComponent<EasyPrefabNode> ().assetName;
				// The node's assetName is its prefab's path under Resources.
				easyPrefabNodeData.prefab = Resources.Load<GameObject> (easyPrefabNodeData.name);
				easyPrefabNodeData.position = child.localPosition;
				easyPrefabNodeData.angle = child.localEulerAngles;
				easyPrefabNodeData.scale = child.localScale;
			
				if (child.GetComponent<EasyPrefabExData> () != null) {
			
					child.GetComponent<EasyPrefabExData> ().GetExData ();
					// This is the component's own dataList, refilled by GetExData, not a copy.
					easyPrefabNodeData.exData = child.GetComponent<EasyPrefabExData> ().dataList;
			
				}
			
			
				// A node with CreatBySelf set is saved as a leaf, so its own children are not
				// captured.
				if (!child.GetComponent<EasyPrefabNode> ().CreatBySelf) {
				
					ReadFromTransfrom (child, easyPrefabNodeData);

				}
			
				nodeTree.Add (easyPrefabNodeData);
			}
		}
		// nodeList is replaced, not appended to, before flattening.
		nodeList = new List<EasyPrefabNodeData> ();
		TreeDataToUseData (nodeTree, 0);
	
	}


	//for custom,not for everyone
	private void ReadFromTransfrom (Transform parent, EasyPrefabNodeDataTree parentNode)
	{

		// Recursive step of GetNowData with the same rules, adding each found node to
		// parentNode.list.
		for (int j = 0; j < parent.childCount; j++) {
			EasyPrefabNodeDataTree easyPrefabNodeData = new EasyPrefabNodeDataTree ();	
			Transform child = parent.GetChild (j);


			if (child.GetComponent<EasyPrefabNode> () != null) {
			
				easyPrefabNodeData.name = child.GetComponent<EasyPrefabNode> ().assetName;
				easyPrefabNodeData.prefab = Resources.Load<GameObject> (easyPrefabNodeData.name);
				easyPrefabNodeData.position = child.localPosition;
				easyPrefabNodeData.angle = child.localEulerAngles;
				easyPrefabNodeData.scale = child.localScale;
				
				if (child.GetComponent<EasyPrefabExData> () != null) {
				
					child.GetComponent<EasyPrefabExData> ().GetExData ();
					easyPrefabNodeData.exData= child.GetComponent<EasyPrefabExData> ().dataList;
				
				}
				
				
				if (!child.GetComponent<EasyPrefabNode> ().CreatBySelf) {
					ReadFromTransfrom (child, easyPrefabNodeData);
				}
			
				parentNode.list.Add (easyPrefabNodeData);
			}
		}

	}



	/// <summary>
	/// Depth-first: each node is added at the given depth before its children. Tree [A[B,C], D]
	/// gives A 0, B 1, C 1, D 0, the order LoadAsset rebuilds from.
	/// </summary>
	private void TreeDataToUseData (List<EasyPrefabNodeDataTree> _list, int _depth)
	{

		for (int i = 0; i < _list.Count; i++) {

			EasyPrefabNodeData data = new EasyPrefabNodeData ();
			data.name = _list [i].name;
			data.position = _list [i].position;
			data.angle = _list [i].angle;
			data.scale = _list [i].scale;

			data.prefab = _list [i].prefab;
			data.depth = _depth;
			data.exData = _list [i].exData;

			if (i == 0) {
				data.isFirsrOfChild = true;
			}
			nodeList.Add (data);

			TreeDataToUseData (_list [i].list, _depth + 1);
		}
	}

	public void CleanNodes ()
	{

		// Children are collected first, and only those with EasyPrefabNode are destroyed. Destroy
		// is deferred until after the current update loop, so they stay in the hierarchy until
		// then.
		Transform[] nodeArray = new Transform[transform.childCount];
		for (int i = 0; i < transform.childCount; i++) {

			nodeArray [i] = transform.GetChild (i);


		}
		for (int i = 0; i < nodeArray.Length; i++) {

			Transform child = nodeArray [i];
			if (child.GetComponent<EasyPrefabNode> () != null) {

				Destroy (child.gameObject);

			} 

		}
	}


	//use for creat a prefab from gameobject
	public void FreashAssetName ()
	{
		// assetName is the Resources path GetNowData loads the prefab from, so this sets it to the
		// object's own name.
		assetName = gameObject.name;
	}
}
