/*
 * Runs an upgrade menu. It hides its labels on enable and disable, and shows them two seconds
 * after enabling. It lights level bits and shows the next price for shield, health, nitro and
 * magnet. It spends the coins saved in PlayerPrefs when a button name reaches OnUpgrade. Levels
 * are stored under "ShieldUpgrade", "HealthUpgrade", "NitroUpgrade" and "MagnetUpgrade", and coins
 * under "overallCoins".
 */
using UnityEngine;

public class UpgradeHandler : MonoBehaviour
{
	/// <summary>
	/// Prices by level: index n is the cost of going from level n to n+1, so each array's length is
	/// that upgrade's top level.
	/// </summary>
	public int[] shieldValues;
	public int[] healthValues;
	public int[] nitroValues;
	public int[] magnetValues;
	
	/// <summary>
	/// Each group's child renderers light up one per level bought.
	/// </summary>
	public GameObject shieldBits;
	public GameObject healthBits;
	public GameObject nitroBits;
	public GameObject magnetBits;
	
	public Texture2D[] carTextures;
	public GameObject carObject;
	
	public GameObject txtShield;
	public GameObject txtHealth;
	public GameObject txtNitro;
	public GameObject txtMagnet;
	public GameObject txtTotalCoins;
	public GameObject txtColors;
	
	public GameObject txtCoinShield;
	public GameObject txtCoinHealth;
	public GameObject txtCoinNitro;
	public GameObject txtCoinMagnet;
	
	public GameObject coinsGroup;
	
	/// <summary>
	/// Shown when the coins do not cover the next price, and hidden by "UP_Yes" or "UP_No".
	/// </summary>
	public GameObject coinsPopUp;
	
	void Start () 
	{
	}
	
	void Initialize()
	{
		txtShield.renderer.enabled = true;
		txtHealth.renderer.enabled = true;
		txtNitro.renderer.enabled = true;
		txtMagnet.renderer.enabled = true;
		txtTotalCoins.renderer.enabled = true;
		txtColors.renderer.enabled = true;
		
		txtCoinShield.renderer.enabled = true;
		txtCoinHealth.renderer.enabled = true;
		txtCoinNitro.renderer.enabled = true;
		txtCoinMagnet.renderer.enabled = true;
		
		// Every child of coinsGroup must have a renderer.
		for(int i = 0; i<coinsGroup.transform.GetChildCount(); i++)
		{
			coinsGroup.transform.GetChild(i).renderer.enabled = true;
		}
		
		
		// These calls refresh bits and prices from the saved levels before the total is written.
		UpgradeShield();
		UpgradeHealth();
		UpgradeNitro();
		UpgradeMagnet();

		txtTotalCoins.GetComponent<TextMesh>().text = "Total Coins: " + PlayerPrefs.GetInt("overallCoins");
		
		
	}
	
	
	void OnEnable()
	{
		Reset();
		// Initialize runs two seconds later, so the menu appears only after that delay.
		Invoke("Initialize",2);
	}
	
	
	
	void OnDisable()
	{
		Reset();
	}
	
	/// <summary>
	/// Hides every label and coin renderer.
	/// </summary>
	void Reset()
	{
		 txtShield.renderer.enabled = false;
		txtHealth.renderer.enabled = false;
		txtNitro.renderer.enabled = false;
		txtMagnet.renderer.enabled = false;
		txtTotalCoins.renderer.enabled = false;
		txtColors.renderer.enabled = false;
		
		txtCoinShield.renderer.enabled = false;
		txtCoinHealth.renderer.enabled = false;
		txtCoinNitro.renderer.enabled = false;
		txtCoinMagnet.renderer.enabled = false;
		
		for(int i = 0; i<coinsGroup.transform.GetChildCount(); i++)
		{
			coinsGroup.transform.GetChild(i).renderer.enabled = false;
		}
		
		// CancelInvoke drops a pending Initialize, so disabling within two seconds keeps the menu
		// hidden.
		CancelInvoke();
	}
	
