// Stand-in for the TouchKit plugin (prime31): the TKRect touch area type.
using UnityEngine;

public struct TKRect {
	public float x, y, width, height;
	public TKRect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	public Vector2 center { get { return new Vector2(x + width / 2, y + height / 2); } }
	public bool contains(Vector2 point) { return point.x >= x && point.x <= x + width && point.y >= y && point.y <= y + height; }
}
