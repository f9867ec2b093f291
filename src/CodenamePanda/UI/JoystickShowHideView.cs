using CodenamePanda.Game;
using UnityEngine;

namespace CodenamePanda.UI
{
	/// <summary>
	/// The on-screen joystick is shown while this component is enabled. Meanwhile a touch that
	/// begins in its area steers the player, every frame until it ends: its way from the area's
	/// centre gives the move, as the pad's left stick does, and no touch gives NONE.
	/// </summary>
	public class JoystickShowHideView : MonoBehaviour
	{
		public Rect area;
		private int finger = -1;
		private GameView game;

		void OnEnable()
		{
			Show(true);
		}

		void OnDisable()
		{
			Show(false);
		}

		void Update()
		{
			Vector2 direction = Vector2.zero;
			foreach (Touch touch in Input.touches)
			{
				Vector2 point = new Vector2(touch.position.x, Screen.height - touch.position.y);
				if (touch.phase == TouchPhase.Began && area.Contains(point))
					finger = touch.fingerId;
				if (touch.fingerId != finger)
					continue;
				if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
					finger = -1;
				else
					direction = (point - area.center) / (area.width / 2);
			}
			// A dead zone, then the nearest of the four directions; up on the screen is a negative
			// y here, as on the stick.
			int input = (int)GameInputEvent.NONE;
			if (direction.magnitude > 0.3f)
			{
				float angle = Vector2.Angle(Vector2.right, direction);
				if (angle < 45)
					input = input.AddInput(GameInputEvent.MOVE_RIGHT);
				else if (angle > 135)
					input = input.AddInput(GameInputEvent.MOVE_LEFT);
				else if (direction.y < 0)
					input = input.AddInput(GameInputEvent.MOVE_UP);
				else
					input = input.AddInput(GameInputEvent.MOVE_DOWN);
			}
			if (game == null)
				game = Object.FindObjectOfType<GameView>();
			game.gameInputSignal.Dispatch(input);
		}

		private void Show(bool shown)
		{
			foreach (Renderer part in GetComponentsInChildren<Renderer>(true))
				part.enabled = shown;
		}
	}
}
