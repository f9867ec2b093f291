// Stand-in for the TouchKit plugin (prime31): the TKRect touch area, a multi-touch button
// recognizer and its registration. No touches are recognized here: the host's touches
// go to the game's own input code.
using System;
using System.Collections.Generic;
using UnityEngine;

public struct TKRect {
	public float x, y, width, height;
	public TKRect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	public Vector2 center { get { return new Vector2(x + width / 2, y + height / 2); } }
	public float xMin { get { return x; } }
	public float xMax { get { return x + width; } }
	public float yMin { get { return y; } }
	public float yMax { get { return y + height; } }
}

public class TKMultiTouchButtonRecognizer {
	public int zIndex;
	public TKRect? boundaryFrame;
	public event Action<TKMultiTouchButtonRecognizer> onSelectedEvent, onDeselectedEvent, onTouchUpInsideEvent;
	public TKMultiTouchButtonRecognizer(TKRect defaultFrame, float touchPadding) { boundaryFrame = defaultFrame; }
}

public static class TouchKit {
	public static void addGestureRecognizer(TKMultiTouchButtonRecognizer recognizer) {}
}
