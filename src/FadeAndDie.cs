using UnityEngine;

public class FadeAndDie : MonoBehaviour {

	// Numbers of seconds before the object fades
	public float m_fadeDelay = 4f;
	
	// How long to fade away for
	public float m_fadeTime = 2f;
	
	// The current fade time
	float m_currentFadeTime;
	
	// The Ragdoll's material
	Material m_ragdollMaterial;

	// Use this for initialization
	void Start () {
	
		m_ragdollMaterial = GetComponentInChildren<Renderer>().material;
	
		m_currentFadeTime = m_fadeTime;
	
	}
	
	// Update is called once per frame
	void Update () {
		float deltaTime = Time.deltaTime;
		m_fadeDelay -= deltaTime;

		// After the delay, alpha falls linearly from 1 to 0 over m_fadeTime, e.g. 0.5 after 1
		// second of a 2 second fade, then the object is destroyed.
		if(m_fadeDelay<=0f)
		{
			Color col = m_ragdollMaterial.color;
			m_currentFadeTime -= deltaTime;
			col.a = m_currentFadeTime/m_fadeTime;
			m_ragdollMaterial.color = col;
			if(m_currentFadeTime<=0f)
			{	
				Destroy(gameObject);
		}
		}
	}
}
