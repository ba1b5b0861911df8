/*
 * Builds a column of leaderboard row objects under this transform, fills them from XML fetched
 * over HTTP, and scrolls them vertically by touch. Start waits 1.5 seconds and then calls
 * Initialize, which creates the rows and starts the fetches for the top entries and the player's
 * rank. Touch handlers are expected in the order OnTouchDown, OnMove, OnTouchUp: OnMove drags the
 * column, and OnTouchUp turns the drag speed into a target that Update eases toward. Each move
 * hides the renderers of rows outside the world y range endY..startY and clamps the column's y to
 * 0..40*childCount/2.
 */
using UnityEngine;
using System.Collections;
using System.Xml;
using System.Collections.Generic;

public class LeaderBoardScroll : MonoBehaviour 
{
	Transform myTransform;
	public GameObject lb_Pref, lbHeadings_Pref;
	public GameObject playerName, playerRank, playerScore;
	/// <summary>
	/// Row index i shows rank i+1.
	/// </summary>
	List<GameObject> lb_List = new List<GameObject>();
	private string PHPpath = "http://leaderboard.example/CommonBoard/";
	private string PHPLeaderBoard = "leaderboard.php";
	private string PHPPlayerRank = "playerRank.php";
	private int _vCount;
	private bool _moveTab;
	private bool _tabGotmoved;
	private float _adjustFrom, _adjustTo, _startTime, _endTime, _distCovered, _velocity;
	private bool _swingEffect;
	private bool _touchDown;
	int childCount;
	/// <summary>
	/// Vertical spacing between rows, used for the initial layout.
	/// </summary>
	float offsetY=25f;
	/// <summary>
	/// Rows are visible only while their world y is between endY and startY.
	/// </summary>
	private float startY = 20f;
	private float endY=-120f;
	int scoreType;

	// Use this for initialization
	void Start () {

		myTransform = transform;
		lbHeadings_Pref.SetActiveRecursively(false);
		// Initialize runs 1.5 seconds later; if the component is disabled by then, no rows are
		// built.
		Invoke("Initialize", 1.5f);
	}
	
	void OnDisable()
	{
		lbHeadings_Pref.SetActiveRecursively(false);
	}
	
	void OnEnable()
	{
		// Once Initialize has built the rows, enabling again shows the headings OnDisable hid.
		if(lb_List.Count > 0)
			lbHeadings_Pref.SetActiveRecursively(true);
	}

	void Initialize() 
	{

		if(!enabled)
			return;

		childCount=20;
		Vector3 prefPos = Vector3.zero;
		GameObject go = null;
		for(int i=0; i<childCount; i++)
		{
			go = Instantiate(lb_Pref) as GameObject;
			lb_List.Add(go);
		}
		
		for(int i=0; i<childCount; i++)
		{
			prefPos.x = 0;
			// y = 20 - i*25, so rows 0 to 5 fall at 20 down to -105 and start visible, while row 6
			// at -130 starts hidden.
			prefPos.y = startY - i * offsetY;
			prefPos.z = myTransform.position.z;
			lb_List[i].transform.position = prefPos;
			// The position is set before parenting, and assigning transform.parent keeps the world
			// position.
			lb_List[i].transform.parent = myTransform;
		}

		// Set Initial Active childs
		
		Vector3 worldPos = Camera.mainCamera.ScreenToWorldPoint(new Vector3(0,0,-myTransform.position.z));
		offsetY = worldPos.y;
		// From here on all the rows are updated, hidden and counted in the scroll bound.
		childCount = lb_List.Count;
		lbHeadings_Pref.SetActiveRecursively(true);
		for(int i=0; i<childCount; i++)
		{
			int j =0;
			if(lb_List[i].transform.position.y < endY || lb_List[i].transform.position.y > startY  )
			{
				for (j = 0; j < lb_List[i].transform.GetChildCount(); j++)
				{
					lb_List[i].transform.GetChild(j).renderer.enabled = false;
				}
			}
			else
			{
				for (j = 0; j < lb_List[i].transform.GetChildCount(); j++)
				{
					lb_List[i].transform.GetChild(j).renderer.enabled = true;
				}
			}
		}


		// Asks for 10 entries, so rows 10 to 19 are filled with empty strings.
		StartCoroutine(FetchLeaderBoard(10));
		if(PlayerProfile.playerProfile.isRegistered())
		{
			StartCoroutine(FetchPlayerRank());
		}
		else
		{
			// An unregistered player gets a message instead of a rank request.
			playerName.GetComponent<TextMesh>().text = "You are not logged in" ;
			playerRank.GetComponent<TextMesh>().text = string.Empty;
			playerScore.GetComponent<TextMesh>().text = string.Empty;
		}
	}

