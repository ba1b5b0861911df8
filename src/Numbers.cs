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
		int val = Mathf.FloorToInt(number/100f);
		int rest = number - val*100;
		
		if(val==0)
		{
			hundreds.enabled = false;
		}
		else 
		{
			hundreds.enabled = true;
			hundreds.material = numberMaterials[val];
		}
		
		
		
		int val2 = Mathf.FloorToInt(rest/10f);
		rest -= val2*10;
		
		// A zero tens digit is still drawn when there is a hundreds digit, e.g. 105 shows "1",
		// "0", "5".
		if(val2==0)
		{
			if(val==0)
			tens.enabled = false;
			else 
			{
				tens.enabled = true;
			    tens.material = numberMaterials[val2];
			}
	    }
		else
		{
			tens.enabled = true;
			tens.material = numberMaterials[val2];
		}
		
		int val3 = rest;
		ones.enabled = true;
		// Values of 1000 or more would index past ten digit materials in the hundreds slot.
		ones.material = numberMaterials[val3];
		percent.enabled = true;
		
		
	}
}
