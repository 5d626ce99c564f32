/*
 * Draws a text label whose rect is sized in fractions of its parent panel, or of the screen,
 * tinted with its own colour.
 */
using UnityEngine;

// A text in a rect (fractions of the parent width and height), drawn in its colour.
public class ZaltevikGUILabel : ZaltevikGUIWidget {
	public enum LabelSize { NORMAL, BIG }

	private Vector2 mSize;
	private string mText;
	private LabelSize mLabelSize;
	private Color mColor = Color.white;

	public ZaltevikGUILabel(ZaltevikGUIPanel _panel, Vector2 _position, Vector2 _size, string _text, LabelSize _labelSize = LabelSize.NORMAL)
		: base(false, _panel, _position)
	{
		mSize = _size;
		mText = _text;
		mLabelSize = _labelSize;
	}

	public void setTextColor(Color _color) { mColor = _color; }

	public override Rect getRect()
	{
		Rect _parent = getParentRect();
		return place(_parent, mSize.x * _parent.width, mSize.y * _parent.height);
	}

	public override void draw()
	{
		if (!mVisible) return;
		// Restores the previous GUI colour so that widgets drawn later are not tinted.
		Color _previous = GUI.color;
		GUI.color = mColor;
		GUI.Label(getRect(), mText);
		GUI.color = _previous;
	}
}