	IEnumerator FetchLeaderBoard(int range)
	{
		string path = PHPpath + PHPLeaderBoard + "?tableName="+"don2getaway"+"&showMax="+range+"&format="+1;
		print("FetchLeaderBoard   "+path);
		WWW www = new WWW(path);
		yield return www;
		string reply = www.text;

		if(www.error == null && reply!="none")
		{
			XmlDocument _doc = new XmlDocument();
			print("LB Data "+reply);
			_doc.LoadXml(reply);
			XmlNodeList _list = _doc.SelectNodes("leaderboard/player");
			
			if(_list.Count > 0)
			{
				Debug.Log(_list[0].Attributes.GetNamedItem("fname").Value);
				Debug.Log(_list[0].Attributes.Count);
			}
			
			int i =0;
			// A reply with 3 players fills rows 0 to 2 with ranks "1" to "3" and blanks every
			// other row.
			while(i<childCount)
			{
				if(i<_list.Count)
				{
					lb_List[i].GetComponent<LeaderBoardPanel>().SetData(""+(i+1), _list[i].Attributes.GetNamedItem("fname").Value,_list[i].Attributes.GetNamedItem("score").Value);
				}
				else
				{
					lb_List[i].GetComponent<LeaderBoardPanel>().SetData(string.Empty, string.Empty, string.Empty);
				}
				i++;
			}
			
		}
	}

	IEnumerator FetchPlayerRank()
	{
		string path = PHPpath + PHPPlayerRank + "?tableName="+"don2getaway"+"&uid="+PlayerProfile.playerProfile.player.uid+"&fid=0"+"&format="+1;
		print("FetchPlayerRank   "+path);
		WWW www = new WWW(path);
		yield return www;
		// A failed request leaves the player fields as they were.
		if(www.error != null)
			yield break;

		string reply = www.text;
		
		print("FetchPlayerRank "+reply);
		
		XmlDocument _doc = new XmlDocument();
		
		_doc.LoadXml(reply);

		// Reads STATUS and RANK from the root element's attributes; on SUCCESS the name and score
		// come from the local profile rather than the reply.
		XmlNode childNode = _doc.FirstChild;
		if(childNode.Attributes.GetNamedItem("STATUS").Value=="SUCCESS")
		{
			playerName.GetComponent<TextMesh>().text = PlayerProfile.playerProfile.player.firstName;
			playerRank.GetComponent<TextMesh>().text = childNode.Attributes.GetNamedItem("RANK").Value;
			playerScore.GetComponent<TextMesh>().text = PlayerProfile.playerProfile.player.gameScore;
		}
		else
		{
			playerName.GetComponent<TextMesh>().text = string.Empty;
			playerRank.GetComponent<TextMesh>().text = string.Empty;
			playerScore.GetComponent<TextMesh>().text = string.Empty;
		}
	}

