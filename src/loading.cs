/*
 * Half a second after starting, asynchronously loads the scene named by Globe.loadName, which is
 * UIPlayerSelect unless Globe.LoadLevel changed it.
 */
using UnityEngine;
using System.Collections;

public class loading : MonoBehaviour 
{

	private AsyncOperation async;
	
	// Use this for initialization
	void Start () 
	{

		Invoke("InvokDelay",0.5f);

	}
	
	void  InvokDelay (){
		 StartCoroutine(loadScene()) ;

	}
	    IEnumerator loadScene()
	{
	      		
		Debug.Log("loading scene:"+ Globe.loadName);
		async =Application.LoadLevelAsync(Globe.loadName);
       	yield return async;

	}

	void Update () {
		
	}
}
