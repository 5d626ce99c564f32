/*
 * Starting the game sets the mode to RUNNING. The main camera's cutter is disabled when the mode
 * reaches BEFORE_END or the game pauses, and enabled again on unpause.
 */
using UnityEngine;

public class GameManager : ZaltevikGameManager {

	public override void gameStart()
	{
		ZaltevikGameManager.gameMode = ZaltevikGameManager.GAME_MODE.RUNNING;
	}

	public override void gameUpdate()
	{
		switch(ZaltevikGameManager.gameMode)
		{
			case ZaltevikGameManager.GAME_MODE.BEFORE_END :
			{
				Camera.mainCamera.GetComponent<CalnelixCutter>().enabled	= false;
			}
			break;
		}
	}
	
	public override void onGamePaused()
	{
		Camera.mainCamera.GetComponent<CalnelixCutter>().enabled				= false;
		// Pausing also hides the cutter object, so a drag in progress does not stay visible.
		Camera.mainCamera.GetComponent<CalnelixCutter>().cutterObject.active	= false;
	}
	
	public override void onGameUnPaused()
	{
		Camera.mainCamera.GetComponent<CalnelixCutter>().enabled			= true;
	}
}
