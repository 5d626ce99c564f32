/*
 * Builds and runs the in-game overlay. A subclass supplies texture names, positions and sizes
 * through the setters inside gameDefineTextures, and Start turns them into four full-screen panels
 * plus loose widgets: the sound switches, the stars and the no-more-ads button. Each frame, Update
 * and OnGUI pick the panel from ZaltevikGameManager's mode and state, touch or draw it with its
 * extras, then hand on to the subclass's gameUpdate and gameOnGUI. Button actions play a click,
 * then pause, resume, toggle audio, share, or load the menu, the same level or the next one.
 */
using UnityEngine;
using zaltevik;

// In-game GUI base: pause and replay buttons while playing, the pause, win and lose popups.
public abstract class ZaltevikGameGUIManager : MonoBehaviour {
	/// <summary>
	/// Scales the popup backgrounds and titles, whose width is 0.55 of this value: 1 gives 0.55 of
	/// the screen width.
	/// </summary>
	private float mPopupSize = 1f;
	private string mStarOn, mStarOff;
	private Vector2 mStarPosition, mStarSize;
	private string mFailed, mCongratulation, mBackground;
	private Vector2 mPositionFailed, mPositionCongratulation, mPositionBackground;
	// textures, each followed by its pressed one
	private string[] mPopupButtons;	// home, replay, next
	private string[] mSocialButtons;	// facebook, twitter
	private string[] mGameButtons;	// pause, replay
	private string[] mPauseButtons;	// resume, home, replay, skip level
	private string[] mSoundButtons;	// sound, sound off, music, music off
	private string[] mNoMoreAds;
	private Vector2[] mPositionsLose;	// home, replay
	private Vector2[] mPositions;	// home, replay, next, facebook, twitter, no more ads
	private float[] mSizes;	// home, replay, next, facebook, twitter

	private ZaltevikGUIPanel mPanelPlaying, mPanelPause, mPanelWin, mPanelLose;
	private ZaltevikGUIImageButton[] mSoundSwitches;	// sound on, off, music on, off: only the current one is used
	private ZaltevikGUISprite[] mStars;	// three on, three off
	private ZaltevikGUIImageButton mIButtonNoMoreAds;	// null once the banner is removed

	public abstract void gameDefineTextures();
	public abstract void gamePreStart();
	public abstract void gameUpdate();
	public abstract void gameOnGUI();

	public void setPopupSize(float _size) {
		mPopupSize = _size;
	}

	public void setTextureLevelStar(string _on, string _off, Vector2 _position, Vector2 _size) {
		mStarOn = _on;
		mStarOff = _off;
		mStarPosition = _position;
		mStarSize = _size;
	}

	public void setTexturePopupSprite(string _failed, string _congratulation, string _background) {
		mFailed = _failed;
		mCongratulation = _congratulation;
		mBackground = _background;
	}

	public void setTexturePopupGameButtons(string _home, string _homePressed, string _replay, string _replayPressed, string _next, string _nextPressed) {
		mPopupButtons = new string[] { _home, _homePressed, _replay, _replayPressed, _next, _nextPressed };
	}

	public void setTextureSocialButtons(string _facebook, string _facebookPressed, string _twitter, string _twitterPressed) {
		mSocialButtons = new string[] { _facebook, _facebookPressed, _twitter, _twitterPressed };
	}

	public void setTextureGameButtons(string _pause, string _pausePressed, string _replay, string _replayPressed) {
		mGameButtons = new string[] { _pause, _pausePressed, _replay, _replayPressed };
	}

	public void setTexturePauseButtons(string _resume, string _resumePressed, string _home, string _homePressed,
		string _replay, string _replayPressed, string _skip, string _skipPressed) {
		mPauseButtons = new string[] { _resume, _resumePressed, _home, _homePressed, _replay, _replayPressed, _skip, _skipPressed };
	}

	public void setTextureButtonSounds(string _sound, string _soundPressed, string _soundOff, string _soundOffPressed,
		string _music, string _musicPressed, string _musicOff, string _musicOffPressed) {
		mSoundButtons = new string[] { _sound, _soundPressed, _soundOff, _soundOffPressed, _music, _musicPressed, _musicOff, _musicOffPressed };
	}

