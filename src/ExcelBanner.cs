/*
 * Asks for an app review on Start, then draws m_Excel using a 1024x768 rect that GameManager
 * converts for the screen.
 */
using UnityEngine;

public class ExcelBanner : MonoBehaviour {
	
	public Texture2D 	m_Excel;
	
	// Use this for initialization
	void Start () 
	{
		EtceteraAndroid.askForReview(1,5,1,"Don2: On The Run","Rate the app",false);
	}
	
	void OnGUI()
	{
		GUI.DrawTexture(GameManager.m_instance.ConvertRect(new Rect(0,0,1024,768)),m_Excel);
	}
}
