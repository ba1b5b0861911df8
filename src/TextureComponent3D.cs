using UnityEngine;

/// <summary>
/// A 3D menu button: shows its active texture while pressed; a toggle flips its state on each click
/// and sends OnToggle(state) to its object.
/// </summary>
public class TextureComponent3D : MonoBehaviour
{
	public string buttonName = string.Empty;
	public bool isToggle;
	public bool toggleState = true;
	public Texture activeTexture;
	public Texture toggleOffTexture;
	Texture _normalTexture;
	
	void Start()
	{
		_normalTexture = renderer.material.mainTexture;
	}
	
	public void ChangeToActiveTexture()
	{
		if(activeTexture != null)
			renderer.material.mainTexture = activeTexture;
		CancelInvoke("LoadNormalTexture");
		Invoke("LoadNormalTexture", 0.2f);
	}
	
	void LoadNormalTexture()
	{
		renderer.material.mainTexture = (isToggle && !toggleState && toggleOffTexture != null) ? toggleOffTexture : _normalTexture;
	}
	
	public void ChangeToggleTexture()
	{
		toggleState = !toggleState;
		LoadNormalTexture();
		SendMessage("OnToggle", toggleState, SendMessageOptions.DontRequireReceiver);
	}
}
