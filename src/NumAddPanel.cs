/*
 * Reveals a "before and after" number row in steps using TweenAlpha fades. Calling StartEffect,
 * SetTitleFinish, SetNum1Finsh and SetArrowFinsh in that order shows the title, first number,
 * arrow, then second number with its effect. ClearEffect hides all of them so the panel can play
 * again.
 */
using UnityEngine;
using Umeng;

public class NumAddPanel : MonoBehaviour 
{
	public UILabel m_title;
	public UILabel m_num1;
	public UILabel m_num2;

	public GameObject m_arrow;
	public GameObject m_effect;

	bool isTitle = false;
	bool isNum1 = false;
	bool isNum2 = false;
	bool isNum3 = false;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void SetNum(string num1,string num2)
	{
		m_num1.text = num1;
		m_num2.text = num2;
	}

	public void SetTitle(string title)
	{
		m_title.text = title;
	}

	public void StartEffect()
	{
		// ResetToBeginning restarts the fade from its start value even if it ran before.
		m_title.GetComponent<TweenAlpha>().ResetToBeginning();
		m_title.GetComponent<TweenAlpha>().duration = 0.2f;
		m_title.GetComponent<TweenAlpha>().enabled = true;
		m_title.gameObject.SetActive(true);
	}
	
	public void SetTitleFinish()
	{
		m_num1.GetComponent<TweenAlpha>().ResetToBeginning();
		m_num1.GetComponent<TweenAlpha>().duration = 0.2f;
		m_num1.GetComponent<TweenAlpha>().enabled = true;
		m_num1.gameObject.SetActive(true);
	}
	public void SetNum1Finsh()
	{
		m_arrow.GetComponent<TweenAlpha>().ResetToBeginning();
		m_arrow.GetComponent<TweenAlpha>().duration = 0.2f;
		m_arrow.GetComponent<TweenAlpha>().enabled = true;
		m_arrow.gameObject.SetActive(true);
	}

	public void SetArrowFinsh()
	{
		m_num2.GetComponent<TweenAlpha>().ResetToBeginning();
		// The final number fades over 1 second instead of 0.2.
		m_num2.GetComponent<TweenAlpha>().duration = 1.0f;
		m_num2.GetComponent<TweenAlpha>().enabled = true;
		m_num2.gameObject.SetActive(true);

		m_effect.SetActive(true);

	}

	public void ClearEffect()
	{
		m_arrow.SetActive(false);
		m_title.gameObject.SetActive(false);
		m_num1.gameObject.SetActive(false);
		m_num2.gameObject.SetActive(false);
		
		m_effect.SetActive(false);
	}
}
