using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Keeps its icon (inMiniMapUI, under the minimap) at this object's place on the scene's MiniMap;
/// the icon shows while this object is active and goes with this component.
/// </summary>
public class MiniMapPoint : MonoBehaviour
{
    public enum MiniPointType
    {
        Player
    }

    public MiniPointType type;
    public Image inMiniMapUI;
    MiniMap map;

    void Awake()
    {
        map = FindObjectOfType<MiniMap>();
        if (map)
        {
            map.points.Add(this);
        }
    }

    void Update()
    {
        if (map)
        {
            inMiniMapUI.rectTransform.anchoredPosition = new Vector2(transform.position.x, transform.position.z) * map.scale;
        }
    }

    void OnEnable()
    {
        if (inMiniMapUI)
            inMiniMapUI.gameObject.SetActive(true);
    }

    void OnDisable()
    {
        if (inMiniMapUI)
            inMiniMapUI.gameObject.SetActive(false);
    }

    void OnDestroy()
    {
        if (map)
            map.points.Remove(this);
        if (inMiniMapUI)
            Destroy(inMiniMapUI.gameObject);
    }
}
