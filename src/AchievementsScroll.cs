/*
 * Builds a vertically scrolling list of achievement rows and moves it by touch. OnEnable schedules
 * Initialize after 1.5 seconds. Initialize instantiates the rows, fills each from the achievement
 * at the same index and hides rows outside the visible band; until it finishes, the enabled flag
 * makes Update, OnMove and OnTouchUp return early. Drags move the list directly, and a fast
 * release starts an eased swing that Update plays out. OnTouchDown must come first, since it sets
 * the start time and clears any swing. OnDisable destroys the rows, so the next enable rebuilds
 * them with current lock states.
 */
using UnityEngine;
using System.Collections.Generic;

public class AchievementsScroll : MonoBehaviour 
{
	Transform myTransform;

	public Material lockedMaterial, unlockedMaterial;
	public GameObject achivementPref;

	private int _vCount; // number of tabs


	private bool _moveTab;
	private bool _tabGotmoved;
	private float _adjustFrom;
	private float _adjustTo;
	private float _startTime;
	private float _endTime;
	private float _distCovered;
	private float _velocity;
	private bool _swingEffect;
	private bool _touchDown;


	private int childCount;
	private bool enabled;
	
	/// <summary>
	/// startY and endY bound the world-space band in which rows are drawn; startY is also the
	/// highest y the list itself may reach.
	/// </summary>
	private float offsetY = 50.0f;
	private float startY = 140.0f;
	private float endY = -110.0f;

	private List<GameObject> achList = new List<GameObject>();
	
	void Start()
	{
	}

	void OnEnable()
	{
		achList.Clear();
		enabled = false;
		Invoke("Initialize", 1.5f);				
	}

	void OnDisable()
	{
		for(int i = 0; i < achList.Count; i++)
		{
			Destroy(achList[i]);
		}
		achList.Clear();
	}
	
	void Initialize()
	{					
		myTransform = transform;					
				
		childCount = 19;

		Vector3 temp = Vector3.zero;
		
		for(int i = 0; i < childCount; i++)
		{
			GameObject row  = Instantiate(achivementPref) as GameObject;		
			achList.Add(row);					
		}					
		
		for(int i = 0; i < childCount; i++)
		{
			achList[i].renderer.material = lockedMaterial;
			
			temp.x = 0;			// To fix the object in center
			// Rows sit 37 units apart, counting down from startY: row 0 is at 140, row 6 at -82
			// and row 7 at -119, which is below endY, so row 7 starts hidden.
			temp.y = startY - i * 37;
			temp.z = myTransform.position.z;
			achList[i].transform.position = temp;
			
			// Index i reads both achievements[i] and Achievement.DescriptionName[i], so each must
			// hold at least 19 entries in matching order.
			if(GameManager.m_achievementManager.achievements[i].m_locked)
			{
				achList[i].renderer.material = unlockedMaterial;
			}
			else
			{
				achList[i].renderer.material = lockedMaterial;
			}

			// The prefab's children are expected in this order: image, achievement description
			// text, then the DescriptionName text.
			achList[i].transform.GetChild(0).renderer.material.mainTexture = GameManager.m_achievementManager.achievements[i].m_image;
			achList[i].transform.GetChild(1).GetComponent<TextMesh>().text = GameManager.m_achievementManager.achievements[i].m_description;

			achList[i].transform.GetChild(2).GetComponent<TextMesh>().text = Achievement.DescriptionName[i];
					
			achList[i].transform.parent = myTransform;
			
		}
					
		Vector3 newSize = Camera.mainCamera.ScreenToWorldPoint(new Vector3(0, 0, -myTransform.position.z));
		offsetY = newSize.y;
		
		childCount = 19;

		for (int i = 0; i < childCount; i++) 
		{						
			int j = 0;
			if(achList[i].transform.position.y < endY || achList[i].transform.position.y > startY)
			{
				achList[i].renderer.enabled = false;
				// Every child is expected to carry a renderer, since each one is shown or hidden
				// together with its row.
				for(j = 0; j < achList[i].transform.GetChildCount(); j++)
				{
					achList[i].transform.GetChild(j).renderer.enabled = false;
				}
			}
			else 
			{
				achList[i].renderer.enabled = true;
				for(j = 0; j < achList[i].transform.GetChildCount(); j++)
				{
					achList[i].transform.GetChild(j).renderer.enabled = true;
				}
			}						
		}
		enabled = true;
	}
	