	public void setNoMoreAdsTexture(string _texture, string _texturePressed) {
		mNoMoreAds = new string[] { _texture, _texturePressed };
	}

	public void setPositionPopupSprite(Vector2 _failed, Vector2 _congratulation, Vector2 _background) {
		mPositionFailed = _failed;
		mPositionCongratulation = _congratulation;
		mPositionBackground = _background;
	}

	public void setPositionPopupLoseElements(Vector2 _home, Vector2 _replay) {
		mPositionsLose = new Vector2[] { _home, _replay };
	}

	public void setPositionPopupElements(Vector2 _home, Vector2 _replay, Vector2 _next, Vector2 _facebook, Vector2 _twitter, Vector2 _noMoreAds) {
		mPositions = new Vector2[] { _home, _replay, _next, _facebook, _twitter, _noMoreAds };
	}

	public void setSizePopupElements(float _home, float _replay, float _next, float _facebook, float _twitter) {
		mSizes = new float[] { _home, _replay, _next, _facebook, _twitter };
	}

	protected void Start() {
		// Runs first, because the building below indexes the arrays and reads the names that its
		// setter calls fill; a setter left uncalled leaves a null array there.
		gameDefineTextures();
		float _popupWidth = mPopupSize * .55f;
		// Every panel covers the whole screen from the top-left, so widget positions inside them
		// are plain screen fractions.
		Vector2 _screen = new Vector2(1f, 1f);
		ZaltevikSocialManager.SOCIAL_NETWORK _facebook = ZaltevikSocialManager.SOCIAL_NETWORK.FACEBOOK;
		ZaltevikSocialManager.SOCIAL_NETWORK _twitter = ZaltevikSocialManager.SOCIAL_NETWORK.TWITTER;

		// playing: top right corner
		mPanelPlaying = new ZaltevikGUIPanel(false, Vector2.zero, _screen);
		// The pause button takes pair 0-1 of the game buttons and replay takes pair 2-3, sized
		// like the popup's home and replay buttons.
		addButton(mPanelPlaying, new Vector2(.91f, .02f), mSizes[0], mGameButtons, 0, onPausePressed);
		addButton(mPanelPlaying, new Vector2(.83f, .02f), mSizes[1], mGameButtons, 2, onReplayPressed);

		// pause: a row of four buttons, the sound and music switches below
		mPanelPause = new ZaltevikGUIPanel(false, Vector2.zero, _screen);
		new ZaltevikGUISprite(false, mPanelPause, mPositionBackground, _popupWidth, mBackground);
		ZaltevikGUIImageButton.OnTouch[] _pauseActions = { onResumePressed, onHomePressed, onReplayPressed, onSkipPressed };
		for (int i = 0; i < 4; i++) {
			// Button i uses textures 2i and 2i+1, sits at x .33, .42, .51 and .60 in turn, and
			// gets the action of the same index.
			addButton(mPanelPause, new Vector2(.33f + i * .09f, .4f), mSizes[0], mPauseButtons, i * 2, _pauseActions[i]);
		}
		mSoundSwitches = new ZaltevikGUIImageButton[4];
		for (int i = 0; i < 4; i++) {
			// These have no panel, so Update and OnGUI pick one of the sound pair and one of the
			// music pair from the current prefs. Sound sits at x .42 and music at .51, with
			// textures 2i and 2i+1.
			mSoundSwitches[i] = addButton(null, new Vector2(i < 2 ? .42f : .51f, .58f), mSizes[0], mSoundButtons, i * 2,
				i < 2 ? (ZaltevikGUIImageButton.OnTouch)onSoundPressed : onMusicPressed);
		}

		// win
		mPanelWin = new ZaltevikGUIPanel(false, Vector2.zero, _screen);
		new ZaltevikGUISprite(false, mPanelWin, mPositionBackground, _popupWidth, mBackground);
		new ZaltevikGUISprite(false, mPanelWin, mPositionCongratulation, _popupWidth, mCongratulation);
		// the three stars share the star area's width, side by side
		mStars = new ZaltevikGUISprite[6];
		// An mStarSize.x of 0.3 gives stars 0.1 wide at mStarPosition.x plus 0, 0.1 and 0.2.
		float _starWidth = mStarSize.x / 3f;
		for (int i = 0; i < 6; i++) {
			// Stars 0-2 are lit and 3-5 unlit at the same three spots; no panel owns them, so
			// OnGUI draws them itself.
			mStars[i] = new ZaltevikGUISprite(false, null, mStarPosition + new Vector2(i % 3 * _starWidth, 0f), _starWidth, i < 3 ? mStarOn : mStarOff);
		}
		addButton(mPanelWin, mPositions[0], mSizes[0], mPopupButtons, 0, onHomePressed);
		addButton(mPanelWin, mPositions[1], mSizes[1], mPopupButtons, 2, onReplayPressed);
		addButton(mPanelWin, mPositions[2], mSizes[2], mPopupButtons, 4, onNextPressed);
		addButton(mPanelWin, mPositions[3], mSizes[3], mSocialButtons, 0, onShareWinPressed, _facebook);
		addButton(mPanelWin, mPositions[4], mSizes[4], mSocialButtons, 2, onShareWinPressed, _twitter);

		// lose
		mPanelLose = new ZaltevikGUIPanel(false, Vector2.zero, _screen);
		new ZaltevikGUISprite(false, mPanelLose, mPositionBackground, _popupWidth, mBackground);
		new ZaltevikGUISprite(false, mPanelLose, mPositionFailed, _popupWidth, mFailed);
		addButton(mPanelLose, mPositionsLose[0], mSizes[0], mPopupButtons, 0, onHomePressed);
		addButton(mPanelLose, mPositionsLose[1], mSizes[1], mPopupButtons, 2, onReplayPressed);
		// The lose popup reuses the win popup's share positions and sizes.
		addButton(mPanelLose, mPositions[3], mSizes[3], mSocialButtons, 0, onShareLostPressed, _facebook);
		addButton(mPanelLose, mPositions[4], mSizes[4], mSocialButtons, 2, onShareLostPressed, _twitter);

		// in every popup, unless already bought
		if (!ZaltevikWrapper.getInstance().isBannerRemoved()) {
			// Not in any panel; it is sized like the facebook button and shown over every panel
			// except the playing one.
			mIButtonNoMoreAds = addButton(null, mPositions[5], mSizes[3], mNoMoreAds, 0, onNoMoreAdsPressed);
		}
		// Runs after everything is built, so the subclass can reach all the widgets.
		gamePreStart();
	}

