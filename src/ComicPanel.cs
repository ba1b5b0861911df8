/*
 * Shows a full-screen comic panel. On restart it fades the panel out, then sets the state to
 * GAMESTART; on game over it fades the panel in, then opens the revive menu. It destroys itself
 * when the fade ends.
 */
using UnityEngine;

public class ComicPanel : MonoBehaviour 
{
	int sign;	//1 for growing, else -1
    public Texture[] comicPanels = new Texture[2];
	float elapsedTime;
	
	void Start()
	{
		if(GameController.m_playerRef.gameSate == GameState.GAMERESTART)
		{
			guiTexture.texture = comicPanels[0];
			sign = -1;
			elapsedTime = 0;
		}
		
		if(GameController.m_playerRef.gameSate == GameState.GAMEOVER)
		{
			guiTexture.texture = comicPanels[1];
			sign = 1;
			Color col = guiTexture.color;
            col.a = 0;
            guiTexture.color = col;
			// Game over waits one second before fading in; alpha changes by 0.5 per second, so
			// each fade takes two seconds.
			elapsedTime = 1f;
		}
		guiTexture.pixelInset = new Rect(0, 0, Screen.width, Screen.height);
	}
	
	void Update()
	{				
		elapsedTime -= Time.deltaTime;
		
		if(elapsedTime > 0)
			return;
		
		Color col = guiTexture.color;				
		
		col.a += sign * Time.deltaTime  * 0.5f;					
		guiTexture.color = col;
		
		if(sign > 0 && col.a >= 1f)
		{
			//show revive menu, respond to  input, 
			GameController.m_inputHandler.ShowReviveObj();
			DestroyObj();
		}
		else if(sign < 0 && col.a <= 0)
		{			
			GameController.m_playerRef.gameSate = GameState.GAMESTART;
			DestroyObj();
		}
	}
	
	void DestroyObj()
	{
		Destroy(this.gameObject);
	}
}
