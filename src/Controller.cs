/*
 * The runner: reads the arrow keys and mouse swipes, changes lane (local x), jumps and rolls through
 * AnimationManager, runs the power-up timers, takes obstacle hits and handles death and revival.
 * It sits on the runner object (with AnimationManager, Animator and CharacterController), a child
 * of the PlayerForward object that carries it along the road.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(CharacterController))]
public class Controller : MonoBehaviour {
	public enum Position {
		Left,
		Middle,
		Right,
		Center = Middle
	}

	/// <summary>
	/// Values match GameGuide.GuideType's ShiftLeft..ShiftDown (1-4).
	/// </summary>
	public enum DirectionInput {
		None,
		Left,
		Right,
		Up,
		Down
	}

	public static Controller instace = null;

	public GameObject m_objRoadPoint;
	public float m_laneWidth = 2f;
	public float m_magnetRange = 8f;
	private float m_laneSpeed = 15f;
	private float m_jumpSpeed = 10f;
	private float m_gravity = 30f;
	private float m_flyHeight = 5f;
	private float m_flyRiseSpeed = 5f;
	// Shortest mouse drag, in pixels, that counts as a swipe.
	private float m_minSwipe = 30f;

	public bool isDead;
	public bool isFlying;
	public bool isSlantFly;
	public bool isItemJump;
	public bool isCrazying;
	public bool isRoll;
	[HideInInspector]
	public CharacterController characterController;
	/// <summary>
	/// Forward speed factor of flight and crazy mode; PlayerForward multiplies the run speed by it.
	/// </summary>
	public float m_speedRate = 1f;

	private AnimationManager m_anim;
	private Animator m_animator;
	private Position m_position = Position.Middle;
	private DirectionInput m_input = DirectionInput.None;
	private Vector3 m_touchStart;
	private bool m_isTouch;
	private float m_vy;
	private bool m_reliveShown;
	private float m_waitTime;
	private float m_protectTime;
	private float m_magnetTime;
	private float m_multiplyTime;
	private float m_crazyTime;
	private float m_crazyRate = 1f;
	private float m_flyTime;
	private float m_flyRate = 1f;

	void Awake () {
		instace = this;
		characterController = GetComponent<CharacterController>();
		m_anim = GetComponent<AnimationManager>();
		m_animator = GetComponent<Animator>();
	}

	void Update () {
		// The swipe of the last frame stays readable for one more frame, whichever of this and
		// GameGuide updates first.
		m_input = DirectionInput.None;
		if (isDead) {
			if (GameAttribute.gameAttribute.isRelive) {
				Relive();
			} else if (!m_reliveShown && m_anim.animationState == null) {
				// The Dead clip has ended and no guide spawn point took the runner back.
				m_reliveShown = true;
				UIPlayManage.instance.ShowRelive(true);
			}
			return;
		}
		if (GameAttribute.gameAttribute.IsPause()) {
			return;
		}
		float dt = Time.deltaTime;
		UpdateItems(dt);
		ReadInput();
		Move(dt);
		UpdateAnimation();
	}

	void ReadInput () {
		DirectionInput dir = DirectionInput.None;
		if (Input.GetKeyDown(KeyCode.LeftArrow)) {
			dir = DirectionInput.Left;
		} else if (Input.GetKeyDown(KeyCode.RightArrow)) {
			dir = DirectionInput.Right;
		} else if (Input.GetKeyDown(KeyCode.UpArrow)) {
			dir = DirectionInput.Up;
		} else if (Input.GetKeyDown(KeyCode.DownArrow)) {
			dir = DirectionInput.Down;
		}
		if (Input.GetMouseButtonDown(0)) {
			m_touchStart = Input.mousePosition;
			m_isTouch = true;
		}
		if (m_isTouch && Input.GetMouseButtonUp(0)) {
			m_isTouch = false;
			float dx = Input.mousePosition.x - m_touchStart.x;
			float dy = Input.mousePosition.y - m_touchStart.y;
			if (Math.Abs(dx) >= m_minSwipe || Math.Abs(dy) >= m_minSwipe) {
				if (Math.Abs(dx) > Math.Abs(dy)) {
					dir = dx < 0 ? DirectionInput.Left : DirectionInput.Right;
				} else {
					dir = dy > 0 ? DirectionInput.Up : DirectionInput.Down;
				}
			}
		}
		if (dir != DirectionInput.None) {
			DoInput(dir);
		}
	}

	void DoInput (DirectionInput dir) {
		m_input = dir;
		bool inAir = isFlying || isSlantFly || isItemJump;
		if (dir == DirectionInput.Left && m_position != Position.Left) {
			SetActorPosition(m_position - 1);
			if (!inAir) {
				m_anim.animationState = m_anim.TurnLeft;
			}
		} else if (dir == DirectionInput.Right && m_position != Position.Right) {
			SetActorPosition(m_position + 1);
			if (!inAir) {
				m_anim.animationState = m_anim.TurnRight;
			}
		} else if (dir == DirectionInput.Up && !inAir && characterController.isGrounded) {
			m_vy = m_jumpSpeed;
			m_anim.animationState = m_anim.Jump;
		} else if (dir == DirectionInput.Down && !inAir) {
			// Rolling in the air drops the runner quickly.
			if (!characterController.isGrounded) {
				m_vy = -m_jumpSpeed * 1.5f;
			}
			m_anim.animationState = m_anim.Roll;
		}
	}

	/// <summary>
	/// Slides toward the lane and moves up or down (jump, take-off, landing) through the
	/// CharacterController, which stops the runner on the ground.
	/// </summary>
	void Move (float dt) {
		Vector3 pos = transform.localPosition;
		float x = ((int)m_position - 1) * m_laneWidth;
		float step = m_laneSpeed * dt;
		float dx = Math.Abs(x - pos.x) <= step ? x - pos.x : (x > pos.x ? step : -step);
		float dy = 0;
		if (isSlantFly) {
			dy = Math.Min(m_flyRiseSpeed * dt, m_flyHeight - pos.y);
			if (pos.y + dy >= m_flyHeight) {
				isSlantFly = false;
				isFlying = true;
			}
		} else if (isFlying) {
			m_flyTime -= dt;
			if (m_flyTime <= 0) {
				isFlying = false;
				isItemJump = true;
			}
		} else if (isItemJump) {
			// The landing after a flight.
			dy = -m_flyRiseSpeed * dt;
		} else {
			m_vy -= m_gravity * dt;
			dy = m_vy * dt;
		}
		characterController.Move(new Vector3(dx, dy, 0));
		if (characterController.isGrounded) {
			m_vy = 0;
			if (isItemJump) {
				isItemJump = false;
				m_anim.animationState = isCrazying ? (AnimationManager.AnimationHandle)m_anim.Crazy : m_anim.Run;
			}
		}
	}

	/// <summary>
	/// The stand-in Animator has no transitions, so a finished one-shot clip (turn, roll, face)
	/// hands back to Run here, and a jump whose clip has started waits in JumpLoop to land.
	/// </summary>
	void UpdateAnimation () {
		if (m_anim.animationState != null || isFlying || isSlantFly || isItemJump) {
			return;
		}
		if (!characterController.isGrounded) {
			m_anim.animationState = m_anim.JumpLoop;
			return;
		}
		AnimatorStateInfo state = m_animator.GetCurrentAnimatorStateInfo(0);
		if (!isCrazying && !state.IsName("Run") && state.normalizedTime >= 1f) {
			m_anim.animationState = m_anim.Run;
		}
	}

	void UpdateItems (float dt) {
		if (m_waitTime > 0) {
			m_waitTime -= dt;
		}
		if (m_protectTime > 0) {
			m_protectTime -= dt;
		}
		if (m_magnetTime > 0) {
			m_magnetTime -= dt;
		}
		if (m_multiplyTime > 0) {
			m_multiplyTime -= dt;
		}
		if (isCrazying) {
			m_crazyTime -= dt;
			if (m_crazyTime <= 0) {
				isCrazying = false;
				if (!isFlying && !isSlantFly && !isItemJump) {
					m_anim.animationState = m_anim.Run;
				}
			}
		}
		float rate = 1f;
		if (isFlying || isSlantFly || isItemJump) {
			rate = m_flyRate;
		}
		if (isCrazying) {
			rate = Math.Max(rate, m_crazyRate);
		}
		m_speedRate = rate;
	}

	public bool IsMagnet () {
		return m_magnetTime > 0;
	}

	public bool IsMultiply () {
		return m_multiplyTime > 0;
	}

	/// <summary>
	/// The runner touched an obstacle. "ObstacleLow" is cleared by being in the air and
	/// "ObstacleHigh" by rolling; any other tag always hits. A hit costs one heart unless a
	/// shield, crazy mode, flight or the grace time after a (re)start protects the runner; the
	/// last heart kills.
	/// </summary>
	public void OnHit(string tag) {
		if (isDead || GameAttribute.gameAttribute.IsPause()) {
			return;
		}
		if (tag == "ObstacleLow" && !characterController.isGrounded || tag == "ObstacleHigh" && isRoll) {
			return;
		}
		if (m_waitTime > 0 || m_protectTime > 0 || isCrazying || isFlying || isSlantFly || isItemJump) {
			return;
		}
		GameAttribute.gameAttribute.life -= 1;
		if (GameAttribute.gameAttribute.life <= 0) {
			Dead();
		}
	}

	void Dead () {
		GameAttribute ga = GameAttribute.gameAttribute;
		isDead = true;
		m_reliveShown = false;
		ga.life = 0;
		isFlying = isSlantFly = isItemJump = isCrazying = false;
		m_protectTime = m_magnetTime = m_multiplyTime = 0;
		m_speedRate = 1f;
		m_vy = 0;
		characterController.Move(new Vector3(0, -transform.localPosition.y, 0));
		PlayerForward.instance.StopMove();
		PlayerData.m_curDeathNum++;
		ga.SettleAdd();
		if (ga.newHandBirth != null) {
			// In the guide the runner comes back where it fell.
			ga.newHandBirth.localPosition = new Vector3(((int)m_position - 1) * m_laneWidth, 0, PlayerForward.instance.transform.position.z);
		}
		m_anim.animationState = m_anim.Dead;
	}

	void Relive () {
		GameAttribute.gameAttribute.isRelive = false;
		UIPlayManage.instance.ShowPlay(true);
		GameAttribute.gameAttribute.Resume();
		PlayerForward.instance.Resume();
		m_anim.animationState = m_anim.Run;
		WaitStart();
	}

	/// <summary>
	/// Back on the road after a death: alive again, with a short time in which hits do no harm.
	/// </summary>
	public void WaitStart () {
		isDead = false;
		m_waitTime = 2f;
	}

	public void SetActorPosition(Position pos) {
		m_position = pos;
	}

	public Position GetActorPosition() {
		return m_position;
	}

	public bool IsRightDirection(DirectionInput dir) {
		return m_input == dir;
	}

	/// <summary>
	/// Takes off, flies for time seconds at speedRate times the run speed, then lands.
	/// </summary>
	public void Flying(float time, float speedRate) {
		if (isDead) {
			return;
		}
		m_flyTime = time;
		m_flyRate = speedRate;
		isSlantFly = !isFlying;
		isItemJump = false;
		m_vy = 0;
		m_anim.animationState = m_anim.Fly;
		GameAttribute.gameAttribute.AddItemUse(ItemType.Item_Type_Fly);
	}

	public void Magnet(float time) {
		m_magnetTime = time;
		UseItemManage.instance.AddUseItem(ItemType.Item_Type_MagnetRange);
		GameAttribute.gameAttribute.AddItemUse(ItemType.Item_Type_Magnet);
	}

	public void Protect(float time) {
		m_protectTime = time;
		UseItemManage.instance.AddUseItem(ItemType.Item_Type_Shield);
		GameAttribute.gameAttribute.AddItemUse(ItemType.Item_Type_Shield);
	}

	public void Multiply(float time) {
		m_multiplyTime = time;
		UseItemManage.instance.AddUseItem(ItemType.Item_Type_Double);
		GameAttribute.gameAttribute.AddItemUse(ItemType.Item_Type_Double);
	}

	/// <summary>
	/// Crazy mode: unhurt by obstacles for time seconds at speedRate times the run speed.
	/// </summary>
	public void Crazying(float time, float speedRate) {
		m_crazyTime = time;
		m_crazyRate = speedRate;
		isCrazying = true;
		m_anim.animationState = m_anim.Crazy;
		UseItemManage.instance.AddUseItem(ItemType.Item_Type_Crazy);
		GameAttribute.gameAttribute.AddItemUse(ItemType.Item_Type_Crazy);
	}
}