	protected void Update() {
		ZaltevikGUIPanel _panel = currentPanel();
		// The pause popup's switches and the no-more-ads button are touched after the panel, since
		// no panel holds them.
		_panel.processTouch();
		if (_panel == mPanelPause) {
			soundSwitch(false).processTouch();
			soundSwitch(true).processTouch();
		}
		if (_panel != mPanelPlaying && mIButtonNoMoreAds != null) {
			mIButtonNoMoreAds.processTouch();
		}
		gameUpdate();
	}

	protected void OnGUI() {
		ZaltevikGUIPanel _panel = currentPanel();
		_panel.draw();
		if (_panel == mPanelPause) {
			soundSwitch(false).draw();
			soundSwitch(true).draw();
		}
		if (_panel == mPanelWin) {
			int _nbStars = ZaltevikGameManager.instance.getNbStars();
			for (int i = 0; i < 3; i++) {
				// With 2 stars this draws sprites 0, 1 and 5: two lit stars, then the unlit third.
				mStars[i < _nbStars ? i : i + 3].draw();
			}
		}
		if (_panel != mPanelPlaying && mIButtonNoMoreAds != null) {
			mIButtonNoMoreAds.draw();
		}
		gameOnGUI();
	}

	// the panel of the round's state
	private ZaltevikGUIPanel currentPanel() {
		// During BEFORE_END, the second between a finish and END, the playing or pause panel still
		// shows.
		if (ZaltevikGameManager.gameMode == ZaltevikGameManager.GAME_MODE.END) {
			return ZaltevikGameManager.instance.isGameWon() ? mPanelWin : mPanelLose;
		}
		return ZaltevikGameManager.gameState == ZaltevikGameManager.GAME_STATE.PAUSED ? mPanelPause : mPanelPlaying;
	}

