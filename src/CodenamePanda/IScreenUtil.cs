/*
 * Screen and camera helpers for screen rects, visibility checks, anchor positions, and mapping
 * recognizer rects and points into world space.
 */
using UnityEngine;

namespace CodenamePanda
{
	public interface IScreenUtil
	{
		Rect GetScreenRect(float x, float y, float width, float height);

		bool IsInCamera(GameObject go);

		Vector3 GetAnchorPosition(ScreenAnchor horizontal, ScreenAnchor vertical);

		Vector3 GetLocalScaleFromRecognizer(Bounds objectBounds, TKRect rect);

		Vector3 GetWorldPosFromRecognizer(Vector2 pos);

		TKRect GetButtonTouchRect(GameObject button);
	}
}
