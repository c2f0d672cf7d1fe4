/*
 * Drives the runner's body Animator every frame and copies each state change and playback speed to
 * the optional hat and clothes Animators, plus an aircraft object while flying. Callers change
 * behaviour by assigning one of the public methods to animationState, which Update invokes every
 * frame. One-shot methods such as Jump or Fly clear it after starting their clip, while Roll, Dead
 * and JumpLoop keep running until their own exit condition. Update also scales the run speed to
 * the current game speed, shows or hides the aircraft, and after four seconds of running switches
 * two characters to a face animation.
 */
using UnityEngine;

public class AnimationManager : MonoBehaviour
{
	
	/// <summary>
	/// Pairs a clip with a playback speed multiplier that can be edited in the Inspector.
	/// </summary>
	[System.Serializable]
	public class AnimationSet {
		public AnimationClip animation;
		public float speedAnimation = 1;
	};
	
	public AnimationSet run;
    public AnimationSet turnLeft;
	public AnimationSet turnRight;
	public AnimationSet jumpUp;
	public AnimationSet jumpLoop;
	public AnimationSet jumpDown;
	public AnimationSet roll;
	public AnimationSet dead;
	
	public delegate void AnimationHandle ();
	
	/// <summary>
	/// Per-frame state callback. When it is null, no per-frame animation logic runs; Start sets it
	/// to Run.
	/// </summary>
	public AnimationHandle animationState ;
	
	Controller controller;
	
	/// <summary>
	/// The last computed run playback speed. ResumeAnimation restores it after StopAnimation has
	/// set every animator to 0.
	/// </summary>
	float speed_Run ;
	/// <summary>
	/// Game speed captured in Start. Run speed is the current game speed divided by this value,
	/// times run.speedAnimation. For example, a speed of 15 with a starting speed of 10 and a
	/// multiplier of 1 plays at 1.5x.
	/// </summary>
	float default_Speed_Run;
	Animator animator;
	[HideInInspector]
	public Animator hatAnimator;

	[HideInInspector]
	public Animator clothsAnimator;
	[HideInInspector]
	public GameObject aircraftObj;
	/// <summary>
	/// Seconds spent in the Run state at non-zero speed. It resets while flying and when the face
	/// animation starts.
	/// </summary>
	[HideInInspector]
	public float m_runTime;
	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start () {

		animator = transform.GetComponent<Animator>();
		controller = this.GetComponent<Controller>();

		default_Speed_Run = GameAttribute.gameAttribute.speed;
		animationState = Run;
	}
	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update () {
		if(animationState != null){
			animationState();
		}

		// Every animator gets the same isCrazy flag each frame. The flag is false when there is no
		// Controller instance.
		animator.SetBool("isCrazy",Controller.instace != null ? Controller.instace.isCrazying : false);
		if (hatAnimator != null) {
			hatAnimator.SetBool ("isCrazy", Controller.instace != null ? Controller.instace.isCrazying : false);
		}
		if (clothsAnimator != null) {
			clothsAnimator.SetBool ("isCrazy", Controller.instace != null ? Controller.instace.isCrazying : false);
		}
		// The layer-0 state decides the rest of the frame. Flying keeps all animators at run speed
		// unless paused, and the aircraft shown; any other state hides the aircraft.
		AnimatorStateInfo state = animator.GetCurrentAnimatorStateInfo(0);
		if (state.IsName ("Fly")) {
			Controller.instace.isRoll = false;
			// A speed of 0 means StopAnimation has paused the character, as in Run below.
			if(animator.speed > 0) {
				speed_Run = GameAttribute.gameAttribute.speed/default_Speed_Run * run.speedAnimation;
				animator.speed = speed_Run;
				if(hatAnimator != null) {
					hatAnimator.speed = speed_Run;
				}
				if(clothsAnimator != null) {
					clothsAnimator.speed = speed_Run;
				}
			}
			m_runTime = 0;
			if(aircraftObj != null && !aircraftObj.activeSelf){
				aircraftObj.SetActive(true);
				aircraftObj.GetComponent<Animator>().Play("Fly");
			}
		}else {
			if(aircraftObj != null){
				aircraftObj.SetActive(false);
			}
			if (state.IsName ("Run")) {

				// A speed of 0 means StopAnimation has paused the character, so neither the timer
				// nor the speed update runs while paused.
				if(animator.speed > 0)
				{
					if(Controller.instace)
					{
						Controller.instace.isRoll = false;
					}
					m_runTime+=Time.deltaTime;
					// After 4 seconds of running, only Tiger and Titi switch to RunFace, and their
					// timer starts again from 0.
					if(m_runTime >= 4){
						if(PlayerData.GetCurUseActor() == ActorType.Actor_Type_Tiger || PlayerData.GetCurUseActor() == ActorType.Actor_Type_Titi){
							animationState = this.RunFace;
							m_runTime = 0;

						}
					}
					speed_Run = GameAttribute.gameAttribute.speed/default_Speed_Run * run.speedAnimation;
					animator.speed = speed_Run;
					if(hatAnimator != null) {
						 hatAnimator.speed = speed_Run;
					}
					if(clothsAnimator != null) {
						clothsAnimator.speed = speed_Run;
					}
				}
			}
		}
	}
	
