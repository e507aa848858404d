/*
 * Picks one texture from sps at random at start and sets it on mat, so every renderer sharing that
 * material shows the same pick.
 */
using UnityEngine;
using System.Collections.Generic;

public class RandomPeople : MonoBehaviour {

	public Material mat;
	public List<Texture> sps;

	void Start() {
		int i = Random.Range (0, sps.Count);
		mat.SetTexture ("_MainTex", sps [i]);
	}

	void Update() {
		
	}
}
