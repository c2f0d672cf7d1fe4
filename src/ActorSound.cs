/*
 * Plays a random voice clip for one of four roles through one audio source, which is muted or
 * unmuted every frame from the player's audio setting.
 */
using UnityEngine;
using System.Collections.Generic;

public class ActorSound : MonoBehaviour 
{
	public static ActorSound instance;
	public AudioSource m_audioSource;
	
	public List<ActorVoice> sound_list;
	void Start () 
	{
		instance=this;
	}
	
	void Update () 
	{
		m_audioSource.mute =(PlayerData.audio_on == true)? false:true;
	}
	
	
	public void PlayActorVoice(int roleIndex)
	{
		// Only role indices 0 to 3 pass.
		if(roleIndex>=4||roleIndex<0)
			return;
		if(sound_list[roleIndex].audioClip.Count<=0){
			return;
		}
		
		// The integer Range excludes its upper bound, so with 3 clips i is 0, 1 or 2.
		int i = UnityEngine.Random.Range(0, sound_list[roleIndex].audioClip.Count);
		if(i<sound_list[roleIndex].audioClip.Count){
			m_audioSource.clip = sound_list[roleIndex].audioClip[i];
			m_audioSource.Play();
			
		}
		
	}
	
	[System.Serializable]
	public class ActorVoice
	{
		public List<AudioClip> audioClip;
	}
	
}
