/*
 * Removes the whole attached GameObject time seconds after Start.
 */
using UnityEngine;

public class DestroyEffect : MonoBehaviour 
{
    public float time;
	// Use this for initialization
	void Start () 
    {
        Destroy(this.gameObject , time);
	}
}
