/*
 * Runs the actor carousel on the select-player screen. Arrow buttons or a horizontal drag start a
 * switch, and Update then fades the current actor out and a neighbour in before committing the new
 * index. Indices wrap over four actors. m_isChangeActor blocks new switches until the fade reaches
 * its commit point. At that point PlayerData's selected actor, the shown actors, the actor voice
 * and an open dress screen are updated.
 */
using UnityEngine;

public class UIPlayerList : MonoBehaviour {

	public GameObject m_btnLeft;
	public GameObject m_btnRight;
	public GameObject m_txtLeft;
	public GameObject m_txtRight;
	public GameObject m_changeEffect;
	public GameObject m_camera;

	/// <summary>
	/// Always 0 to 3; every step wraps modulo 4.
	/// </summary>
	public int m_curSelectActorIndex;

	public UIPlayerList instance;

	/// <summary>
	/// True moves to (index+1)%4, false to (index+3)%4.
	/// </summary>
	public bool isTurnRight;

	private bool m_isChangeActor = false;

	/// <summary>
	/// Fade levels of the outgoing and incoming actor. The else branch in Update resets them to 1
	/// and 0 whenever no switch is running.
	/// </summary>
	private float m_fromAlpha = 1;
	private float m_toAlpha = 0;
	
	public Vector2 m_mousePos;
	public bool activeInput = false;
	// Use this for initialization
	void Start () {
		UIEventListener.Get(m_btnLeft).onClick = OnSelect;
		UIEventListener.Get(m_btnRight).onClick = OnSelect;

		m_curSelectActorIndex = PlayerData.actor_index;
		PlayerData.SetSelectActor((ActorType)m_curSelectActorIndex);
		UIManage.instance.UpdateActor();
	}
	
	// Update is called once per frame
	void Update () {

		if(UIManage.instance && UIManage.instance.m_SelectPlayer.activeSelf){
			TouchInput();
		}

		// The outgoing actor fades fast (rate 10) and the incoming one slowly (rate 1). At 60 fps,
		// toAlpha gains about 1.7% of its remaining gap per frame and nears 0.3 after roughly 21
		// frames. The commit happens there, so toAlpha never approaches 1.
		if((Mathf.Abs(m_toAlpha - 1) > 0.01f) && (m_isChangeActor == true)){
			m_fromAlpha = Mathf.Lerp(m_fromAlpha, 0, 10*Time.deltaTime);
			m_toAlpha = Mathf.Lerp(m_toAlpha, 1, 1*Time.deltaTime);
			UIManage.instance.SetPlayerOpacity(m_curSelectActorIndex, m_fromAlpha);
			if(isTurnRight == true){
				UIManage.instance.SetPlayerOpacity( (m_curSelectActorIndex+1)%4, m_toAlpha);
			}else{
				// Adding 4 keeps the operand non-negative, so going back from index 0 gives 3
				// rather than -1.
				UIManage.instance.SetPlayerOpacity( (m_curSelectActorIndex+4-1)%4, m_toAlpha);
			}

			if(Mathf.Abs(m_toAlpha - 0.1f) <= 0.02f){
				// The window is 0.04 wide, so the effect may be restarted on two or three
				// consecutive frames.
				m_changeEffect.GetComponent<ParticleSystem>().Play();
			}
			if(Mathf.Abs(m_toAlpha - 0.3f) <= 0.02f){
				m_isChangeActor = false;
				if(isTurnRight == true){
					m_curSelectActorIndex = (m_curSelectActorIndex+1)%4;
				}else{
					m_curSelectActorIndex = (m_curSelectActorIndex+4-1)%4;
				}
				PlayerData.SetSelectActor((ActorType)m_curSelectActorIndex);
				UIManage.instance.UpdateActor();
				
				ActorSound.instance.PlayActorVoice(m_curSelectActorIndex);

				// The dress screen is refreshed only while it is visible.
				if(UIManage.instance.m_SelectDress.activeSelf == true){
					UIManage.instance.m_SelectDress.GetComponent<UISelectDress>().RefreshDressUI();
				}
			}
		}else{
			m_fromAlpha = 1;
			m_toAlpha = 0;
		}
	}

