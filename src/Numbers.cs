/*
 * Draws number with up to three digit renderers and a percent sign. Each digit takes its material
 * from numberMaterials by its value, so entries 0 to 9 must be in order. Enable turns drawing on
 * or off, and Update draws only while it is on.
 */
using UnityEngine;

public class Numbers : MonoBehaviour {
    
	public Material[] numberMaterials;
	public Renderer hundreds;
	public Renderer tens;
	public Renderer ones;
	public Renderer percent;
	
	public int number;
	
	 bool isEnabled;
	
	void Awake () 
	{
		hundreds.enabled = false;
		tens.enabled = false;
		ones.enabled = false;
		percent.enabled = false;
	}
	
	public void Enable(bool enable)
	{
		// A repeated call with the current state does nothing. Turning the display on leaves the
		// renderers hidden until the next Update.
		if(isEnabled == enable) return;
		
		isEnabled = enable;
		
		if(!isEnabled)
		{
			hundreds.enabled = false;
			tens.enabled = false;
			ones.enabled = false;
			percent.enabled = false;
		}
	}
	
	void Update () 
	{
		if(!isEnabled)
			return;
		
		// Splits a copy of number into digits, so number keeps its value.
		int hundredsDigit = Mathf.FloorToInt(number/100f);
		int rest = number - hundredsDigit*100;
		
		// Leading zeros are hidden. For example, 105 shows 1, 0 and 5, while 7 shows only the ones
		// digit and the percent sign.
		if(hundredsDigit==0)
		{
			hundreds.enabled = false;
		}
		else 
		{
			hundreds.enabled = true;
			hundreds.material = numberMaterials[hundredsDigit];
		}
		
		
		
		int tensDigit = Mathf.FloorToInt(rest/10f);
		rest -= tensDigit*10;
		
		if(tensDigit==0)
		{
			if(hundredsDigit==0)
			tens.enabled = false;
			else 
			{
				tens.enabled = true;
			    tens.material = numberMaterials[tensDigit];
			}
	    }
		else
		{
			tens.enabled = true;
			tens.material = numberMaterials[tensDigit];
		}
		
		int onesDigit = rest;
		ones.enabled = true;
		ones.material = numberMaterials[onesDigit];
		percent.enabled = true;
		
		
	}
}
