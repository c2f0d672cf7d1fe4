/*
 * Drives a box-opening animation. Speed 0 freezes it, Open plays "BoxOpen" normally, and
 * SetAnimationFrame jumps to a normalized time and holds there, e.g. 0.5 shows the halfway pose.
 */
using UnityEngine;

public class BoxAniManage : MonoBehaviour
{
    private Animator animator;
    // Use this for initialization
    void Start()
    {
        animator = transform.GetComponent<Animator>();
        animator.speed = 0;
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Idle()
    {
        animator.speed = 0;
    }

    public void Open()
    {
        animator.speed = 1.0f;
        animator.Play("BoxOpen");
    }

    public void SetAnimationFrame(float normalizedTime)
    {
        animator.speed = 0;
        animator.Play("BoxOpen", 0, normalizedTime);
    }
}
