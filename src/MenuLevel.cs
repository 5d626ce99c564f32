/*
 * Sets the level-selection screen's textures, text color and button sound, builds its back button,
 * and turns a level-button press into a scene load.
 */
using UnityEngine;

using zaltevik;

public class MenuLevel : ZaltevikMenuLevel
{
	public override void defineScreen()
	{
		setTextureButtonBack("btn_back_small", null);
		setTextureLevelStar("img_level_star", "img_level_star_disabled");
		setTextureButtonLevel(
			"RessourcesMenuLevel/btn_level", "RessourcesMenuLevel/btn_level_disabled",
			"RessourcesMenuLevel/btn_level_pressed");
		setTextLevelColor(Color.black);
		useSoundForLevelButton = true;
	}
	
	public override void initScreen()
	{
		mIButtonBack = new ZaltevikGUIImageButton(false, null, new Vector2(.02f, .82f), .1f,
			textureButtonBack, textureButtonBackPressed, onBackButtonPressed);
	}
	
	public override void drawScreen()
	{
	}
	
	public override void processTouch()
	{
	}
	
	public override void onLevelPressed(object _command)
	{
		
		int _selectedLevel = (int)_command;
		// The command is taken as a zero-based button index, so index 0 becomes level 1; with
		// CURRENT_WORLD 2 the scene loaded is "World2Level1".
		ZaltevikGameManager.CURRENT_LEVEL = _selectedLevel + 1;
		
		// Start Level
		ZaltevikUIManager.instance.startLoadLevel("World"+ZaltevikGameManager.CURRENT_WORLD + "Level" + ZaltevikGameManager.CURRENT_LEVEL);
	}
}
