/*
 * Draws one texture at a position set by the base widget, its width a fraction of the parent and
 * its height following the texture's aspect; subclasses change the drawn texture through
 * getDrawTexture.
 */
using UnityEngine;

// An image _size wide (fraction of the parent width), as high as its texture's aspect gives.
public class ZaltevikGUISprite : ZaltevikGUIWidget {
	protected float mSize;
	protected Texture2D mTexture;

	public ZaltevikGUISprite(bool _isCentered, ZaltevikGUIPanel _panel, Vector2 _position, float _size, string _texture)
		: this(_isCentered, _panel, _position, _size, ZaltevikTextureManager.GetTexture(_texture)) {}

	public ZaltevikGUISprite(bool _isCentered, ZaltevikGUIPanel _panel, Vector2 _position, float _size, Texture2D _texture)
		: base(_isCentered, _panel, _position)
	{
		mSize = _size;
		mTexture = _texture;
	}

	public override Rect getRect()
	{
		Rect _parent = getParentRect();
		float _width = mSize * _parent.width;
		// A 1280-wide parent and size 0.1 give a width of 128 pixels; a 64x32 texture then gives a
		// height of 64. With no texture the height is 0 and draw does nothing.
		return place(_parent, _width, mTexture == null ? 0f : _width * mTexture.height / mTexture.width);
	}

	public override void draw()
	{
		if (mVisible && mTexture != null) GUI.DrawTexture(getRect(), getDrawTexture());
	}

	protected virtual Texture2D getDrawTexture() { return mTexture; }
}
