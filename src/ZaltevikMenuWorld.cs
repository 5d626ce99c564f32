using UnityEngine;

// World picker screen base: back button and the world panel (the game lays the worlds out itself).
public abstract class ZaltevikMenuWorld : ZaltevikMenuScreen {
	public static string screenName = "MenuWorld";

	public string textureLevelStar;
	public bool overrideWorldDesign = false;
	// Unlocked, locked, pressed and coming-soon world buttons
	protected string[] mTextureButtonWorld;
	protected Color[] mTextWorldColor;

	public void setTextureLevelStar(string _texture)
	{
		textureLevelStar = _texture;
	}

	public void setTextureButtonWorld(string _texture, string _textureLocked, string _texturePressed, string _textureComingSoon)
	{
		mTextureButtonWorld = new string[] { _texture, _textureLocked, _texturePressed, _textureComingSoon };
	}

	public void setTextWorldColor(Color[] _colors)
	{
		mTextWorldColor = _colors;
	}

	protected override void drawBaseScreen()
	{
		base.drawBaseScreen();
		// With overrideWorldDesign the game draws mPanel itself
		if (!overrideWorldDesign && mPanel != null) mPanel.draw();
	}

	protected override void touchBaseScreen()
	{
		base.touchBaseScreen();
		if (mPanel != null) mPanel.processTouch();
	}

	public void preOnWorldPressed(object _command)
	{
		playButtonSound();
		onWorldPressed(_command);
	}

	public abstract void onWorldPressed(object _command);

	// No base world layout: the game builds the world buttons (overrideWorldDesign)
	public virtual void updateWorldSelectionScreen() {}

	public override void onBackButtonPressed(object _command)
	{
		playButtonSound();
		ZaltevikGUIMenu.instance.startMoveToScreen(screenName, ZaltevikMenuCenter.screenName);
	}
}
