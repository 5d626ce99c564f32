/*
 * Fills the inherited GUI manager's texture hooks with resource paths for the level stars, popups,
 * game, pause, social, sound and ad buttons, along with the positions and sizes the base class
 * receives as Vector2 and float values. The pre-start, per-frame and GUI hooks are left empty and
 * add no behaviour.
 */
using UnityEngine;
using zaltevik;

public class GameGUIManager : ZaltevikGameGUIManager {

	public override void gameDefineTextures()
	{
		setPopupSize(1.25f);
		// Enabled and disabled star images are given with two vectors.
		setTextureLevelStar("img_level_star", "img_level_star_disabled", new Vector2(0.39f, 0.5f), new Vector2(0.2f, 0.12f));

		setTexturePopupSprite("popup/sprite_popup_mission_failed", "popup/sprite_popup_congratulation", "popup/sprite_popup_background");
		// Each button path here is followed by null, whereas setNoMoreAdsTexture receives a second
		// path for its pressed image.
		setTexturePopupGameButtons("bouton/btn_popup_home", null, "bouton/btn_popup_replay", null, "bouton/btn_popup_next", null);
		setTextureSocialButtons("bouton/btn_social_facebook", null,   "bouton/btn_social_twitter", null);

		setTextureGameButtons("bouton/btn_popup_pause", null, "bouton/btn_popup_replay", null);
		setTexturePauseButtons("bouton/btn_pause_resume", null, "bouton/btn_pause_home", null, "bouton/btn_pause_replay", null, "bouton/btn_pause_skip_level", null);
		
		setTextureButtonSounds("bouton/btn_sound", null, "bouton/btn_sound_disabled", null, "bouton/btn_music", null, "bouton/btn_music_disabled", null);
		setNoMoreAdsTexture("bouton/btn_no_more_ads", "bouton/btn_no_more_ads_pressed");
		
		setPositionPopupSprite(new Vector2(0.16f, -0.07f), new Vector2(0.16f, -0.1f), new Vector2(0.17f, -0.05f));
		setPositionPopupLoseElements(new Vector2(0.415f, 0.63f), new Vector2(0.495f, 0.63f));
		// Six positions are passed in the order the base method defines.
		setPositionPopupElements(new Vector2(0.535f, 0.63f), new Vector2(0.375f, 0.63f), new Vector2(0.455f, 0.63f),
								 new Vector2(0.19f,   0.25f), new Vector2(0.74f , 0.22f ), new Vector2(0.265f, 0.78f));
		// Five element sizes are passed.
		setSizePopupElements(0.07f, 0.07f, 0.07f , 0.08f, 0.08f);
	}
	
	public override void gamePreStart()
	{
	}

	public override void gameUpdate()
	{
		
	}

	public override void gameOnGUI()
	{

	}
}
