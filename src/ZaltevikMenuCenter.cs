/*
 * Builds and runs the main menu's top row and social area. The setters store texture names, sizes
 * and positions in arrays; buildBaseScreen turns them into buttons and a share sprite;
 * drawBaseScreen and touchBaseScreen then draw those widgets and pass touches to them. The setters
 * must run before buildBaseScreen, which in ZaltevikMenuScreen's build sequence comes right after
 * defineScreen. buildBaseScreen reads the arrays by fixed index, so a setter never called leaves
 * null texture names and zero sizes and positions. Sound and music each have an on and an off
 * button in the same spot, and the audio state picks which one is drawn and touched.
 */
using UnityEngine;
using zaltevik;

// Main menu screen base: sound and music switches, share, more games and no-more-ads buttons.
public abstract class ZaltevikMenuCenter : ZaltevikMenuScreen {
	public static string screenName = "MenuCenter";

	/// <summary>
	/// Index 0 is the share sprite, 1 Facebook and 2 Twitter; mPositionSocial uses the same order.
	/// </summary>
	private float[] mSizeSocial = new float[3];
	private Vector2[] mPositionSocial = new Vector2[3];
	/// <summary>
	/// Four normal and pressed pairs for sound on, sound off, music on and music off, which
	/// buildBaseScreen reads from indexes 0, 2, 4 and 6.
	/// </summary>
	private string[] mTextureSound = new string[8];
	/// <summary>
	/// The share sprite is at 0, then the normal and pressed pairs for Facebook (1, 2) and Twitter
	/// (3, 4).
	/// </summary>
	private string[] mTextureSocial = new string[5];
	private string[] mTextureMoreGames = new string[2];
	private string[] mTextureNoMoreAds = new string[2];

	private ZaltevikGUIImageButton mIButtonSoundOn, mIButtonSoundOff, mIButtonMusicOn, mIButtonMusicOff;
	private ZaltevikGUISprite mSpriteShare;
	private ZaltevikGUIImageButton mIButtonFacebook, mIButtonTwitter, mIButtonMoreGames, mIButtonNoMoreAds;

	// Sizes of the share image and the Facebook and Twitter buttons
	public void setSizeSocialButtons(float _share, float _facebook, float _twitter)
	{
		mSizeSocial = new float[] { _share, _facebook, _twitter };
	}

	public void setPositionSocialButtons(Vector2 _share, Vector2 _facebook, Vector2 _twitter)
	{
		mPositionSocial = new Vector2[] { _share, _facebook, _twitter };
	}

	public void setTextureSoundButtons(string _soundOn, string _soundOnPressed, string _soundOff, string _soundOffPressed,
		string _musicOn, string _musicOnPressed, string _musicOff, string _musicOffPressed)
	{
		mTextureSound = new string[] { _soundOn, _soundOnPressed, _soundOff, _soundOffPressed,
			_musicOn, _musicOnPressed, _musicOff, _musicOffPressed };
	}

	public void setTextureSocialButtons(string _share, string _facebook, string _facebookPressed, string _twitter, string _twitterPressed)
	{
		mTextureSocial = new string[] { _share, _facebook, _facebookPressed, _twitter, _twitterPressed };
	}

	public void setMoreGamesTexture(string _texture, string _texturePressed)
	{
		mTextureMoreGames = new string[] { _texture, _texturePressed };
	}

	public void setNoMoreAdsTexture(string _texture, string _texturePressed)
	{
		mTextureNoMoreAds = new string[] { _texture, _texturePressed };
	}

	private ZaltevikGUIImageButton newButton(Vector2 _position, float _size, string[] _textures, int _index,
		ZaltevikGUIImageButton.OnTouch _callback, object _command = null)
	{
		// _textures[_index] is the normal texture and _textures[_index + 1] the pressed one, so
		// _index must point at the first of a pair. _command goes to the button along with
		// _callback, and onSharePressed casts the object it receives to a social network.
		return new ZaltevikGUIImageButton(false, null, _position, _size, _textures[_index], _textures[_index + 1], _callback, _command);
	}

