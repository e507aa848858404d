/*
 * Lays out the children of targetRoot on a grid spaced by offset, also in edit mode when
 * executeInEditModeFlag is set. Update compares offset, column and row counts and child count with
 * the values saved by the last SortPosition and re-sorts only when one of them changed.
 */
using UnityEngine;

[ExecuteInEditMode]
public class GridSetPosition : MonoBehaviour {

	public Transform targetRoot;
	public Vector3 offset = new Vector3 (10, 0, 10);
	public int columnCount = 5;
	public int rowCount = 5;
	public Vector3 oldOffset;
	public int oldcolumnCount;
	public int oldRowCount = 5;
	public bool executeInEditModeFlag;
	public int oldChildCount;

	void Start() {
		
	}

	void Update() {
		if (executeInEditModeFlag && CheckNeedSortPosition ()) {
			SortPosition ();
		}

	}

	public bool CheckNeedSortPosition ()
	{
		if (targetRoot == null) {
			return false;
		}
		if (offset.x != oldOffset.x || offset.y != oldOffset.y || offset.z != oldOffset.z ||
			columnCount != oldcolumnCount ||
			rowCount != oldRowCount ||
			oldChildCount != targetRoot.childCount) {
			return true;
		}
		return false;
	}

	[ContextMenu("SortPosition")]
	public void SortPosition ()
	{

		oldOffset = offset;
		Vector3 position = Vector3.zero;

		oldChildCount = targetRoot.childCount;
		oldcolumnCount = columnCount;
		oldRowCount = rowCount;

		for (int i = 0; i < targetRoot.childCount; i++) {
			// Index i fills x across columns, then z across rows, then stacks layers on y; with 5
			// columns and 5 rows, child 27 lands at column 2, row 0, layer 1, each scaled by
			// offset.
			position = new Vector3 (offset.x * (i % columnCount), offset.y * (i / (rowCount * columnCount)), offset.z*(i % (rowCount * columnCount) / columnCount));
			targetRoot.GetChild (i).localPosition = position;
		}
	}
}