	// the switch showing the current sound or music state
	private ZaltevikGUIImageButton soundSwitch(bool _music) {
		ZaltevikAudioManager _audio = ZaltevikAudioManager.instance;
		// Music off picks index 3, whose textures are mSoundButtons[6] and [7], the music-off
		// pair.
		return mSoundSwitches[_music ? (_audio.isMusicOn() ? 2 : 3) : (_audio.isSoundOn() ? 0 : 1)];
	}

	// a button of _textures[_index] (pressed: _index + 1) that plays the button sound before its action
	private ZaltevikGUIImageButton addButton(ZaltevikGUIPanel _panel, Vector2 _position, float _size, string[] _textures, int _index,
		ZaltevikGUIImageButton.OnTouch _action, object _command = null) {
		return new ZaltevikGUIImageButton(false, _panel, _position, _size, _textures[_index], _textures[_index + 1],
			delegate(object _c) {
				// The click goes through PlaySound, which checks the sound switch first: turning
				// sound off plays the click, turning it on does not.
				ZaltevikAudioManager.instance.PlaySound("bt_back", ZaltevikAudioManager.SOUND_TYPE.NORMAL);
				// _c is the button's own command: null unless one was given, as with the network
				// passed to the share buttons.
				_action(_c);
			}, _command);
	}

	// a level loaded from a pause starts unpaused
	private void loadLevel(string _name) {
		// Pausing sets the time scale to 0; without this, a level loaded from the pause popup
		// would begin frozen.
		Time.timeScale = 1f;
		ZaltevikUIManager.instance.startLoadLevel(_name);
	}

	private void onPausePressed(object _command) {
		ZaltevikGameManager.instance.pauseGame();
	}

	private void onResumePressed(object _command) {
		ZaltevikGameManager.instance.resumeGame();
	}

	private void onHomePressed(object _command) {
		loadLevel(ZaltevikUIManager.MENU_SCENE);
	}

	private void onReplayPressed(object _command) {
		loadLevel(ZaltevikGameManager.getLevelName());
	}

	private void onSkipPressed(object _command) {
		// From World1Level15 this stores MAX_WORLD as at least 2; onNextPressed then moves to
		// world 2, level 1 and loads "World2Level1".
		ZaltevikGameManager.unlockNextLevel();
		onNextPressed(_command);
	}

	// a win has already unlocked the next level
	private void onNextPressed(object _command) {
		ZaltevikGameManager.goToNextLevel();
		loadLevel(ZaltevikGameManager.getLevelName());
	}

	private void onSoundPressed(object _command) {
		ZaltevikAudioManager.instance.setSoundOn(!ZaltevikAudioManager.instance.isSoundOn());
	}

	private void onMusicPressed(object _command) {
		ZaltevikAudioManager.instance.setMusicOn(!ZaltevikAudioManager.instance.isMusicOn());
	}

	private void onShareWinPressed(object _command) {
		// The cast reads the network given as the button's command, which only the share buttons
		// carry.
		ZaltevikSocialManager.instance.PostMessageWin((ZaltevikSocialManager.SOCIAL_NETWORK)_command);
	}

	private void onShareLostPressed(object _command) {
		ZaltevikSocialManager.instance.PostMessageLost((ZaltevikSocialManager.SOCIAL_NETWORK)_command);
	}

	private void onNoMoreAdsPressed(object _command) {
		// Hands the banner-removal popup the image, the store link, the description and the share
		// message, the message twice.
		ZaltevikWrapper.getInstance().showPopupDisableBanner(ZaltevikUtil.GetFacebookURLImage(), ZaltevikSocialManager.instance.getLinkToShare(),
			ZaltevikConstants.DESCRIPTION, ZaltevikSocialManager.instance.getShareMessage(), ZaltevikSocialManager.instance.getShareMessage());
	}
}
