/*
 * Scales the minimap and its image by mapscale relative to a baseline recorded by InitMapData,
 * which has to run before ChangeSize.
 */
using UnityEngine;

public class ChangeMapScale : MonoBehaviour {
    public RectTransform mapimage;
    public MiniMap minmap;
    public float defaultScale;
    public Vector2 defaultPosition;
    public Vector2 defaultSize;
    public float mapscale = 1f;

    [ContextMenu("初始化数据")]
    public void InitMapData()
    {
        defaultScale = minmap.scale;
        defaultPosition = mapimage.anchoredPosition;
        defaultSize = mapimage.sizeDelta;
    }
    [ContextMenu("设置尺寸")]
    public void ChangeSize() {
        minmap.scale = defaultScale * mapscale;
        mapimage.sizeDelta = defaultSize * mapscale;
        // Position scales too: an anchoredPosition of (100, 40) with mapscale 2 becomes (200, 80).
        mapimage.anchoredPosition = defaultPosition*mapscale;
    }
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
