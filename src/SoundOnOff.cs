/*
 * Maps a UI toggle to full or zero effects volume through GameManager's sound manager.
 */
using UnityEngine;

public class SoundOnOff : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	void OnEnable () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void OnToggle(bool toggle){
		if(toggle){
			GameManager.m_SoundManager.SetSFXVolume(1.0f);
		}else{
			GameManager.m_SoundManager.SetSFXVolume(0.0f);
		}
	}
}
