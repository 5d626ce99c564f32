/*
 * Builds the level grid for ZaltevikGameManager.CURRENT_WORLD into the inherited mPanel and sends
 * presses on open levels to the subclass's onLevelPressed. Levels up to the world's max level get
 * a pressable button with three stars lit by their saved count; later levels get a disabled
 * sprite. Every level gets its number as a label. updateLevelSelectionScreen replaces the whole
 * panel, so calling it again after the world or progress changes redraws the grid.
 */
using UnityEngine;

// Level picker screen base: the levels of CURRENT_WORLD in a grid panel, locked or open with best stars.
public abstract class ZaltevikMenuLevel : ZaltevikMenuScreen {
	public static string screenName = "MenuLevel";

	public bool useSoundForLevelButton = false;
	private string mTextureLevelStar, mTextureLevelStarDisabled;
	// Normal, disabled and pressed level buttons
	private string[] mTextureButtonLevel = new string[3];
	private Color mTextLevelColor = Color.white;

	private const int COLUMNS = 5;
	private const float BUTTON_SIZE = .14f;

	public void setTextureLevelStar(string _texture, string _textureDisabled)
	{
		mTextureLevelStar = _texture;
		mTextureLevelStarDisabled = _textureDisabled;
	}

	public void setTextureButtonLevel(string _texture, string _textureDisabled, string _texturePressed)
	{
		mTextureButtonLevel = new string[] { _texture, _textureDisabled, _texturePressed };
	}

	public void setTextLevelColor(Color _color)
	{
		mTextLevelColor = _color;
	}

	protected override void buildBaseScreen()
	{
		updateLevelSelectionScreen();
	}

	// Rebuilds the panel of the current world's levels
	public void updateLevelSelectionScreen()
	{
		int _world = ZaltevikGameManager.CURRENT_WORLD;
		int _maxLevel = ZaltevikGameManager.getMaxLevel(_world);
		mPanel = new ZaltevikGUIPanel(false, new Vector2(.15f, .1f), new Vector2(.7f, .7f));
		for (int i = 0; i < ZaltevikGameManager.NB_LEVELS_BY_WORLD; i++) {
			// Five columns 0.2 apart and rows 0.34 apart, in panel units. For example, index 7
			// lands in column 2, row 1, at (0.43, 0.34).
			Vector2 _position = new Vector2(.03f + (i % COLUMNS) * .2f, (i / COLUMNS) * .34f);
			// Levels are 1-based here: with _maxLevel 3, indexes 0 to 2 are open.
			if (i + 1 <= _maxLevel) {
				new ZaltevikGUIImageButton(false, mPanel, _position, BUTTON_SIZE, mTextureButtonLevel[0],
					mTextureButtonLevel[2], onLevelButtonPressed, i);
				int _stars = ZaltevikGameManager.getLevelStars(_world, i + 1);
				for (int s = 0; s < 3; s++) {
					// Stars sit 0.045 apart under the button, and the first _stars of them are
					// lit. For example, 2 stars gives lit, lit, disabled.
					new ZaltevikGUISprite(false, mPanel, _position + new Vector2(.01f + s * .045f, .24f), .04f,
						s < _stars ? mTextureLevelStar : mTextureLevelStarDisabled);
				}
			} else {
				new ZaltevikGUISprite(false, mPanel, _position, BUTTON_SIZE, mTextureButtonLevel[1]);
			}
			new ZaltevikGUILabel(mPanel, _position, new Vector2(BUTTON_SIZE, .2f), (i + 1).ToString())
				.setTextColor(mTextLevelColor);
		}
	}

	private void onLevelButtonPressed(object _command)
	{
		if (useSoundForLevelButton) playButtonSound();
		onLevelPressed(_command);
	}

	public abstract void onLevelPressed(object _command);

	protected override void drawBaseScreen()
	{
		base.drawBaseScreen();
		mPanel.draw();
	}

	protected override void touchBaseScreen()
	{
		base.touchBaseScreen();
		mPanel.processTouch();
	}

	public override void onBackButtonPressed(object _command)
	{
		playButtonSound();
		ZaltevikGUIMenu.instance.startMoveToScreen(screenName, ZaltevikMenuWorld.screenName);
	}
}
