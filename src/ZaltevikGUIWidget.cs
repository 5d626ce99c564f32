using UnityEngine;

// Base of the menu widgets: parent panel, visibility and the pixel rect (y down) from fractions.
public abstract class ZaltevikGUIWidget {
	protected ZaltevikGUIPanel mPanel;
	protected bool mIsCentered;
	protected Vector2 mPosition;
	protected bool mVisible = true;

	protected ZaltevikGUIWidget(bool _isCentered, ZaltevikGUIPanel _panel, Vector2 _position)
	{
		mIsCentered = _isCentered;
		mPanel = _panel;
		mPosition = _position;
		if (_panel != null) _panel.add(this);
	}

	public void setVisible(bool _visible) { mVisible = _visible; }
	public abstract void draw();
	public virtual void processTouch() {}
	public abstract Rect getRect();

	// The parent's rect: the panel's, or the screen's
	protected Rect getParentRect()
	{
		return mPanel != null ? mPanel.getRect() : new Rect(0, 0, Screen.width, Screen.height);
	}

	// A _width x _height pixel rect at mPosition (fractions of the parent rect)
	protected Rect place(Rect _parent, float _width, float _height)
	{
		float _x = _parent.x + mPosition.x * _parent.width;
		float _y = _parent.y + mPosition.y * _parent.height;
		if (mIsCentered) {
			_x -= _width / 2f;
			_y -= _height / 2f;
		}
		return new Rect(_x, _y, _width, _height);
	}

	// The mouse in GUI pixels (y down)
	protected static Vector2 getMousePosition()
	{
		return new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
	}
}
