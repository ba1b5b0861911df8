/*
 * Shows a random entry from the tip array, with each '$' turned into a line break, on the object's
 * TextMesh. It does this both in Start and on every enable, and Start also begins loading a fixed
 * scene in the background.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class TipText : MonoBehaviour {
	
	TextMesh 	txtTip;
	public 		string[] tip;
	int tipNum;
	private AsyncOperation async = null; // When assigned, load is in progress.
	
	void Awake()
	{
		txtTip = gameObject.GetComponent<TextMesh>();
	}
	// Use this for initialization
	void Start () 
	{
		// The int overload of Random.Range excludes its upper bound, so the index stays inside the
		// array. An empty array makes the tip[0] lookup fail.
		tipNum = Random.Range (0,tip.Length);
		
		string tipStr = tip[tipNum];
		tipStr = tipStr.Replace("$", "\n");
		txtTip.text = "Tip: " + tipStr;
		StartCoroutine (LoadAsync ("Occlution_test v4" ));
	}
	
	/// <summary>
	/// Awake has already found txtTip. On the first activation this choice is overwritten by
	/// Start's own pick.
	/// </summary>
	void OnEnable()
	{
		tipNum = Random.Range (0,tip.Length);
		
		string tipStr = tip[tipNum];
		tipStr = tipStr.Replace("$", "\n");
		txtTip.text = "Tip: " + tipStr;
	}
	
	IEnumerator LoadAsync (string levelname) 
    {
		async = Application.LoadLevelAsync(levelname);

        yield return async; // Wait until scene is loaded. 
    }
}