	// Positions the game does not give: a top row clear of the play and account buttons
	protected override void buildBaseScreen()
	{
		mIButtonMoreGames = newButton(new Vector2(.02f, .03f), .1f, mTextureMoreGames, 0, onMoreGamesPressed);
		mIButtonNoMoreAds = newButton(new Vector2(.14f, .03f), .1f, mTextureNoMoreAds, 0, onNoMoreAdsPressed);
		// The banner state is read only here, at build time, so the button's visibility follows it
		// only when the screen is built again.
		mIButtonNoMoreAds.setVisible(!ZaltevikWrapper.getInstance().isBannerRemoved());
		mIButtonSoundOn = newButton(new Vector2(.78f, .03f), .09f, mTextureSound, 0, onSoundPressed);
		// The on and off buttons share one position, and soundButton picks one, so only one of
		// them is drawn or touched at a time.
		mIButtonSoundOff = newButton(new Vector2(.78f, .03f), .09f, mTextureSound, 2, onSoundPressed);
		mIButtonMusicOn = newButton(new Vector2(.89f, .03f), .09f, mTextureSound, 4, onMusicPressed);
		mIButtonMusicOff = newButton(new Vector2(.89f, .03f), .09f, mTextureSound, 6, onMusicPressed);
		mSpriteShare = new ZaltevikGUISprite(false, null, mPositionSocial[0], mSizeSocial[0], mTextureSocial[0]);
		mIButtonFacebook = newButton(mPositionSocial[1], mSizeSocial[1], mTextureSocial, 1, onSharePressed,
			ZaltevikSocialManager.SOCIAL_NETWORK.FACEBOOK);
		mIButtonTwitter = newButton(mPositionSocial[2], mSizeSocial[2], mTextureSocial, 3, onSharePressed,
			ZaltevikSocialManager.SOCIAL_NETWORK.TWITTER);
	}

	// The on or off button of each switch, from the audio state
	private ZaltevikGUIImageButton soundButton()
	{
		return ZaltevikAudioManager.instance.isSoundOn() ? mIButtonSoundOn : mIButtonSoundOff;
	}

	private ZaltevikGUIImageButton musicButton()
	{
		return ZaltevikAudioManager.instance.isMusicOn() ? mIButtonMusicOn : mIButtonMusicOff;
	}

	protected override void drawBaseScreen()
	{
		soundButton().draw();
		musicButton().draw();
		mSpriteShare.draw();
		mIButtonFacebook.draw();
		mIButtonTwitter.draw();
		mIButtonMoreGames.draw();
		mIButtonNoMoreAds.draw();
	}

	protected override void touchBaseScreen()
	{
		// Both picked before either switch changes the state
		ZaltevikGUIImageButton _sound = soundButton(), _music = musicButton();
		_sound.processTouch();
		_music.processTouch();
		mIButtonFacebook.processTouch();
		mIButtonTwitter.processTouch();
		mIButtonMoreGames.processTouch();
		mIButtonNoMoreAds.processTouch();
	}

	private void onSoundPressed(object _command)
	{
		// Sound is switched before the click is played, while onMusicPressed plays the click
		// before switching music. That order decides which setting each click is played under.
		ZaltevikAudioManager.instance.setSoundOn(!ZaltevikAudioManager.instance.isSoundOn());
		playButtonSound();
	}

	private void onMusicPressed(object _command)
	{
		playButtonSound();
		ZaltevikAudioManager.instance.setMusicOn(!ZaltevikAudioManager.instance.isMusicOn());
	}

	private void onSharePressed(object _command)
	{
		playButtonSound();
		// The cast expects the SOCIAL_NETWORK value that buildBaseScreen gave the Facebook or
		// Twitter button.
		ZaltevikSocialManager.instance.PostShare((ZaltevikSocialManager.SOCIAL_NETWORK)_command);
	}

	private void onMoreGamesPressed(object _command)
	{
		playButtonSound();
		ZaltevikWrapper.getInstance().launchZaltevikReferenceList();
	}

	private void onNoMoreAdsPressed(object _command)
	{
		playButtonSound();
		string _link = ZaltevikSocialManager.instance.getLinkToShare();
		string _message = ZaltevikSocialManager.instance.getShareMessage();
		// The share image URL, link and message fill the disable-banner popup, and the message is
		// passed twice.
		ZaltevikWrapper.getInstance().showPopupDisableBanner(ZaltevikUtil.GetFacebookURLImage(), _link,
			ZaltevikConstants.DESCRIPTION, _message, _message);
	}

	public virtual void onAccountPressed(object _command)
	{
		playButtonSound();
		ZaltevikWrapper.getInstance().launchZaltevikAccount();
	}
}
