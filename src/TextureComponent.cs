using UnityEngine;

/// <summary>
/// Keeps the texture a 2D button or sprite starts with, so it can be put back.
/// </summary>
public class TextureComponent : MonoBehaviour
{
	public bool _enabled = true;
	Texture _originalTexture;
	
	public void Init()
	{
		_originalTexture = renderer.material.mainTexture;
	}
	
	public void LoadOriginalTexture()
	{
		renderer.material.mainTexture = _originalTexture;
	}
}
