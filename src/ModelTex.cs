/*
 * Sits on an outfit prefab and names the body texture that goes with the outfit.
 */
using UnityEngine;

public class ModelTex : MonoBehaviour {
	public Texture modelTexture;
}
