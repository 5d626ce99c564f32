/*
 * Builds the world-selection screen: a header sprite plus a panel holding four world buttons, a
 * fifth extra button and their star sprites and labels. MAX_WORLD from PlayerPrefs decides which
 * worlds show their button and which show a locked sprite. A world press stores the 1-based world
 * in ZaltevikGameManager.CURRENT_WORLD, refreshes the MenuLevel component on the same GameObject,
 * and moves to the level screen. Only the sprite and the panel are drawn directly; every other
 * widget is created with mPanel as its parent and is not kept in a field.
 */
using UnityEngine;
using zaltevik;

public class MenuWorld : ZaltevikMenuWorld
{
	ZaltevikGUISprite	mSpriteSelectWorld;
	
	public override void defineScreen()
	{
		setTextureButtonBack("btn_back_small", null);
		setTextureLevelStar("img_level_star");
		setTextureButtonWorld("btn_level", "img_level_locked",
			"btn_level_pressed", "btn_world_coming_soon");
		// Five colors, one more than the four world buttons built in initScreen.
		setTextWorldColor(new Color[] { Color.black, Color.black, Color.black, Color.black, Color.white });
		overrideWorldDesign = true;
	}
	
	public override void initScreen()
	{
		
		mSpriteSelectWorld = new ZaltevikGUISprite(false, null, new Vector2(.25f, .1f), .5f,
			"RessourcesMenuWorld/img_select_world");
		// back button
		mIButtonBack = new ZaltevikGUIImageButton(false, null, new Vector2(.02f, .82f), .1f,
			textureButtonBack, textureButtonBackPressed, onBackButtonPressed);
		
		// worlds
		Texture2D _worldOn = ZaltevikTextureManager.GetTexture("RessourcesMenuWorld/btn_world_1");
		Texture2D _worldOff = ZaltevikTextureManager.GetTexture("RessourcesMenuWorld/btn_world_1_locked");
		
		Texture2D _worldOn2 = ZaltevikTextureManager.GetTexture("RessourcesMenuWorld/btn_world_2");
		Texture2D _worldOff2 = ZaltevikTextureManager.GetTexture("RessourcesMenuWorld/btn_world_2_locked");
		Texture2D _worldOn3 = ZaltevikTextureManager.GetTexture("RessourcesMenuWorld/btn_world_3");
		Texture2D _worldOff3 = ZaltevikTextureManager.GetTexture("RessourcesMenuWorld/btn_world_3_locked");
		Texture2D _worldOn4 = ZaltevikTextureManager.GetTexture("RessourcesMenuWorld/btn_world_4");
		Texture2D _worldOff4 = ZaltevikTextureManager.GetTexture("RessourcesMenuWorld/btn_world_4_locked");
		
		
		
		Texture2D _worldOn5 = ZaltevikTextureManager.GetTexture("RessourcesMenuWorld/btn_world_coming_soon");
		
		// Defaults to 0 when the key is absent, which leaves all four worlds locked.
		int _maxWorld = PlayerPrefs.GetInt("MAX_WORLD", 0);
		
		// a panel
		mPanel = new ZaltevikGUIPanel(false, new Vector2(0f, .37f), new Vector2(1f, .6f));
		
		// World 1
		Vector2 _pos1 = new Vector2(.04f, .2f);
		float _size = .2f;
		// The trailing 0 to 3 is the command value; onWorldPressed adds 1 to it, so this button
		// selects world 1.
		ZaltevikGUIImageButton _buttonW1 = new ZaltevikGUIImageButton(false, mPanel, _pos1, _size, _worldOn, null, preOnWorldPressed, 0);
		// Same position and size as the button, so the locked sprite sits exactly where the button
		// would be.
		ZaltevikGUISprite _lockedW1 = new ZaltevikGUISprite(false, mPanel, _pos1, _size, _worldOff);
		_buttonW1.setTouchableRect(.05f, 0f, .9f, 1f);
		new ZaltevikGUISprite(false, mPanel, _pos1 + new Vector2(.11f,.3f), _size/3f, textureLevelStar);
		new ZaltevikGUILabel(mPanel, _pos1 + new Vector2(.04f,.15f), new Vector2(_size,.65f), "");
		// The vertical offset depends on screen ratio: at 1.5 or below it is .06 - .04 = .02,
		// above it is .06 + .03 = .09.
		ZaltevikGUILabel _labelW1 = new ZaltevikGUILabel(mPanel, _pos1 + new Vector2(.0f, .06f - (ZaltevikUIManager.instance.realScreenRatio <= 1.5f ? .04f : -.03f)), new Vector2(_size,.65f), "", ZaltevikGUILabel.LabelSize.BIG);
		_labelW1.setTextColor(Color.yellow);
		// World N unlocks when MAX_WORLD >= N, so MAX_WORLD 2 shows buttons 1 and 2 and the locked
		// sprites for 3 and 4; each button and its locked sprite get opposite flags.
		_buttonW1.setVisible(_maxWorld >= 1);
		_lockedW1.setVisible(_maxWorld < 1);
		
		
		// World 2
		Vector2 _pos2 = new Vector2(.22f, .3f);
		ZaltevikGUIImageButton _buttonW2 = new ZaltevikGUIImageButton(false, mPanel, _pos2, _size, _worldOn2, null, preOnWorldPressed, 1);
		ZaltevikGUISprite _lockedW2 = new ZaltevikGUISprite(false, mPanel, _pos2, _size, _worldOff2);
		_buttonW2.setTouchableRect(.05f, 0f, .9f, 1f);
		new ZaltevikGUISprite(false, mPanel, _pos2 + new Vector2(.11f,.3f), _size/3f, textureLevelStar);
		new ZaltevikGUILabel(mPanel, _pos2 + new Vector2(.04f,.15f), new Vector2(_size,.65f), "");
		ZaltevikGUILabel _labelW2 = new ZaltevikGUILabel(mPanel, _pos2 + new Vector2(.0f, .1f - (ZaltevikUIManager.instance.realScreenRatio <= 1.5f ? .04f : -.03f)), new Vector2(_size,.65f), "", ZaltevikGUILabel.LabelSize.BIG);
		_labelW2.setTextColor(Color.yellow);
		_buttonW2.setVisible(_maxWorld >= 2);
		_lockedW2.setVisible(_maxWorld < 2);
		
		// World 3
		Vector2 _pos3 = new Vector2(.41f, .27f);
		// This reassignment also applies to world 4, which reuses _size.
		_size = .17f;
		ZaltevikGUIImageButton _buttonW3 = new ZaltevikGUIImageButton(false, mPanel, _pos3, _size, _worldOn3, null, preOnWorldPressed, 2);
		ZaltevikGUISprite _lockedW3 = new ZaltevikGUISprite(false, mPanel, _pos3, _size, _worldOff3);
		_buttonW3.setTouchableRect(.05f, 0f, .9f, 1f);
		new ZaltevikGUISprite(false, mPanel, _pos3 + new Vector2(.10f,.32f), _size/3f, textureLevelStar);
		new ZaltevikGUILabel(mPanel, _pos3 + new Vector2(.04f,.125f), new Vector2(_size,.73f), "");
		// With this world's factors the offset is .1 - .1 = 0 at ratio 1.5 or below, and .1 - .04
		// = .06 above.
		ZaltevikGUILabel _labelW3 = new ZaltevikGUILabel(mPanel, _pos3 + new Vector2(.0f, .1f - (ZaltevikUIManager.instance.realScreenRatio <= 1.5f ? .1f : .04f)), new Vector2(_size,.73f), "", ZaltevikGUILabel.LabelSize.BIG);
		_labelW3.setTextColor(Color.yellow);
		_buttonW3.setVisible(_maxWorld >= 3);
		_lockedW3.setVisible(_maxWorld < 3);
		
		// World 4
		Vector2 _pos4 = new Vector2(.58f, .3f);
		ZaltevikGUIImageButton _buttonW4 = new ZaltevikGUIImageButton(false, mPanel, _pos4, _size, _worldOn4, null, preOnWorldPressed, 3);
		ZaltevikGUISprite _lockedW4 = new ZaltevikGUISprite(false, mPanel, _pos4, _size, _worldOff4);
		_buttonW4.setTouchableRect(.05f, 0f, .9f, 1f);
		new ZaltevikGUISprite(false, mPanel, _pos4 + new Vector2(.10f,.26f), _size/3f, textureLevelStar);
		new ZaltevikGUILabel(mPanel, _pos4 + new Vector2(.04f,.15f), new Vector2(_size,.53f), "");
		ZaltevikGUILabel _labelW4 = new ZaltevikGUILabel(mPanel, _pos4 + new Vector2(.0f, .1f - (ZaltevikUIManager.instance.realScreenRatio <= 1.5f ? .02f : -.04f)), new Vector2(_size,.53f), "", ZaltevikGUILabel.LabelSize.BIG);
		_labelW4.setTextColor(Color.yellow);
		_buttonW4.setVisible(_maxWorld >= 4);
		_lockedW4.setVisible(_maxWorld < 4);
		
		
		// Built regardless of MAX_WORLD and routed to onChristmasSlicePressed rather than
		// preOnWorldPressed.
		new ZaltevikGUIImageButton(false, mPanel, new Vector2(.73f, .0f), .24f, _worldOn5, null, onChristmasSlicePressed)
			.setTouchableRect(.1f, 0f, .8f, 1f);
		
		
		// update states
		updateWorldSelectionScreen();
	}
	
    public void onChristmasSlicePressed(object _command)
    {
		// Searches the platform store for a fixed application identifier.
		ZaltevikWrapper.getInstance().searchStoreForApplication("com.nelphy.android.christmasslice");
    }
	public override void onWorldPressed(object _command)
	{
		int _selectedWorld = (int)_command;
		
		// Stored 1-based; MenuLevel.onLevelPressed builds the scene name from this value.
		ZaltevikGameManager.CURRENT_WORLD = _selectedWorld + 1;
		
		// GetComponent needs MenuLevel on the same GameObject; if it is absent this returns null
		// and the call throws. Refreshing here, before the move, prepares the level screen for the
		// world just chosen.
		GetComponent<MenuLevel>().updateLevelSelectionScreen();
		ZaltevikGUIMenu.instance.startMoveToScreen(ZaltevikMenuWorld.screenName, ZaltevikMenuLevel.screenName);
	}
	
	public override void drawScreen()
	{
		// Draws the header sprite first, then the panel with all the world widgets.
		mSpriteSelectWorld.draw();
		mPanel.draw();
	}
	public override void processTouch()
	{
	}
}
