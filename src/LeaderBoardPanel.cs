using UnityEngine;

public class LeaderBoardPanel : MonoBehaviour {

	public GameObject mRank, mName, mScore;

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	/// <summary>
	/// Each GameObject must carry a TextMesh component or GetComponent returns null here.
	/// </summary>
	public void SetData(string rank, string name, string score)
	{
		mRank.GetComponent<TextMesh>().text = rank;
		mName.GetComponent<TextMesh>().text = name;
		mScore.GetComponent<TextMesh>().text = score;
	}
}
