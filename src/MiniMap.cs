using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The minimap: its points place their icons at world x,z times scale.
/// </summary>
public class MiniMap : MonoBehaviour
{
    public List<MiniMapPoint> points = new List<MiniMapPoint>();
    public float scale = 1f;
}
