/*
 * Fills the mission panels with the current missions from the mission manager, showing either a
 * completed texture or the panel's own box texture, plus the mission description.
 */
using System.Collections.Generic;
using UnityEngine;

public class PauseMissions : MonoBehaviour
{
	public GameObject[] missions;

	public Texture2D[] missionBox;

	public Texture2D missionComplete;
	
	private void Start()
	{
	}
	
	private void OnEnable()
	{
		this.ResetMissions();
		// Text is blanked at once and filled 1.5 seconds later, with UpadteMissions called by name
		// through Invoke.
		base.Invoke("UpadteMissions", 1.5f);
	}
	
	private void Update()
	{
	}
	
	private void UpadteMissions()
	{
		List<Missions> currentMissionList = GameManager.m_missionManager.GetCurrentMissionList();
		for (int i = 0; i < this.missions.Length; i++)
		{
			// The list is indexed by panel, so it must hold at least as many entries as missions
			// has panels.
			if (currentMissionList[i].isMissionCompleted == 1)
			{
				this.missions[i].GetComponent<Renderer>().material.mainTexture = this.missionComplete;
			}
			else
			{
				this.missions[i].GetComponent<Renderer>().material.mainTexture = this.missionBox[i];
			}
			this.missions[i].transform.GetChild(0).GetComponent<TextMesh>().text = currentMissionList[i].m_description;
		}
	}
	
	private void ResetMissions()
	{
		List<Missions> currentMissionList = GameManager.m_missionManager.GetCurrentMissionList();
		for (int i = 0; i < this.missions.Length; i++)
		{
			this.missions[i].transform.GetChild(0).GetComponent<TextMesh>().text = string.Empty;
		}
	}
}
