using UnityEngine;

/// <summary>
/// Base of the pickups. A pickup added to the player by code is passive (it acts by itself every
/// frame); a pickup placed in the level is set inactive and non-passive in its prefab.
/// </summary>
public abstract class PowerUp : MonoBehaviour
{
	public bool isActive = true;
	public bool isPassive = true;
	public float passiveLifetime;
	[HideInInspector]
	public float dieAt;
	public Texture2D icon;
	[HideInInspector]
	public string toolTip = string.Empty;
	public int uses = 3;
	
	public abstract void Init();
}
