/*
 * Plays sound effects through four pooled AudioSources and a separate voice-over source, reading
 * the effects volume from the SFXVolume pref on every play. Play takes the first idle source in
 * order 1 to 4 and drops the request without notice when all four are busy. A voice request that
 * arrives while another line is playing is retried after the current clip's length, unless the
 * player's game state is then paused, reviving or over.
 */
using UnityEngine;
using System.Collections;

public class SoundHandler : MonoBehaviour
{
	#region Fields

	public AudioSource audio1;
	public AudioSource audio2;
	public AudioSource audio3;
	public AudioSource audio4;
	public AudioSource m_voiceOver;

	private string VoiceOverFilePath;
	/// <summary>
	/// Shared by all instances and reloaded from PlayerPrefs on every play, so a value assigned by
	/// SetSFXVolume lasts only until the next read.
	/// </summary>
	public static float audioVolume = 1;
	public static float volumeRatio;

	#endregion

	#region Unity

	void Awake()
	{

	}

	public void PlayVoice(string SoundFilePath)
	{								
		if (!m_voiceOver.isPlaying)
		{ 
			audioVolume = GetSFXVolume();
			m_voiceOver.clip = Resources.Load(SoundFilePath) as AudioClip;
			m_voiceOver.volume = audioVolume;
			m_voiceOver.Play();
		}
		else
		{
			// Only the latest pending path is kept, so a newer request replaces an older one, but
			// every such call still starts its own delayed retry.
			VoiceOverFilePath = SoundFilePath;
			StartCoroutine("NextPlay", m_voiceOver.clip.length);
		}
	}

	/// <summary>
	/// Waits for the clip's length and then calls PlayVoice again, which queues once more if the
	/// source is still busy.
	/// </summary>
	private IEnumerator NextPlay(float val){
		yield return new WaitForSeconds(val);			
		PlayerMotor player_motor = GameController.m_playerRef;			
		if(player_motor.gameSate != GameState.PAUSE && player_motor.gameSate != GameState.REVIVE && player_motor.gameSate != GameState.GAMEOVER){
			PlayVoice(VoiceOverFilePath);				
		}
		yield return 0;
	}

	public void Play(string SoundFilePath)
	{						
		audioVolume = GetSFXVolume();			
		Play(SoundFilePath, false);
	}

	public void Play(string SoundFilePath, bool isLoop)
	{									
		audioVolume = GetSFXVolume();
		if (!audio1.isPlaying)
		{
			audio1.clip = Resources.Load(SoundFilePath) as AudioClip;
			audio1.loop = isLoop;
			audio1.volume = audioVolume;
			audio1.Play();
		}
		else if (!audio2.isPlaying)
		{
			audio2.clip = Resources.Load(SoundFilePath) as AudioClip;
			audio2.loop = isLoop;
			audio2.volume = audioVolume;
			audio2.Play();
		}
		else if (!audio3.isPlaying)
		{
			audio3.clip = Resources.Load(SoundFilePath) as AudioClip;
			audio3.loop = isLoop;
			audio3.volume = audioVolume;
			audio3.Play();
		}
		else if (!audio4.isPlaying)
		{
			audio4.clip = Resources.Load(SoundFilePath) as AudioClip;
			audio4.loop = isLoop;
			audio4.volume = audioVolume;
			audio4.Play();
		}
	}

	void Update(){

	}

	/// <summary>
	/// Compares against the clip's asset name, not the Resources path passed to Play, and stops
	/// every pooled source that matches.
	/// </summary>
	public void Stop(string _name)
	{			
		if (audio1.isPlaying && audio1.clip.name.Equals(_name))
		{
			audio1.Stop();
		}
		if (audio2.isPlaying && audio2.clip.name.Equals(_name))
		{
			audio2.Stop();
		}					
		if (audio3.isPlaying && audio3.clip.name.Equals(_name))
		{
			audio3.Stop();
		}
		if (audio4.isPlaying && audio4.clip.name.Equals(_name))
		{
			audio4.Stop();
		}
	}

	/// <summary>
	/// Pauses rather than stops, so playback position is kept, and includes the voice-over source.
	/// </summary>
	public void PauseAllSfx()
	{			
		if (audio1.isPlaying)
		{
			audio1.Pause();
		}
		if (audio2.isPlaying)
		{
			audio2.Pause();
		}					
		if (audio3.isPlaying)
		{
			audio3.Pause();
		}
		if (audio4.isPlaying)
		{
			audio4.Pause();
		}
		if (m_voiceOver.isPlaying)
		{
			m_voiceOver.Pause();
		}
	}

	public void SetSFXVolume(float Volume)
	{
		audioVolume = Volume;
		PlayerPrefs.SetFloat("SFXVolume", Volume);
	}

	/// <summary>
	/// Returns 0 when SFXVolume was never saved, unlike SoundManager, which defaults to 1.
	/// </summary>
	public float GetSFXVolume()
	{
		return PlayerPrefs.GetFloat("SFXVolume");
	}

	public void StopAll()
	{
		if (audio1.isPlaying)
		{
			audio1.Stop();
		}
		if (audio2.isPlaying)
		{
			audio2.Stop();
		}					
		if (audio3.isPlaying)
		{
			audio3.Stop();
		}
		if (audio4.isPlaying)
		{
			audio4.Stop();
		}
		if (m_voiceOver.isPlaying)
		{
			m_voiceOver.Stop();
		}
	}

	#endregion

	public static void SetVolume(float _volume){
		volumeRatio = _volume;
	}
}