	void Update () 
	{
	
	}
	
	public void ChangeCarColor(int carIndex)
	{
		// Sets the texture and stores the index in GameManager; the index must be within
		// carTextures.
		carObject.renderer.material.mainTexture = carTextures[carIndex];
		GameManager.m_instance.m_carTextureValue = carIndex;
	}
	
	/// <summary>
	/// Handles menu button names. Unknown names change nothing but the total label.
	/// </summary>
	public void OnUpgrade(string upgradeName)
	{
		
		int coins = PlayerPrefs.GetInt("overallCoins");
		int level = 0;
		switch(upgradeName)
		{
		case "ShieldUpgrade":
		level = PlayerPrefs.GetInt("ShieldUpgrade");
		// The stored level indexes the price of the next purchase; when level reaches the array
		// length nothing is bought and no popup is shown.
		if(level < shieldValues.Length && coins < shieldValues[level])	
		{
			coinsPopUp.SetActiveRecursively(true);
			return;
		} 
		// Example: prices 100, 200 and 300 at level 2 with 350 coins. Level 3 is saved, the price
		// label becomes empty, and 50 coins remain.
		if(level < shieldValues.Length && coins >= shieldValues[level])
		{
			PlayerPrefs.SetInt("ShieldUpgrade",level+1);
		
			// This runs after the new level is saved, so the bits and price reflect the purchase.
			UpgradeShield();
			
			coins = coins - shieldValues[level];
			PlayerPrefs.SetInt("overallCoins",coins);
		}
			break;
		case "HealthUpgrade":
		// Health, nitro and magnet follow the same check, save, refresh and spend steps as shield.
		level = PlayerPrefs.GetInt("HealthUpgrade");	
		if(level < healthValues.Length && coins < healthValues[level])	
		{
			coinsPopUp.SetActiveRecursively(true);
			return;
		} 
		
		if(level < healthValues.Length && coins >= healthValues[level])
		{
			PlayerPrefs.SetInt("HealthUpgrade",level+1);
		
			UpgradeHealth();
			
			coins = coins - healthValues[level];
			PlayerPrefs.SetInt("overallCoins",coins);
		}
			break;
		case "NitroUpgrade":
		level = PlayerPrefs.GetInt("NitroUpgrade");	
		if(level < nitroValues.Length && coins < nitroValues[level])	
		{
			coinsPopUp.SetActiveRecursively(true);
			return;
		} 
		
		if(level < nitroValues.Length && coins >= nitroValues[level])
		{
			PlayerPrefs.SetInt("NitroUpgrade",level+1);
			
			UpgradeNitro();
			
			coins = coins - nitroValues[level];
			PlayerPrefs.SetInt("overallCoins",coins);
		}
			break;
		case "MagnetUpgrade":
		level = PlayerPrefs.GetInt("MagnetUpgrade");
		if(level < magnetValues.Length && coins < magnetValues[level])	
		{
			coinsPopUp.SetActiveRecursively(true);
			return;
		} 
		if(level < magnetValues.Length && coins >= magnetValues[level])
		{
			PlayerPrefs.SetInt("MagnetUpgrade",level+1);
		
			UpgradeMagnet();
			
			coins = coins - magnetValues[level];
			PlayerPrefs.SetInt("overallCoins",coins);
		}
			break;
		// Both answers only hide the popup and buy nothing.
		case "UP_Yes":
			coinsPopUp.SetActiveRecursively(false);
			break;
		case "UP_No":
			coinsPopUp.SetActiveRecursively(false);
			break;
		}
		
		// A popup return skips this line, so the label keeps its old total.
		txtTotalCoins.GetComponent<TextMesh>().text = "Total Coins:" + coins;
	}
	
