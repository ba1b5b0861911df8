/*
 * Handles button presses in the game scene. Awake publishes the instance statically, finds the
 * PauseButton-tagged object, and hides the pause menu and the revive panel. Clicks are routed
 * first by tag (pause, resume) and then by object name. Scene changes set GameManager flags and
 * then call Application.LoadLevel.
 */
using UnityEngine;

/// <summary>
/// The game scene's button handler (the InputHandler-tagged object): pause and resume, the revive
/// panel, and the way out once the game is over.
/// </summary>
public class InGameInputHandler : ButtonClickProcessor
{
	/// <summary>
	/// Holds the instance whose Awake ran last.
	/// </summary>
	public static InGameInputHandler m_handler;
	public GameObject pauseMenu;
	/// <summary>
	/// Shown once the game-over comic has faded in: back to the menu, restart or store.
	/// </summary>
	public GameObject reviveObj;
	GameObject pauseButton;
	
	void Awake()
	{
		m_handler = this;
		// The lookup happens once, in Awake, so the PauseButton object must be active then. If
		// none is found, pauseButton is null and later calls on it fail.
		pauseButton = GameObject.FindGameObjectWithTag("PauseButton");
		pauseMenu.SetActiveRecursively(false);
		reviveObj.SetActiveRecursively(false);
	}
	
	/// <summary>
	/// Despite its name, passing true shows the button and false hides it.
	/// </summary>
	public void DisabelPauseButton(bool enable)
	{
		pauseButton.SetActiveRecursively(enable);
	}
	
	public void ShowReviveObj()
	{
		reviveObj.SetActiveRecursively(true);
	}
	
	public override void ButtonClicked(GameObject button, string buttonName = "")
	{
		if(button == null)
			return;
		PlayerMotor player = GameController.m_playerRef;
		if(button.tag == "PauseButton")
		{
			// Pausing only works from PLAY, so a second press, or a press after the game ends,
			// does nothing.
			if(player.gameSate != GameState.PLAY)
				return;
			FrameworkUtilitiesManager.isPaused = true;
			player.OnPauseGame();
			GameManager.m_SoundManager.PauseAudioSourceMusic();
			GameController.m_soundHandler.PauseAllSfx();
			pauseButton.SetActiveRecursively(false);
			pauseMenu.SetActiveRecursively(true);
			return;
		}
		if(button.tag == "ResumeButton")
		{
			// Resume is ignored unless the game is paused, so a stray press leaves music and the
			// player untouched.
			if(!FrameworkUtilitiesManager.isPaused)
				return;
			FrameworkUtilitiesManager.isPaused = false;
			pauseMenu.SetActiveRecursively(false);
			pauseButton.SetActiveRecursively(true);
			GameManager.m_SoundManager.ResumeAudioSourceMusic();
			player.OnResumeGame();
			return;
		}
		switch(button.name)
		{
		case "Revive":
			// Revive and GiveUp hide the button's parent, which is the panel holding both buttons,
			// before the player is told.
			button.transform.parent.gameObject.SetActiveRecursively(false);
			player.OnRevive();
			break;
		case "GiveUp":
			button.transform.parent.gameObject.SetActiveRecursively(false);
			player.OnGameOver();
			break;
		case "MainMenu":
			FrameworkUtilitiesManager.isPaused = false;
			// MainMenu and Store both clear the pause and set isGameStarted. Store additionally
			// stores TakeToStore = 1 in PlayerPrefs before loading the menu.
			GameManager.m_instance.isGameStarted = true;
			GameManager.m_instance.isRestarted = false;
			Application.LoadLevel("MainMenu");
			break;
		case "Restart":
			FrameworkUtilitiesManager.isPaused = false;
			// Restart sets isRestarted and reloads the level named "Occlution_test v4".
			GameManager.m_instance.isRestarted = true;
			Application.LoadLevel("Occlution_test v4");
			break;
		case "Store":
			FrameworkUtilitiesManager.isPaused = false;
			GameManager.m_instance.isGameStarted = true;
			PlayerPrefs.SetInt("TakeToStore", 1);
			Application.LoadLevel("MainMenu");
			break;
		}
	}
	
	/// <summary>
	/// Drag and select events are ignored by this handler.
	/// </summary>
	public override void DragEnd(GameObject _obj) {}
	public override void ButtonSelected(GameObject _obj) {}
	public override void DragStarted(GameObject _obj) {}
}
