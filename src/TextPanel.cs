using UnityEngine;

/// <summary>
/// OnFinish hides this text panel, so it is shown again only by re-enabling it.
/// </summary>
public class TextPanel : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
	}
	// Update is called once per frame
	void Update () 
	{
	}
	public void OnFinish()
	{					
		gameObject.SetActive(false);
	}
}