	public bool GetAnimatorState(string name){
        return animator.GetCurrentAnimatorStateInfo(0).IsName(name);
	}
	
	/// <summary>
	/// Runs every frame while it is the callback, so the run playback speed keeps tracking changes
	/// in game speed.
	/// </summary>
	public void Run(){
		speed_Run = GameAttribute.gameAttribute.speed/default_Speed_Run * run.speedAnimation;
		
		animator.Play( "Run");
		animator.speed = speed_Run;
		if(hatAnimator != null) {
			hatAnimator.Play("Run");
			hatAnimator.speed = speed_Run;
		}
		if(clothsAnimator != null) {
			clothsAnimator.Play("Run");
			clothsAnimator.speed = speed_Run;
		}
	}

	/// <summary>
	/// Plays the face clip once and clears the callback. Because the state is then named RunFace
	/// rather than Run, Update's Run branch stops adjusting speed and counting m_runTime.
	/// </summary>
	public void RunFace(){
		speed_Run = GameAttribute.gameAttribute.speed/default_Speed_Run * run.speedAnimation;

		animator.Play("RunFace");
		animator.speed = speed_Run;
		if(hatAnimator != null) 
		{
			hatAnimator.Play("RunFace");
			hatAnimator.speed = speed_Run;
		}
		if(clothsAnimator != null) 
		{
			clothsAnimator.Play("RunFace");
			clothsAnimator.speed = speed_Run;
		}
		animationState = null;
	}
	
	/// <summary>
	/// Jump always plays at speed 1, whatever the game speed, and ends any roll.
	/// </summary>
	public void Jump() {
		animator.Play( "Jump");
		if(hatAnimator != null) 
		{
			hatAnimator.Play("Jump");
		}
		if(clothsAnimator != null) 
		{
			clothsAnimator.Play("Jump");
		}
		animator.speed = 1;
		if(hatAnimator != null) 
		{
			hatAnimator.speed = 1;
		}
		if(clothsAnimator != null) 
		{
			clothsAnimator.speed = 1;
		}
		controller.isRoll = false;
		AnimatorStateInfo state = animator.GetCurrentAnimatorStateInfo(0);
		animationState = null;
	}
	public void JumpSecond() {
		animator.Play( "Jump");
		if(hatAnimator != null) 
		{
			hatAnimator.Play("Jump");
		}
		if(clothsAnimator != null) 
		{
			clothsAnimator.Play("Jump");
		}
		animationState = null;
		AnimatorStateInfo state = animator.GetCurrentAnimatorStateInfo(0);
	}
	
	/// <summary>
	/// Stays assigned until the CharacterController reports it is grounded, then hands control back
	/// to Run.
	/// </summary>
	public void JumpLoop() {
		if (controller.characterController.isGrounded) {
			animationState = Run;
		}
	}

	public void TurnLeft(){
        // Turning is ignored during a roll, but the callback is cleared in either case.
        if (!controller.isRoll)
        {
            // If the character is already in Jumpleft, the clip restarts from time 0, so a second
            // turn replays it instead of continuing.
            if (animator.GetCurrentAnimatorStateInfo(0).IsName("Jumpleft"))
            {
                animator.Play("Jumpleft", 0, 0.0f);
                if (hatAnimator != null)
                {
                    hatAnimator.Play("Jumpleft", 0, 0.0f);
                }
                if (clothsAnimator != null)
                {
                    clothsAnimator.Play("Jumpleft", 0, 0.0f);
                }
            }
            animator.Play("Jumpleft");
            animator.speed = turnLeft.speedAnimation;
            if (hatAnimator != null)
            {
                hatAnimator.Play("Jumpleft");
                hatAnimator.speed = turnLeft.speedAnimation;
            }
            if (clothsAnimator != null)
            {
                clothsAnimator.Play("Jumpleft");
                clothsAnimator.speed = turnLeft.speedAnimation;
            }
        }
        animationState = null;
	}

	public void TurnRight(){
        if (!controller.isRoll)
        {
            if (animator.GetCurrentAnimatorStateInfo(0).IsName("Jumpright"))
            {
                animator.Play("Jumpright", 0, 0.0f);
                if (hatAnimator != null)
                {
                    hatAnimator.Play("Jumpright", 0, 0.0f);
                }
                if (clothsAnimator != null)
                {
                    clothsAnimator.Play("Jumpright", 0, 0.0f);
                }
            }
            if (hatAnimator != null)
            {
                hatAnimator.Play("Jumpright");
                hatAnimator.speed = turnRight.speedAnimation;
            }
            if (clothsAnimator != null)
            {
                clothsAnimator.Play("Jumpright");
                clothsAnimator.speed = turnRight.speedAnimation;
            }
            animator.Play("Jumpright");
            animator.speed = turnRight.speedAnimation;
            animationState = null;
        }
        animationState = null;
	}
	
