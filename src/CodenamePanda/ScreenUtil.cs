/*
 * Converts between screen pixels and world units for the main orthographic camera. Half the view
 * height is orthographicSize, and half the width is that scaled by the aspect ratio. World offsets
 * are measured from the camera's position, so the camera's x and y are treated as the screen's
 * centre.
 */
using UnityEngine;

namespace CodenamePanda
{
	/// <summary>
	/// Screen and touch-area arithmetic over the main camera, which looks down its forward axis
	/// with an orthographic size.
	/// </summary>
	public class ScreenUtil : IScreenUtil
	{
		public Rect GetScreenRect(float x, float y, float width, float height)
		{
			// Takes fractions of the screen, not pixels: (0.5, 0, 0.5, 0.25) on a 1920x1080 screen
			// gives x 960, y 0, width 960, height 270.
			return new Rect(x * Screen.width, y * Screen.height, width * Screen.width, height * Screen.height);
		}

		public bool IsInCamera(GameObject go)
		{
			Vector3 offset = go.transform.position - Camera.main.transform.position;
			return Mathf.Abs(offset.x) <= HalfWidth() && Mathf.Abs(offset.y) <= Camera.main.orthographicSize;
		}

		public Vector3 GetAnchorPosition(ScreenAnchor horizontal, ScreenAnchor vertical)
		{
			Vector3 position = Camera.main.transform.position;
			position.x += horizontal == ScreenAnchor.LEFT ? -HalfWidth() : horizontal == ScreenAnchor.RIGHT ? HalfWidth() : 0;
			position.y += vertical == ScreenAnchor.BOTTOM ? -Camera.main.orthographicSize : vertical == ScreenAnchor.TOP ? Camera.main.orthographicSize : 0;
			return position;
		}

		public Vector3 GetLocalScaleFromRecognizer(Bounds objectBounds, TKRect rect)
		{
			return new Vector3(rect.width * UnitsPerPixel() / objectBounds.size.x, rect.height * UnitsPerPixel() / objectBounds.size.y, 1);
		}

		public Vector3 GetWorldPosFromRecognizer(Vector2 pos)
		{
			return Camera.main.ScreenToWorldPoint(pos);
		}

		public TKRect GetButtonTouchRect(GameObject button)
		{
			Bounds bounds = button.GetComponent<Renderer>().bounds;
			float pixelsPerUnit = 1 / UnitsPerPixel();
			Vector3 offset = bounds.min - Camera.main.transform.position;
			// The rect starts at the bounds' lower left corner in pixels, counted from the
			// screen's lower left by adding half the screen to the offset from the camera.
			return new TKRect(Screen.width / 2f + offset.x * pixelsPerUnit, Screen.height / 2f + offset.y * pixelsPerUnit, bounds.size.x * pixelsPerUnit, bounds.size.y * pixelsPerUnit);
		}

		private float UnitsPerPixel()
		{
			// World units per pixel: size 5 on a 1080-pixel-high screen gives 10/1080, about
			// 0.0093.
			return Camera.main.orthographicSize * 2 / Screen.height;
		}

		private float HalfWidth()
		{
			return Camera.main.orthographicSize * Screen.width / Screen.height;
		}
	}
}
