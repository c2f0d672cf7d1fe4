/*
 * Fades the attached NGUI widget in over 0.5 seconds each time its object is enabled, and starts a
 * fade-out tween when it is disabled.
 */
using UnityEngine;


[RequireComponent(typeof(UIWidget))]
public class FadeinFadeout : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnEnable()
    {
        UIWidget widget = GetComponent<UIWidget>();
        // Depth 1000 draws it above widgets with lower depth in the same panel.
        widget.depth = 1000;
        widget.alpha = 0;
        TweenAlpha tAlpha = TweenAlpha.Begin(this.gameObject, 0.5f, 1);
        tAlpha.from = 0;
    }
    void OnDisable()
    {
        UIWidget widget = GetComponent<UIWidget>();
        widget.alpha = 1;
        TweenAlpha tAlpha = TweenAlpha.Begin(this.gameObject, 0.5f, 0);

        tAlpha.from = 1;
    }
}
