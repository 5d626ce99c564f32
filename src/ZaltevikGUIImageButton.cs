/*
 * A GUI sprite that acts as a button. It draws its pressed texture while the left button is held
 * over it, and calls its callback with its command on the frame the button is released over it.
 * The hit area can be narrowed to part of the sprite's rect.
 */
using UnityEngine;

// A sprite that calls back with its command when a release falls inside its touchable rect.
public class ZaltevikGUIImageButton : ZaltevikGUISprite {
	public delegate void OnTouch(object _command);

	private Texture2D mTexturePressed;
	private OnTouch mCallback;
	private object mCommand;
	/// <summary>
	/// The default covers the whole rect.
	/// </summary>
	private Rect mTouchable = new Rect(0f, 0f, 1f, 1f);

	/// <summary>
	/// Looks both textures up by name through ZaltevikTextureManager.
	/// </summary>
	public ZaltevikGUIImageButton(bool _isCentered, ZaltevikGUIPanel _panel, Vector2 _position, float _size,
		string _texture, string _texturePressed, OnTouch _callback, object _command = null)
		: this(_isCentered, _panel, _position, _size, ZaltevikTextureManager.GetTexture(_texture),
			ZaltevikTextureManager.GetTexture(_texturePressed), _callback, _command) {}

	public ZaltevikGUIImageButton(bool _isCentered, ZaltevikGUIPanel _panel, Vector2 _position, float _size,
		Texture2D _texture, Texture2D _texturePressed, OnTouch _callback, object _command = null)
		: base(_isCentered, _panel, _position, _size, _texture)
	{
		mTexturePressed = _texturePressed;
		mCallback = _callback;
		mCommand = _command;
	}

	// Fractions of the button's own rect
	public void setTouchableRect(float _x, float _y, float _width, float _height)
	{
		mTouchable = new Rect(_x, _y, _width, _height);
	}

	private bool isMouseInside()
	{
		Rect _r = getRect();
		// Scales the fractions into the pixel rect: a rect (100, 200, 80, 40) with touchable
		// (0.25, 0, 0.5, 1) gives (120, 200, 40, 40).
		return new Rect(_r.x + mTouchable.x * _r.width, _r.y + mTouchable.y * _r.height,
			mTouchable.width * _r.width, mTouchable.height * _r.height).Contains(getMousePosition());
	}

	protected override Texture2D getDrawTexture()
	{
		return mTexturePressed != null && Input.GetMouseButton(0) && isMouseInside() ? mTexturePressed : mTexture;
	}

	public override void processTouch()
	{
		// Only a release inside a visible button counts; a press alone does nothing.
		if (!mVisible || !Input.GetMouseButtonUp(0) || !isMouseInside()) return;
		if (ZaltevikGUIUtil.debug) ZaltevikUtil.showLog("GUI touch " + (mTexture != null ? mTexture.name : "") + " " + mCommand);
		if (mCallback != null) mCallback(mCommand);
	}
}
