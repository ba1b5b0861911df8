using UnityEngine;

[System.Serializable]
public class Zone{
	public GameObject m_zoneObj;
}

public class CarManager : MonoBehaviour 
{			
	public GameObject[] m_carsArray;
	public Zone[] m_zone;
	
	private Zone m_currentZone;
	[HideInInspector] Transform[] m_spawnPointList;
	
	private Loops m_currentLoop;
	
	GameObject carToSpawn;
	
	float delaytime = 8f;
	// Use this for initialization
	void Start () 
	{
		m_currentZone = null;
		m_currentLoop = null;
		Debug.Log("Length of the Traffic car is: "+m_carsArray.Length);
	}
	
	public void OnTriggerEnterZone(GameObject zoneTriggerObject)
	{
		string zoneTag = zoneTriggerObject.tag;
	
		// Only the previous zone is hidden; entering the same zone again leaves it shown.
		if( m_currentZone != null && m_currentZone.m_zoneObj.tag != zoneTag )
		{
			m_currentZone.m_zoneObj.SetActiveRecursively(false);
		}
		
		foreach( Zone _zone in m_zone )
		{
			if( _zone.m_zoneObj.tag == zoneTag )
			{
				m_currentZone = _zone;
				m_currentZone.m_zoneObj.SetActiveRecursively(true);
			}
		}
		
		Activatethecurrentzone();
	}
	
	public void OnTriggerEnterAI(Collider a_collider)
	{
		if( a_collider.gameObject.tag == "STC" ) 
			{
				// Get The Transform position of the STC Component.
				Vector3 spawnPos = a_collider.transform.position;
				// Now Instanitate a new AI, but Slightly Change its height.
				Vector3 newSpawnpos = new Vector3(spawnPos.x, spawnPos.y + 12, spawnPos.z );
				//Spawning a new AI, when this AI triggers the STC.
				int carRndIndx = Random.Range(0, m_carsArray.Length);
				carToSpawn = m_carsArray[carRndIndx];
 
				GameObject carSpawned =(GameObject)Instantiate(carToSpawn, newSpawnpos, a_collider.transform.rotation );
				carSpawned.transform.parent = gameObject.transform;
		}
	}
	
	public	void	OnTriggerExitAI(Collider a_collider)
	{
		if( a_collider.gameObject.tag == "aiCar")
		{
			//Destroy the objects if they get far enough.
			GameObject.Destroy(a_collider.transform.parent.gameObject);
		}
	}
	
	/// <summary>
	/// Throws if no zone has been entered yet.
	/// </summary>
	public void Activatethecurrentzone(){
		m_currentZone.m_zoneObj.SetActiveRecursively(true);
	}
}
