/*
 * Groups widgets under one rect. Children register themselves through their constructor, and the
 * panel draws and touches them in that order, skipping all of them while it is hidden.
 */
using UnityEngine;
using System.Collections.Generic;

// A screen area (fractions of the screen) whose children are placed relative to it.
public class ZaltevikGUIPanel : ZaltevikGUIWidget {
	private Vector2 mSize;
	private List<ZaltevikGUIWidget> mChildren = new List<ZaltevikGUIWidget>();

	public ZaltevikGUIPanel(bool _isCentered, Vector2 _position, Vector2 _size) : base(_isCentered, null, _position)
	{
		mSize = _size;
	}

	public void add(ZaltevikGUIWidget _child) { mChildren.Add(_child); }

	public override Rect getRect()
	{
		// The size is taken as fractions of the screen, not of the parent rect: (1, 1) covers the
		// whole screen.
		return place(getParentRect(), mSize.x * Screen.width, mSize.y * Screen.height);
	}

	public override void draw()
	{
		if (!mVisible) return;
		foreach (ZaltevikGUIWidget _child in mChildren) _child.draw();
	}

	public override void processTouch()
	{
		if (!mVisible) return;
		foreach (ZaltevikGUIWidget _child in mChildren) _child.processTouch();
	}
}
