/*
 * Sets enabled on a stored list of renderers to targetRendererEnableFlag, in Awake, in Start, in
 * both or in neither, per the two flags. GetRendererList refills the list from this object and its
 * children.
 */
using System.Collections.Generic;
using UnityEngine;

public class ToggleRenderEnable : MonoBehaviour
{
    public bool initInAwake;
    public bool initInStart;
    public bool targetRendererEnableFlag;
    public List<Renderer> targetRenderers = new List<Renderer>();

    // Use this for initialization
    private void Awake()
    {
        if (initInAwake)
        {
            ToggleRender(targetRendererEnableFlag);
        }
    }

    private void Start()
    {
        if (initInStart)
        {
            ToggleRender(targetRendererEnableFlag);
        }
    }

    [ContextMenu("GetRendererList")]
    public void GetRendererList()
    {
        targetRenderers.Clear();
        // Includes this object's own renderer, and skips inactive children by default.
        targetRenderers.AddRange(gameObject.GetComponentsInChildren<Renderer>());
    }

    public void ToggleRender(bool flag)
    {
        // The list is used as stored, so it must be filled before Awake or Start uses it.
        for (int i = 0; i < targetRenderers.Count; i++)
        {
            targetRenderers[i].enabled = flag;
        }
    }

}
