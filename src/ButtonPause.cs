/*
 * Swaps the renderer's main texture to the highlighted one on the OnClickedDown message and back
 * to the texture captured in Start on OnClickedUp; an inactive object ignores both messages.
 */
using UnityEngine;

public class ButtonPause : MonoBehaviour {

    Texture normalTex;
    public Texture highlightedTex;
	void Start () {
        normalTex = renderer.material.mainTexture;
	}


    void OnGUI()
    {
        
    }

    void OnClickedDown()
    {
        if (gameObject.active == false)
            return;

        renderer.material.SetTexture("_MainTex", highlightedTex);
    }

    void OnClickedUp()
    {
        if (gameObject.active == false)
            return;

        renderer.material.SetTexture("_MainTex", normalTex);
    }
}