	public void UpdateActor()
	{
		ActorSaveData saveData = PlayerData.GetSelectActor();
		ActorAttribute attr = ActorData.GetAttributeByTypeAndLv(saveData.actorType, saveData.level);
		for(int i = 0; i < 4; i++){
			if(i != m_curSelectActorIndex){
				UIManage.instance.SetPlayerOpacity(i, 0);
			}else{
				UIManage.instance.SetPlayerOpacity(i, 1);
			}
		}

		// The left arrow names the (index+1)%4 actor, which matches the direction OnTurnLeft sets.
		// An arrow is hidden when its neighbour has no level-1 attribute.
		int leftIndex = (m_curSelectActorIndex+1)%4;
		ActorAttribute leftActor = ActorData.GetAttributeByTypeAndLv( (ActorType)leftIndex, 1);
		if(leftActor != null){
			m_txtLeft.GetComponent<UISprite>().spriteName = string.Format("text_arrow_{0}", leftActor.m_name);
			m_btnLeft.SetActive(true);
		}else{
			m_btnLeft.SetActive(false);
		}

		int rightIndex = (m_curSelectActorIndex+4-1)%4;
		ActorAttribute rightActor = ActorData.GetAttributeByTypeAndLv( (ActorType)rightIndex, 1);
		if(rightActor != null){
			m_txtRight.GetComponent<UISprite>().spriteName = string.Format("text_arrow_{0}", rightActor.m_name);
			m_btnRight.SetActive(true);
		}else{
			m_btnRight.SetActive(false);
		}
	}

	void OnSelect(GameObject obj)
	{
		if(m_btnLeft == obj){
			SoundManager.instance.PlayingSound("ok");
			OnTurnLeft();
		}else if(m_btnRight == obj){
			SoundManager.instance.PlayingSound("ok");
			OnTurnRight();
		}
	}

	void TouchInput()
	{
		//是否按下
		if(Input.GetMouseButtonDown(0)){
			//存储按下位置
			m_mousePos = Input.mousePosition;
			//保证在拖动的时候，只检测一次
			activeInput = true;
		}
		if(Input.GetMouseButton(0)){
			// Presses whose previous-frame position is in the bottom third of the screen are
			// ignored (Unity's y counts from the bottom). The return also skips updating
			// m_mousePos.
			if (m_mousePos.y <= Screen.height / 3) {
						return;
		}
			if(activeInput ){
				//mouse位置的变化,当放开鼠标后Input.mousePosition.x - mousePos.x值就会返回负数了
				if(Input.mousePosition.x - m_mousePos.x < -40){
					OnTurnRight();
					activeInput = false;
				}else if(Input.mousePosition.x - m_mousePos.x > 40){
					OnTurnLeft();
					activeInput = false;
				}

			}
		}
		//最后赋值
		m_mousePos = Input.mousePosition;
	}

	/// <summary>
	/// Ignored while a switch is running. It saves the current actor and refreshes both dress
	/// screens before the fade starts.
	/// </summary>
	void OnTurnLeft()
	{
		if(m_isChangeActor == true){
			return;
		}
		isTurnRight = true;
		PlayerData.SetSelectActor((ActorType)m_curSelectActorIndex);
		if(UIPlayerDress.instance != null){
			UIPlayerDress.instance.RefreshDressUI();
		}
		if(UISelectDress.instance != null){
			UISelectDress.instance.RefreshDressUI();
		}

		m_isChangeActor = true;
	}
	
	void OnTurnRight()
	{
		if(m_isChangeActor == true){
			return;
		}
		isTurnRight = false;
		PlayerData.SetSelectActor((ActorType)m_curSelectActorIndex);
		if(UIPlayerDress.instance != null){
			UIPlayerDress.instance.RefreshDressUI();
		}
		if(UISelectDress.instance != null){
			UISelectDress.instance.RefreshDressUI();
		}

		m_isChangeActor = true;
	}

	/// <summary>
	/// Jumps straight to actor 0 with no fade.
	/// </summary>
	public void ResetSelectActor()
	{
		m_curSelectActorIndex = 0;
		PlayerData.SetSelectActor((ActorType)m_curSelectActorIndex);
		UIManage.instance.UpdateActor();
	}

	public void SetActorDisplay()
	{
		UIManage.instance.UpdateActor();
	}

	public bool GetIsChangeActor()
	{
		return m_isChangeActor;
	}
}
