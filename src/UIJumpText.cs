/*
 * Pools floating UI feedback: at Start, 30 text labels and 30 coin labels are created under
 * m_jump, hidden, and reused in round-robin order by ShowJumpText and ShowJumpCoin. Each show call
 * advances its own index, sets the label text and tween durations, rewinds the alpha and position
 * tweens, and reactivates the object, so a reused slot restarts its animation from the beginning.
 * Other screens reach it through the static instance set in Awake.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIJumpText : MonoBehaviour {
	
	/// <summary>
	/// Set in Awake, so it points to whichever component awoke last.
	/// </summary>
	public static UIJumpText instance = null;
	
	// Use this for initialization
	void Awake () {
		instance = this;
		// Keeps the pool alive across scene loads, so callers in any scene can use instance.
		DontDestroyOnLoad(this);
	}

	void Start () {
	 	// Both pools share the loop index, so slot i of each list is the object created on
	 	// iteration i.
	 	for(var i = 0; i < 30; i++) {
			var trans = NGUITools.AddChild(m_jump,
				Resources.Load<GameObject>("Prefabs/UI/JumpText"));
			var coin = NGUITools.AddChild(m_jump,
				Resources.Load<GameObject>("Prefabs/UI/CoinJump"));
			m_textList.Add(trans);
			m_coinList.Add(coin);
			m_coinList[i].SetActive(false);
			m_textList[i].SetActive(false);
			var pan = m_textList[i].GetComponent<TextPanel>();
			// When a text slot's position tween ends, that slot's TextPanel.OnFinish runs.
			m_textList[i].GetComponent<TweenPosition>().SetOnFinished(pan.OnFinish);
		}
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	private int m_index;
	
	public void ShowJumpText(string strText, Color color = new Color(),
	                        float timeEclipse = 2f, int fontSize = 35) {
		// The index advances before use, so the first call uses slot 1 and slot 0 comes only after
		// 29 wraps around. The modulo needs a non-empty pool, which Start provides.
		m_index++;
		m_index %= m_textList.Count;
		m_textList[m_index].GetComponent<TweenPosition>().duration = timeEclipse;
		m_textList[m_index].GetComponent<TweenAlpha>().duration = timeEclipse;
		m_textList[m_index].GetComponent<UILabel>().text = strText;
		m_textList[m_index].GetComponent<UILabel>().color =
			new Color(34.0f / 255.0f, 0, 4.0f / 255.0f, 255.0f / 255.0f);
		m_textList[m_index].GetComponent<UILabel>().fontSize = fontSize;
		// Rewinding both tweens before enabling them makes a slot that is still in flight start
		// over instead of continuing.
		m_textList[m_index].GetComponent<TweenAlpha>().ResetToBeginning();
		m_textList[m_index].GetComponent<TweenPosition>().ResetToBeginning();
		
		m_textList[m_index].GetComponent<TweenAlpha>().enabled = true;
		m_textList[m_index].GetComponent<TweenPosition>().enabled = true;
		m_textList[m_index].SetActive(true);
	}
	
	private int m_coinIndex;
	
	List<GameObject> m_textList = new List<GameObject>();
	List<GameObject> m_coinList = new List<GameObject>();
	public GameObject m_jump;
	public void ShowJumpCoin(int coins, float timeEclipse = 0.8f) {
		m_coinIndex++;
		m_coinIndex %= m_coinList.Count;
		// The coin's horizontal position follows the actor's lane: Left gives -13, Center 136,
		// Right 290, and any other position 0. Each coin rises from y -91 to y 50.
		var cont = Controller.instace.GetActorPosition();
		int offx = 0;
		if(cont == Controller.Position.Left) {
			offx = -13;
		} else if(cont == Controller.Position.Center) {
			offx = 136;
		} else if(cont == Controller.Position.Right) {
			offx = 290;
		}
		
		m_coinList[m_coinIndex].GetComponent<TweenPosition>().from =new Vector3(offx, -91, 0);
		m_coinList[m_coinIndex].GetComponent<TweenPosition>().to = new Vector3(offx, 50, 0);
		m_coinList[m_coinIndex].GetComponent<TweenAlpha>().ResetToBeginning();
		m_coinList[m_coinIndex].GetComponent<TweenPosition>().ResetToBeginning();
		
		m_coinList[m_coinIndex].GetComponent<TweenAlpha>().enabled = true;
		m_coinList[m_coinIndex].GetComponent<TweenPosition>().enabled = true;
		
		m_coinList[m_coinIndex].GetComponent<TweenPosition>().duration = timeEclipse;
		// The fade ends 0.1 s before the rise, e.g. 0.7 s against the default 0.8 s.
		m_coinList[m_coinIndex].GetComponent<TweenAlpha>().duration = timeEclipse - 0.1f;
		m_coinList[m_coinIndex].GetComponent<UILabel>().text = string.Format("{0}", coins);
		m_coinList[m_coinIndex].SetActive(true);
	}
}
