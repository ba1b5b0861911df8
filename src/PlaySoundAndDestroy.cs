/*
 * Adds an AudioSource to its object, plays one clip, and removes the source and itself once the
 * clip's length has passed.
 */
using System;
using UnityEngine;

public class PlaySoundAndDestroy : MonoBehaviour
{
	private AudioClip m_soundToPlay;

	private AudioSource m_audioSource;
	
	public void Initialize(AudioClip a_clip)
	{
		this.m_audioSource = base.gameObject.AddComponent<AudioSource>();
		this.m_audioSource.rolloffMode = AudioRolloffMode.Logarithmic;
		this.m_soundToPlay = a_clip;
		this.playSound();
	}
	
	public void Initialize(AudioClip a_clip, bool isVisible)
	{
		if (!isVisible)
		{
			// Only the renderer is disabled; the object stays active, so the sound still plays.
			base.gameObject.renderer.enabled = false;
		}
		this.m_audioSource = base.gameObject.AddComponent<AudioSource>();
		this.m_audioSource.rolloffMode = AudioRolloffMode.Logarithmic;
		this.m_soundToPlay = a_clip;
		this.playSound();
	}
	
	private void playSound()
	{
		this.m_audioSource.clip = this.m_soundToPlay;
		this.m_audioSource.Play();
		// The delay equals the clip length in seconds, and a null clip throws here.
		base.Invoke("handleEnd", this.m_audioSource.clip.length);
	}
	
	private void handleEnd()
	{
		UnityEngine.Object.Destroy(this.m_audioSource);
		UnityEngine.Object.Destroy(this);
	}
}
