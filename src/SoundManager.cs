/*
 * Plays background music on this object's own AudioSource and a separate button click source,
 * keeping the music and effects volumes in PlayerPrefs. Awake sets both volumes to 1 on the first
 * launch and looks up the ButtonSFX object. The play helpers read the stored volume on each call.
 * Pausing mutes every playing source under the Sound object, and resuming restores them.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour 
{
	
	int CurrentTrackNumber = 0;
	public AudioSource buttonSfx;
	AudioSource[] audioSourceSound;
	bool[] isPlaying;	

	void Awake()
	{
		// This runs before the first-boot defaults are written, but GetMusicVolume's default of 1
		// gives the same value on a first launch.
		audio.volume = GetMusicVolume();
		// firstVolumeBoot records that the defaults were written, so later launches keep the
		// player's settings.
		if(PlayerPrefs.GetInt("firstVolumeBoot") != 1)
		{	
			PlayerPrefs.SetFloat("SFXVolume",1);
			PlayerPrefs.SetFloat("MusicVolume",1);
			PlayerPrefs.SetInt("firstVolumeBoot",1);
		}
		buttonSfx = GameObject.Find("ButtonSFX").GetComponent<AudioSource>();
	}
	public void PlayBG(string BGFilePath,bool isLoop)
	{
		audio.volume = GetMusicVolume();		
		// Any non-zero stored music volume is replaced by 0.8, so a stored 0.3 plays at 0.8 and
		// only 0 stays silent.
		if(audio.volume > 0)audio.volume = 0.8f;
		AudioClip MyClip = Resources.Load(BGFilePath) as AudioClip;
		audio.clip = MyClip;		
		audio.loop = isLoop;
		audio.Play();
	}
	public void StopBG()
	{
		if(audio != null){		
			audio.Stop();
		}
	}
	public void PlayAudioSourceMusic(AudioSource a_audioSource,bool isLoop)
	{
		a_audioSource.volume = GetMusicVolume();		
		a_audioSource.loop = isLoop;
		a_audioSource.Play();
	}
	public void StopAudioSourceMusic(AudioSource a_audioSource)
	{
		if(a_audioSource != null){		
			a_audioSource.Stop();
		}
	}
	public void PlayAudioSourceSFX(AudioSource a_audioSource,bool isLoop)
	{
		a_audioSource.volume = GetSFXVolume();		
		a_audioSource.loop = isLoop;
		a_audioSource.Play();
	}
	public void StopAudioSourceSFX(AudioSource a_audioSource)
	{
		if(a_audioSource != null){		
			a_audioSource.Stop();
		}
	}
	public void PlaySFX()
	{
		buttonSfx.volume = GetSFXVolume();
		buttonSfx.Play();
	}
	public void SetMusicVolume(float Volume)
	{
		PlayerPrefs.SetFloat("MusicVolume",Volume);
		PlayerPrefs.Save();
		audio.volume = Volume;
	}
	public  float GetMusicVolume()
	{
		return PlayerPrefs.GetFloat("MusicVolume", 1.0f); 
	}
	public  void SetSFXVolume(float Volume)
	{
		PlayerPrefs.SetFloat("SFXVolume",Volume);
		PlayerPrefs.Save();		
		buttonSfx.volume = GetSFXVolume();
	}
	public float GetSFXVolume()
	{
		return PlayerPrefs.GetFloat("SFXVolume", 1.0f);
	}

	public void PauseAudioSourceMusic()
	{
		audio.Pause();
		
		// The Sound children are found here and cached in audioSourceSound, so
		// ResumeAudioSourceMusic must only run after this pause.
		audioSourceSound = GameObject.Find("Sound").GetComponentsInChildren<AudioSource>();
		for (int i = 0; i < audioSourceSound.Length; i ++) 
		{			
			if(audioSourceSound[i].isPlaying)
			{	
				// Muted rather than paused, so these sources keep playing silently.
				audioSourceSound[i].volume=0;
			}
		}
	}
	public void ResumeAudioSourceMusic()
	{
		audio.Play();
		// Every cached source gets the music volume back, including those that were idle or used
		// the effects volume before the pause.
		for (int i = 0; i < audioSourceSound.Length; i ++) 
		{
			audioSourceSound[i].volume=GetMusicVolume();
		}
	}
}