	/// <summary>
	/// Level n gives lastLitBit n-1, lighting renderers 0..n-1. For example, level 2 lights 0 and
	/// 1. The loop covers renderer indices 0 to childCount-2.
	/// </summary>
	void UpgradeShield()
	{
		Renderer[] shieldRenderers = shieldBits.GetComponentsInChildren<Renderer>();
		
		int lastLitBit = PlayerPrefs.GetInt("ShieldUpgrade",0)-1;
			
		for(int i=0; i<shieldBits.transform.childCount - 1 ;i++)
		{
			shieldRenderers[i].enabled = (i<=lastLitBit) ? true : false;
		}
		
		// Shows shieldValues[level] as the next price, or nothing once the level reaches the array
		// length.
		if(lastLitBit<shieldValues.Length-1)
		txtCoinShield.GetComponent<TextMesh>().text = ""+shieldValues[lastLitBit+1];
		else 
			txtCoinShield.GetComponent<TextMesh>().text = "";
		
	}
	
	/// <summary>
	/// Same as UpgradeShield for health bits and prices.
	/// </summary>
	void UpgradeHealth()
	{
		Renderer[] healthRenderers = healthBits.GetComponentsInChildren<Renderer>();
		
		int lastLitBit = PlayerPrefs.GetInt("HealthUpgrade",0)-1;
			
		for(int i=0; i<healthBits.transform.childCount - 1 ;i++)
		{
			healthRenderers[i].enabled = (i<=lastLitBit) ? true : false;
		}
		if(lastLitBit<healthValues.Length-1)
		txtCoinHealth.GetComponent<TextMesh>().text = ""+healthValues[lastLitBit+1];
		else 
			txtCoinHealth.GetComponent<TextMesh>().text = "";
	}
	
	/// <summary>
	/// Same as UpgradeShield for nitro bits and prices.
	/// </summary>
	void UpgradeNitro()
	{
		Renderer[] nitroRenderers = nitroBits.GetComponentsInChildren<Renderer>();
		
		int lastLitBit = PlayerPrefs.GetInt("NitroUpgrade",0)-1;
			
		for(int i=0; i<nitroBits.transform.childCount - 1;i++)
		{
			nitroRenderers[i].enabled = (i<=lastLitBit) ? true : false;
		}
		if(lastLitBit<nitroValues.Length-1)
		txtCoinNitro.GetComponent<TextMesh>().text = ""+nitroValues[lastLitBit+1];
		else 
			txtCoinNitro.GetComponent<TextMesh>().text = "";
	}
	
	/// <summary>
	/// Same as UpgradeShield for magnet bits and prices.
	/// </summary>
	void UpgradeMagnet()
	{
		Renderer[] magnetRenderers = magnetBits.GetComponentsInChildren<Renderer>();
		
		int lastLitBit = PlayerPrefs.GetInt("MagnetUpgrade",0)-1;
			
		for(int i=0; i<magnetBits.transform.childCount - 1 ;i++)
		{
			magnetRenderers[i].enabled = (i<=lastLitBit) ? true : false;
		}
		if(lastLitBit<magnetValues.Length-1)
		txtCoinMagnet.GetComponent<TextMesh>().text = ""+magnetValues[lastLitBit+1];
		else 
			txtCoinMagnet.GetComponent<TextMesh>().text = "";
	}
	
	/// <summary>
	/// Lights bits for any group and PlayerPrefs key, as the four methods above do, but sets no
	/// price label.
	/// </summary>
	void UpgradeBits(GameObject bitsObj, string upgradeName)
	{
		Renderer[] bitRenderers = bitsObj.GetComponentsInChildren<Renderer>();
		
		int lastLitBit = PlayerPrefs.GetInt(upgradeName,0)-1;
			
		for(int i=0; i<bitsObj.transform.childCount - 1 ;i++)
		{
			bitRenderers[i].enabled = (i<=lastLitBit) ? true : false;
		}
	}
	
}
