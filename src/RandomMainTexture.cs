/*
 * Assigns a random texture from the list to a material's _MainTex on Start, or whenever it is run
 * from the context menu.
 */
using UnityEngine;
using System.Collections.Generic;

public class RandomMainTexture : MonoBehaviour {

    public Material targetMaterial;
    public List<Texture2D> targetTextureList = new List<Texture2D>();

	// Use this for initialization
	void Start () {
        RandomTexture();
	}
	
    [ContextMenu("RandomTexture")]
    public void RandomTexture()
    {
        if(targetTextureList.Count > 0)
        {
            // Writes to the referenced Material, so every renderer sharing it changes. Example: 5
            // textures give 0..499, and % 5 gives 0..4.
            targetMaterial.SetTexture("_MainTex", targetTextureList[(Random.Range(0, targetTextureList.Count * 100) % targetTextureList.Count)]);
        }
    }
}
