/*
 * Sets music volume to full when the toggle turns on, and to zero when it turns off.
 */
using UnityEngine;

public class MusicOnOff : MonoBehaviour
{
	private void Start()
	{
	}
	
	private void OnEnable()
	{
	}
	
	private void Update()
	{
	}
	
	public void OnToggle(bool toggle)
	{
		if (toggle)
		{
			GameManager.m_SoundManager.SetMusicVolume(1f);
		}
		else
		{
			GameManager.m_SoundManager.SetMusicVolume(0f);
		}
	}
}
