/*
 * Sets up and runs the main menu screen on top of ZaltevikMenuCenter. defineScreen fills in the
 * shared description and store constants, the layout and textures for the social, sound,
 * more-games and no-more-ads buttons, and turns off the global debug and log flags. initScreen
 * builds the play and account image buttons. drawScreen and processTouch hand those buttons their
 * per-frame drawing and touch work. The play button moves the menu from this screen to the
 * world-selection screen.
 */
using UnityEngine;

using zaltevik;

public class MenuGameCenter : ZaltevikMenuCenter
{
	#region Properties

	/// <summary>
	/// Created in initScreen; drawScreen and processTouch use it without a null check, so
	/// initScreen has to run before them.
	/// </summary>
	private ZaltevikGUIImageButton mIButtonPlay;
	private ZaltevikGUIImageButton mIButtonAccount;
	
	/// <summary>
	/// Drawn only when non-null, between the two buttons.
	/// </summary>
	private ZaltevikGUISprite mSpriteMomie;
	#endregion
	
	public override void defineScreen()
	{
		// Set constants
		ZaltevikConstants.DESCRIPTION = "Discover Sliceween! A challenging iPhone/Android physic game!";
		ZaltevikConstants.URL_LINK_STORE = "http://store-link.example/sw";
		
		// Define share buttons properties
		setSizeSocialButtons(.17f, .11f, .11f);
		setPositionSocialButtons(new Vector2(.05f, .87f),
			new Vector2(.015f, .75f), new Vector2(.125f, .75f));
		
		// Set texture
		setTextureSoundButtons(
			"bouton/btn_sound", null,
			"bouton/btn_sound_disabled", null,
			"bouton/btn_music", null,
			"bouton/btn_music_disabled", null);
		setTextureSocialButtons(
			"RessourcesMenuCenter/img_social_share",
			"RessourcesMenuCenter/btn_social_facebook", null,
			"RessourcesMenuCenter/btn_social_twitter", null);
		setMoreGamesTexture(
			"RessourcesMenuCenter/btn_other_games",
			"RessourcesMenuCenter/btn_other_games_pressed");
		setNoMoreAdsTexture(
			"RessourcesMenuCenter/btn_no_more_ads",
			"RessourcesMenuCenter/btn_no_more_ads_pressed");
		
		// Set globals properties
		ZaltevikWrapper.compileWithoutWrapper = false;
		// These are static globals, so turning debug and logs off here affects every screen, not
		// just this one.
		ZaltevikGUIUtil.debug = false;
		ZaltevikUtil.displayLogs = false;
	}
	
	public override void initScreen()
	{
		// Start button
		mIButtonPlay = new ZaltevikGUIImageButton(false, null, new Vector2(.24f, .4f), .3f,
			"RessourcesMenuCenter/btn_play", null, onStartPressed);
		// Account button
		mIButtonAccount = new ZaltevikGUIImageButton(false, null, new Vector2(.56f, .31f), .3f,
			"RessourcesMenuCenter/btn_account", null, onAccountPressed);
		
	}

	private void onStartPressed(object _command)
	{
		// Both names are the static screenName fields of the base menu classes; MenuWorld derives
		// from ZaltevikMenuWorld, so this leads to the world-selection screen.
		ZaltevikGUIMenu.instance.startMoveToScreen(ZaltevikMenuCenter.screenName, ZaltevikMenuWorld.screenName);
	}
	
	public override void drawScreen()
	{
		mIButtonPlay.draw();
		if (mSpriteMomie != null) mSpriteMomie.draw();
		mIButtonAccount.draw();
	}
	
	public override void processTouch()
	{
		mIButtonPlay.processTouch();
		mIButtonAccount.processTouch();
	}
}
