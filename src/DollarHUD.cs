/*
 * Flies a coin icon from the screen centre (0.5, 0.5) to (0.9, 0.8) in normalized screen
 * coordinates, then destroys itself.
 */
using UnityEngine;

public class DollarHUD : MonoBehaviour {

    Vector3 dir;
    GUITexture coinIcon;
    Vector3 startPos;
    Vector3 endPos;
    float elapsedTime;

	void Awake () {
	
	}
	
	void Start () {
        elapsedTime = 0;
	    coinIcon = guiTexture;
        startPos = new Vector3(0.5f, 0.5f, 0);
        endPos = new Vector3(0.9f, 0.8f, 0);
	}
	
	void Update () {

        if(GameController.m_playerRef.gameSate != GameState.PLAY)
        {
            coinIcon.enabled = false;
            return;
        }

        if(coinIcon.enabled == false)
        {
            coinIcon.enabled = true;
        }

	    // Progress rises 5 per unit of game delta time, so the flight takes 0.2 seconds; outside
	    // PLAY the icon hides and progress freezes.
	    elapsedTime += GameController.deltaTime * 5;

        coinIcon.transform.position = Vector3.Lerp(startPos, endPos, elapsedTime);

        if (elapsedTime >= 1)
        {
            Destroy(gameObject);
        }
	}
}