	/// <summary>
	/// Runs every frame while assigned. The first call starts the Roll clip and keeps isRoll set.
	/// Once Roll is more than 95% through, isRoll and the callback are cleared.
	/// </summary>
	public void Roll(){
		AnimatorStateInfo state = animator.GetCurrentAnimatorStateInfo(0);
		controller.isRoll = true;
		if (state.IsName("Roll") && state.normalizedTime > 0.95f) {
			controller.isRoll = false;
            animationState = null;
		}else
		{
			animator.Play( "Roll");
			if(hatAnimator != null) 
			{
				hatAnimator.Play("Roll");
			}
			if(clothsAnimator != null) 
			{
				clothsAnimator.Play("Roll");
			}
            animationState = Roll;
		}
	}
	
	/// <summary>
	/// Runs every frame until Dead is more than 95% through. At that point, only if newHandBirth is
	/// set, it restores life to 1, moves the character to that spawn point and returns to Run.
	/// </summary>
	public void Dead(){
		AnimatorStateInfo state = animator.GetCurrentAnimatorStateInfo(0);
		if (state.IsName("Dead") && state.normalizedTime > 0.95f) {
			animationState = null;
			if(GameAttribute.gameAttribute.newHandBirth != null)
			{
				GameAttribute.gameAttribute.life = 1f;
				// The road point is reparented under the spawn point's parent so it can take the
				// spawn's local z. PlayerForward is then moved to it before the road point goes
				// back under the controller.
				Controller.instace.m_objRoadPoint.transform.parent = GameAttribute.gameAttribute.newHandBirth.parent;
				Controller.instace.m_objRoadPoint.transform.localPosition = new Vector3(0,0, GameAttribute.gameAttribute.newHandBirth.localPosition.z);
				PlayerForward.instance.SetPosition(Controller.instace.m_objRoadPoint.transform);
				Controller.instace.m_objRoadPoint.transform.parent = Controller.instace.transform;
				float x = GameAttribute.gameAttribute.newHandBirth.localPosition.x;
				Controller.instace.transform.localPosition = new Vector3(x,0,0);
				// The lane comes from the spawn's x: x ≤ -1 is Left, x ≥ 1 is Right, anything else
				// is Middle. For example, -1.5 gives Left and 0.4 gives Middle.
				if(x <= -1){
					Controller.instace.SetActorPosition(Controller.Position.Left);
				}else if(x >= 1){
					Controller.instace.SetActorPosition(Controller.Position.Right);
				}else{
					Controller.instace.SetActorPosition(Controller.Position.Middle);
				}
				PlayerForward.instance.Resume();
				Controller.instace.WaitStart();
				
				animationState = Run;
			}
			
		}else {
			animator.Play( "Dead");
			if(hatAnimator != null) 
			{
				hatAnimator.Play("Dead");
			}
			if(clothsAnimator != null) 
			{
				clothsAnimator.Play("Dead");
			}
		}
	}
	
	/// <summary>
	/// Only when the aircraft was hidden is it shown, its skinned materials set to alpha 1 and its
	/// Fly clip played. The alpha step is skipped when this object's name contains
	/// turntable_yojojo.
	/// </summary>
	public void Fly(){
		animator.Play( "Fly");
		if(aircraftObj != null && !aircraftObj.activeSelf){
			aircraftObj.SetActive(true);
			if(!this.gameObject.name.Contains("turntable_yojojo"))
			{
				SkinnedMeshRenderer[] skms = aircraftObj.GetComponentsInChildren<SkinnedMeshRenderer>();
				for(int i=0; i<skms.Length; i++)
				{
					if(skms[i] != null && skms[i].material != null)
					{
						Color c = skms[i].material.color;
						c.a = 1;
						skms[i].material.color = c;
					}
				}
			}
			aircraftObj.GetComponent<Animator>().Play("Fly");
		}
		if(hatAnimator != null) 
		{
			hatAnimator.Play("Fly");
		
		}
		if(clothsAnimator != null) 
		{
			clothsAnimator.Play("Fly");
		
		}
		
		animationState = null;
	}
	
	public void Crazy(){

		animator.Play("Crazy");
		if(hatAnimator != null) 
		{
			hatAnimator.Play("Crazy");
		}
		if(clothsAnimator != null) 
		{
			clothsAnimator.Play("Crazy");
		}
		
		animationState = null;
	}
	
	/// <summary>
	/// Freezes all animators and clears the callback. Update then leaves the Run speed alone,
	/// because animator.speed stays 0 until ResumeAnimation restores speed_Run.
	/// </summary>
	public void StopAnimation()
	{
		animator.speed = 0;
		if(hatAnimator != null) 
		{
			hatAnimator.speed = 0;
		}
		if(clothsAnimator != null) 
		{
			clothsAnimator.speed = 0;
		}
		animationState = null;
	}
	
	/// <summary>
	/// Restores the speeds but not the callback. Update's Run-state check takes over again once the
	/// speed is above zero.
	/// </summary>
	public void ResumeAnimation()
	{
		animator.speed = speed_Run;
		if(hatAnimator != null) 
		{
			hatAnimator.speed = speed_Run;
		}
		if(clothsAnimator != null) 
		{
			clothsAnimator.speed = speed_Run;
		}
	}
}
