/*
 * Shows a TouchKit multi-touch button mirrored by a sprite in the scene. Awake places the sprite
 * at the centre of the button's screen rectangle and scales it to that rectangle's world size. It
 * then rescales the sprite when the button is selected, deselected or touched up. GetWorldPos and
 * GetLocalScale convert screen coordinates to world points through the main camera at its far clip
 * plane.
 */
using UnityEngine;

public class DemoTwo : MonoBehaviour {
	private Vector2 _scrollPosition;
	private GameObject sprite;

	private void Awake() {
		sprite = GameObject.Find("SpriteExample");

		TKMultiTouchButtonRecognizer button = new TKMultiTouchButtonRecognizer(new TKRect(200, 20, 50, 50), 10);
		button.zIndex = 1;
		Vector3 pos = GetWorldPos(button.boundaryFrame.Value);
		sprite.transform.position = pos;

		// Scale sprite to same size as button
		Vector3 scale = GetLocalScale(sprite.renderer.bounds, button.boundaryFrame.Value);
		// GetLocalScale gives the ratio of target size to current rendered size, so it is
		// multiplied into the existing scale. For example, a sprite 2 units wide over a rectangle
		// 4 units wide gets twice its current x scale.
		sprite.transform.localScale = new Vector3(sprite.transform.localScale.x * scale.x, sprite.transform.localScale.y * scale.y, 1f);

		// The original frame is kept so deselection and touch-up restore the sprite to it, while
		// selection uses whatever frame the recognizer reports at that moment.
		TKRect rect = button.boundaryFrame.Value;
		button.onSelectedEvent += (r) => { 
			Vector3 newScale = GetLocalScale(sprite.renderer.bounds, r.boundaryFrame.Value);
			sprite.transform.localScale = new Vector3(sprite.transform.localScale.x * newScale.x, sprite.transform.localScale.y * newScale.y, 1f);
		};
		button.onDeselectedEvent += (r) => { 
			Vector3 newScale = GetLocalScale(sprite.renderer.bounds, rect);
			sprite.transform.localScale = new Vector3(sprite.transform.localScale.x * newScale.x, sprite.transform.localScale.y * newScale.y, 1f);
		};
		button.onTouchUpInsideEvent += (r) => { 
			Vector3 newScale = GetLocalScale(sprite.renderer.bounds, rect);
			sprite.transform.localScale = new Vector3(sprite.transform.localScale.x * newScale.x, sprite.transform.localScale.y * newScale.y, 1f);
		};

		TouchKit.addGestureRecognizer(button);
	}

	private void Update() {

	}

	private void OnGUI () {

	}

    private Vector3 GetLocalScale(Bounds objectBounds, TKRect rect) {
        // Target scale percentage
        float sizeX = Mathf.Abs(objectBounds.max.x - objectBounds.min.x);
        float sizeY = Mathf.Abs(objectBounds.max.y - objectBounds.min.y);

        var min = new Vector3(rect.xMin, rect.yMax, 0f);
        var max = new Vector3(rect.xMax, rect.yMax, 0f);
		var min2 = new Vector3(rect.xMax, rect.yMin, 0f);
		var max2 = new Vector3(rect.xMax, rect.yMax, 0f);
		min = Camera.main.ScreenToWorldPoint(new Vector3(min.x, min.y, Camera.main.farClipPlane));
		max = Camera.main.ScreenToWorldPoint(new Vector3(max.x, max.y, Camera.main.farClipPlane));
		min2 = Camera.main.ScreenToWorldPoint(new Vector3(min2.x, min2.y, Camera.main.farClipPlane));
		max2 = Camera.main.ScreenToWorldPoint(new Vector3(max2.x, max2.y, Camera.main.farClipPlane));
		// Width is taken from the two points along the rectangle's yMax edge, and height from max
		// and min2, which both lie on the xMax edge.
		float cam_width = Mathf.Abs(max.x - min.x);
		float cam_height = Mathf.Abs(max.y - min2.y);

		return new Vector3(cam_width / sizeX, cam_height / sizeY, 0f);
    }

   	private Vector3 GetWorldPos(TKRect rect) {
		Vector3 pos = new Vector3(rect.center.x, rect.center.y, 0);
		pos = Camera.main.ScreenToWorldPoint(new Vector3(pos.x, pos.y, Camera.main.farClipPlane));
		return pos;
    }

}
