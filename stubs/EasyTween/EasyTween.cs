// Stand-in for the EasyTween uGUI animation asset: an animation ends at once (its end position and
// rotation are applied) and opening and closing toggles the object.
using UnityEngine;

public class EasyTween : MonoBehaviour {
	private Vector2 endPosition;
	private Vector3 endRotation;
	private bool hasPosition, hasRotation;

	public RectTransform rectTransform { get { return GetComponent<RectTransform>() ?? gameObject.AddComponent<RectTransform>(); } }

	public void SetAnimationPosition(Vector2 start, Vector2 end, AnimationCurve entryCurve, AnimationCurve exitCurve) { endPosition = end; hasPosition = true; }
	public void SetAnimationRotation(Vector3 start, Vector3 end, AnimationCurve entryCurve, AnimationCurve exitCurve) { endRotation = end; hasRotation = true; }
	public void SetAnimationDuration(float duration) {}

	public void OpenCloseObjectAnimation() {
		if (hasPosition) rectTransform.anchoredPosition = endPosition;
		if (hasRotation) rectTransform.localEulerAngles = endRotation;
		hasPosition = hasRotation = false;
	}
}