	// Update is called once per frame
	void Update () {

		// The swing runs only while no finger is down.
		if(_swingEffect && !_touchDown)
		{
			float _prevFrom = _adjustFrom;
			// The lerp covers deltaTime*5 of the remaining gap each frame, about 8% at 60 fps. The
			// column moves by the negative of each step, so with a target of 3 the first step of
			// 0.25 moves it down 0.25.
			_adjustFrom = Mathf.Lerp(_adjustFrom, _adjustTo, Time.deltaTime * 5);
			
			myTransform.Translate(0, _prevFrom - _adjustFrom, 0,Space.World);

			// Within 0.03 of the target, the remaining gap is applied in the same direction and
			// the swing state resets.
			if(Mathf.Abs(_adjustTo - _adjustFrom) < 0.03f)
			{
				_swingEffect = false;
				myTransform.Translate(0, _adjustFrom - _adjustTo, 0,Space.World);
			
				_velocity = 0;
				_adjustTo = 0;
				_adjustFrom = 0;
			}		


			//Hide panels
			for(int i=0; i<childCount; i++)
			{
				int j =0;
				if(lb_List[i].transform.position.y < endY || lb_List[i].transform.position.y > startY  )
				{
					for (j = 0; j < lb_List[i].transform.GetChildCount(); j++)
					{
						lb_List[i].transform.GetChild(j).renderer.enabled = false;
					}
				}
				else
				{
					for (j = 0; j < lb_List[i].transform.GetChildCount(); j++)
					{
						lb_List[i].transform.GetChild(j).renderer.enabled = true;
					}
				}
			}


			// With 20 rows the column's y is kept between 0 and 400.
			float _bound = 40f * childCount / 2f;
			if(myTransform.position.y > _bound)
			{
				myTransform.position = new Vector3(0, _bound, myTransform.position.z);
			}
			if(myTransform.position.y < 0)
			{
				myTransform.position = new Vector3(0, 0, myTransform.position.z);
			}
		}

	}

	public void OnMove(InputData inputD)
	{
		myTransform.Translate( 0 ,inputD.GetDiffWorldPoint(transform.position.z, 1),0f,Space.World);

		float _bound = 40f * childCount / 2f;
		if(myTransform.position.y > _bound)
		{
			myTransform.position = new Vector3(0, _bound, myTransform.position.z);
		}
		if(myTransform.position.y < 0)
		{
			myTransform.position = new Vector3(0, 0, myTransform.position.z);
		}


		// Distance is recorded only for drags that changed y; OnTouchUp uses it.
		if(inputD.startPos.y != inputD.endPos.y)
		{
			_tabGotmoved = true;

			int facing = (Vector3.Dot(Camera.main.transform.forward, Vector3.forward) > 0) ? 1 : 1;
			_distCovered = inputD.GetDistanceCoveredWorld(transform.position.z, 1) * facing;
		}


		//Hide panels
		for(int i=0; i<childCount; i++)
		{
			int j =0;
			if(lb_List[i].transform.position.y < endY || lb_List[i].transform.position.y > startY  )
			{
				for (j = 0; j < lb_List[i].transform.GetChildCount(); j++)
				{
					lb_List[i].transform.GetChild(j).renderer.enabled = false;
				}
			}
			else
			{
				for (j = 0; j < lb_List[i].transform.GetChildCount(); j++)
				{
					lb_List[i].transform.GetChild(j).renderer.enabled = true;
				}
			}
		}

	}

	public void OnTouchUp()
	{
		
		_endTime = Time.time;
		
		// Speed is distance over touch duration: 2 units in 0.5 s gives 4, which is above 1, so
		// the swing target becomes 6 (three times the distance).
		_velocity = _distCovered / (_endTime - _startTime);
		if(Mathf.Abs(_velocity) > 1 )
		{
			if(_velocity < 0)
			{
				_adjustFrom =0;
				_adjustTo = _distCovered * 3;

				_swingEffect = true;
			}
			else if(_velocity > 0)
			{
				_adjustFrom =0;
				_adjustTo = _distCovered * 3;
				_swingEffect = true;
			}
		}

		//Do not move further
		_distCovered = 0;
		_touchDown = false;
	}
	
	public void OnTouchDown()
	{
		// Resets the swing state, so a new touch stops any swing in progress.
		_startTime = Time.time;
		_touchDown = true;
		
		_adjustTo = 0;
		_adjustFrom =0;
		
		_velocity = 0;	
		
		_tabGotmoved = false;
		
		_moveTab = false;
		
		_distCovered = 0;
	}

}
