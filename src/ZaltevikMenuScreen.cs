/*
 * Sets the order every menu screen goes through. buildScreen runs the subclass's defineScreen,
 * then the base widgets from buildBaseScreen, then initScreen. drawAll and touchScreen handle the
 * base widgets first, then the subclass's own. The back button is drawn and touched only when
 * mIButtonBack is non-null.
 */
using UnityEngine;

// Common base of the menu screens: build sequence (define, base widgets, init), draw and touch.
public abstract class ZaltevikMenuScreen : MonoBehaviour {
	protected ZaltevikGUIImageButton mIButtonBack;
	protected ZaltevikGUIPanel mPanel;
	public string textureButtonBack;
	public string textureButtonBackPressed;

	public abstract void defineScreen();
	public abstract void initScreen();
	public abstract void drawScreen();
	public abstract void processTouch();

	public void setTextureButtonBack(string _texture, string _texturePressed)
	{
		textureButtonBack = _texture;
		textureButtonBackPressed = _texturePressed;
	}

	public void buildScreen()
	{
		defineScreen();
		buildBaseScreen();
		initScreen();
	}

	public void drawAll()
	{
		drawBaseScreen();
		drawScreen();
	}

	public void touchScreen()
	{
		touchBaseScreen();
		processTouch();
	}

	// The base's own widgets
	protected virtual void buildBaseScreen() {}
	protected virtual void drawBaseScreen()
	{
		if (mIButtonBack != null) mIButtonBack.draw();
	}
	protected virtual void touchBaseScreen()
	{
		if (mIButtonBack != null) mIButtonBack.processTouch();
	}

	public virtual void onBackButtonPressed(object _command) {}

	protected void playButtonSound()
	{
		// Every button click plays the same sound name.
		ZaltevikAudioManager.instance.PlaySound("bt_back", ZaltevikAudioManager.SOUND_TYPE.NORMAL);
	}
}