	// Update is called once per frame
	void Update () 
	{		
		if(!enabled)	return;
					
		if(_swingEffect && !_touchDown)
		{
			float prevAdjust = _adjustFrom;
			// Each frame, Lerp with t = deltaTime * 5 closes part of the remaining gap, and the
			// list moves by that step with the sign reversed: with _adjustTo 3 and deltaTime 0.02,
			// _adjustFrom becomes 0.3 and the list moves -0.3 on y.
			_adjustFrom = Mathf.Lerp(_adjustFrom, _adjustTo, Time.deltaTime * 5f);
			myTransform.Translate(0, prevAdjust - _adjustFrom, 0, Space.Self);
			
			if(Mathf.Abs(_adjustTo - _adjustFrom) < 0.03f)
			{
				_swingEffect = false;
				// Once the gap is under 0.03, the rest is applied in one step, so the total
				// movement comes to exactly -_adjustTo.
				myTransform.Translate(0, _adjustFrom - _adjustTo, 0, Space.Self);
				
				_velocity = 0f;
				_adjustTo = 0f;
				_adjustFrom =0f;
			}
			
			float libWidth = 40 * childCount/2;
			// The list's own y is clamped between 0 and startY, which limits how far the rows can
			// scroll.
			if(myTransform.position.y>startY)	myTransform.position = new Vector3(0, startY, myTransform.position.z);
			if(myTransform.position.y<0)	myTransform.position = new Vector3(0, 0, myTransform.position.z);
								
			for (int i = 0; i < childCount; i++) 
			{
				int j = 0;
				if(achList[i].transform.position.y < endY || achList[i].transform.position.y > startY)
				{
					achList[i].renderer.enabled = false;
					for(j = 0; j < achList[i].transform.GetChildCount(); j++)
					{
						achList[i].transform.GetChild(j).renderer.enabled = false;
					}
				}
				else 
				{
					achList[i].renderer.enabled = true;
					for(j = 0; j < achList[i].transform.GetChildCount(); j++)
					{
						achList[i].transform.GetChild(j).renderer.enabled = true;
					}
				}						
			}			
		}
	}	
	
	public void OnMove(InputData inputD)
	{		
		if(!enabled)	return;
		// Drags move the list directly, with no easing, by the world-space change at the list's
		// depth.
		myTransform.Translate(0, inputD.GetDiffWorldPoint(transform.position.z, 1), 0, Space.Self);
		
		float libWidth = 40 * childCount/2;
		if(myTransform.position.y>startY)	myTransform.position = new Vector3(0, startY, myTransform.position.z);
		if(myTransform.position.y<0)	myTransform.position = new Vector3(0, 0, myTransform.position.z);
		
		for (int i = 0; i < childCount; i++) 
		{
			int j = 0;
			if(achList[i].transform.position.y < endY || achList[i].transform.position.y > startY)
			{
				achList[i].renderer.enabled = false;
				for(j = 0; j < achList[i].transform.GetChildCount(); j++)
				{
					achList[i].transform.GetChild(j).renderer.enabled = false;
				}
			}
			else 
			{
				achList[i].renderer.enabled = true;
				for(j = 0; j < achList[i].transform.GetChildCount(); j++)
				{
					achList[i].transform.GetChild(j).renderer.enabled = true;
				}
			}						
		}
		
		if(inputD.startPos.y != inputD.endPos.y)
		{
			_tabGotmoved = true;
			int orientation;	
	
			if(Vector3.Dot(Camera.main.transform.forward, Vector3.forward) > 0f)
				orientation = 1;
			else	orientation = 1;
						
			_distCovered = inputD.GetDistanceCoveredWorld(transform.position.z, 1) * orientation;
		}		
	}
	
	public void OnTouchUp()
	{
		if(!enabled)	return;
		_endTime = Time.time;
		
		// Velocity is distance over the whole touch time: 0.6 units in 0.4 seconds gives 1.5,
		// which is above 1, so the swing target becomes 1.8.
		_velocity = _distCovered/(_endTime - _startTime);
		
		if(Mathf.Abs(_velocity) > 1f)		//move the tabs
		{
			if(_velocity < 0)
			{
				_adjustFrom = 0f;
				_adjustTo = _distCovered * 3;
				_swingEffect = true;
	
			}
			else if(_velocity > 0)
			{
				
				_adjustFrom = 0f;
				_adjustTo = _distCovered * 3;
				_swingEffect = true;
			}
			
		}
		
		_distCovered = 0f;
		_touchDown = false;
	}
	
	public void OnTouchDown()
	{
		_startTime = Time.time;
		// Setting _touchDown pauses any swing in Update, and zeroing the targets cancels it;
		// unlike the other handlers, this runs even before Initialize finishes.
		_touchDown = true;
		
		_adjustTo = 0f;
		_adjustFrom = 0;
		_velocity = 0f;
		
		_tabGotmoved = false;
		_moveTab = false;
		_distCovered = 0f;
		
	}
}
