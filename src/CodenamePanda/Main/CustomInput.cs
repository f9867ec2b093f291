/*
 * Polls input once per frame through a coroutine on the injected routine runner and copies it into
 * a fixed pool of reusable CustomTouch objects. On any platform other than the three Windows ones
 * it mirrors Unity's touches, tracking start and end positions, distance travelled and elapsed
 * time. On those Windows platforms it emulates a single touch in slot 0 from the left mouse
 * button. Callers read touchCount and GetTouch(i); slots at or beyond touchCount keep whatever an
 * earlier frame wrote.
 */
using UnityEngine;
using System.Collections;

namespace CodenamePanda.Main {

	/// <summary>
	/// Mutable record for one slot, overwritten in place each frame; the mouse path resets fingerId
	/// to -1 once a touch has finished.
	/// </summary>
	public class CustomTouch {

		public int fingerId = -1;
		public TouchPhase phase;
		public Vector2 position;
		public Vector2 deltaPosition;
		public Vector2 beganPosition;
		public Vector2 endedPosition;
		public float distance;
		public float distanceRelative;
		public float touchTime;

	}

	public class CustomInput : ICustomInput {

		/// <summary>
		/// SetTouches indexes the pool by Unity's touch index, so this is the number of
		/// simultaneous touches it can hold.
		/// </summary>
		public const int maxTouches = 10;
		public CustomTouch[] touch { get; private set; }
		public int touchCount { get; private set; }
		private Vector2 lastMousePosition;

		[Inject]
		public IRoutineRunner routineRunner { get; set; }

		/// <summary>
		/// Strange calls this after injection, so routineRunner is set; the pool must be filled
		/// before the coroutine's first SetTouches reads it.
		/// </summary>
		[PostConstruct]
		public void PostConstruct() {
			touchCount = 0;
			touch = new CustomTouch[maxTouches];
			for(int i = 0; i < maxTouches; i++) {
				touch[i] = new CustomTouch();
			}
			routineRunner.StartCoroutine(Update());
		}

		/// <summary>
		/// Yielding null resumes on the next frame, and the loop has no exit, so polling lasts as
		/// long as the runner.
		/// </summary>
		private IEnumerator Update() {
			while(true) {
				SetTouches();
				yield return null;
			}
		}

		/// <summary>
		/// Returns the pooled object itself, so its fields change under the caller on the next
		/// frame.
		/// </summary>
		public CustomTouch GetTouch(int index) {
			return touch[index];
		}

		public void SetTouches() {
			if(IsInputTouchDevice()) {
				touchCount = Input.touchCount;
					for(int i = 0; i < Input.touchCount; i++) {
						Touch t = Input.GetTouch(i);
						CustomTouch ct = touch[i];
						ct.fingerId = t.fingerId;
						ct.phase = t.phase;
						ct.position = t.position;
						ct.deltaPosition = t.deltaPosition;
						// Time is added before the Began check, so a new touch starts at 0 and
						// later phases accumulate deltaTime.
						ct.touchTime += t.deltaTime;
						if(t.phase == TouchPhase.Began) {
							ct.touchTime = 0f;
							ct.beganPosition = t.position;
							// Clears the previous touch's end point so it is not reported for the
							// new touch.
							ct.endedPosition = new Vector2();
						}
						else if(t.phase == TouchPhase.Canceled || t.phase == TouchPhase.Ended) {
							ct.endedPosition = t.position;
						}
						ct.distance = Vector2.Distance(ct.position, ct.beganPosition);
						// Normalised by screen height, e.g. 540 px of travel on a 1080 px high
						// screen gives 0.5.
						ct.distanceRelative = ct.distance / Screen.height;
					}
			}
			else{
				// Order matters: on the press frame GetMouseButton is also true, so the Down block
				// below overrides this with Began and zeroes distance and time.
				if(Input.GetMouseButton(0))
				{
					touch[0].position = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
					touch[0].distance = Vector2.Distance(touch[0].position, touch[0].beganPosition);
					touch[0].distanceRelative = touch[0].distance / Screen.height;
					touch[0].phase = TouchPhase.Moved;
					touch[0].deltaPosition = touch[0].position - lastMousePosition;
					touch[0].touchTime += Time.deltaTime;
					lastMousePosition = touch[0].position;
				}

				if(Input.GetMouseButtonDown(0)) {
					touchCount = 1;
					touch[0].fingerId = 0;
					touch[0].phase = TouchPhase.Began;
					touch[0].position = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
					touch[0].beganPosition = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
					touch[0].endedPosition = new Vector2();
					touch[0].distance = 0f;
					touch[0].distanceRelative = 0f;
					touch[0].touchTime = 0f;
				}

				if(Input.GetMouseButtonUp(0)) {
					touchCount = 1;
					touch[0].fingerId = 0;
					touch[0].phase = TouchPhase.Ended;
					touch[0].position = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
					touch[0].endedPosition = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
					touch[0].distance = Vector2.Distance(touch[0].position, touch[0].beganPosition);
					touch[0].distanceRelative = touch[0].distance / Screen.height;
					touch[0].deltaPosition = touch[0].position - lastMousePosition;
					touch[0].touchTime += Time.deltaTime;
				}
				else if(touch[0].phase == TouchPhase.Ended && touch[0].fingerId != -1) {
					Reset();
				}
			}
		}

		/// <summary>
		/// Only WindowsEditor, WindowsPlayer and WindowsWebPlayer count as mouse platforms; every
		/// other platform, editors included, takes the touch path.
		/// </summary>
		private bool IsInputTouchDevice() {
			if(Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsWebPlayer) {
				return false;
			}
			else {
				return true;
			}
		}

		/// <summary>
		/// Leaves phase at Ended, and fingerId -1 keeps the check above from firing again until the
		/// next press.
		/// </summary>
		private void Reset() {
			touchCount = 0;
			touch[0].fingerId = -1;
		}

	}

}
