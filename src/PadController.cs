using UnityEngine;

/// <summary>
/// Polls the first gamepad through the engine's input: the buttons are joystick keys, the sticks,
/// triggers and d-pad are axes. Each instance keeps its own previous frame, so isPressed and
/// isReleased see the edges between two of its Update calls; as a scene component it updates
/// itself every frame.
/// </summary>
public class PadController : MonoBehaviour
{
	private static readonly string[] analogAxes = { "LeftX", "LeftY", "RightX", "RightY", "LeftTrigger", "RightTrigger" };
	private const float dpadThreshold = 0.5f;
	private readonly bool[] current = new bool[13];
	private readonly bool[] previous = new bool[13];

	public void Start()
	{
		Poll();
		System.Array.Copy(current, previous, current.Length);
	}

	public void Update()
	{
		System.Array.Copy(current, previous, current.Length);
		Poll();
		// A pad plugged in or out changes the input method, and InputVariant raises the change.
		CodenamePanda.InputVariant.GetInputVariant();
	}

	private void Poll()
	{
		for (int i = 0; i < current.Length; i++)
			current[i] = IsHeld((ControllerButtons)i);
	}

	private bool IsHeld(ControllerButtons button)
	{
		switch (button)
		{
			case ControllerButtons.UP: return Input.GetAxis("DPadY") > dpadThreshold;
			case ControllerButtons.DOWN: return Input.GetAxis("DPadY") < -dpadThreshold;
			case ControllerButtons.LEFT: return Input.GetAxis("DPadX") < -dpadThreshold;
			case ControllerButtons.RIGHT: return Input.GetAxis("DPadX") > dpadThreshold;
			case ControllerButtons.BUTA: return Input.GetKey(KeyCode.JoystickButton0);
			case ControllerButtons.BUTB: return Input.GetKey(KeyCode.JoystickButton1);
			case ControllerButtons.BUTX: return Input.GetKey(KeyCode.JoystickButton2);
			case ControllerButtons.BUTY: return Input.GetKey(KeyCode.JoystickButton3);
			case ControllerButtons.LEFTTOP: return Input.GetKey(KeyCode.JoystickButton4);
			case ControllerButtons.RIGHTTOP: return Input.GetKey(KeyCode.JoystickButton5);
			case ControllerButtons.LAS_BUTTON: return Input.GetKey(KeyCode.JoystickButton8);
			case ControllerButtons.RAS_BUTTON: return Input.GetKey(KeyCode.JoystickButton9);
			default: return Input.GetKey(KeyCode.JoystickButton10);
		}
	}

	public int PadCount()
	{
		int count = 0;
		foreach (string name in Input.GetJoystickNames())
			if (!string.IsNullOrEmpty(name)) count++;
		return count;
	}

	public bool isNameConnected(string name)
	{
		foreach (string pad in Input.GetJoystickNames())
			if (pad.Contains(name)) return true;
		return false;
	}

	public float getAnalog(ControllerAnalogs analog)
	{
		return Input.GetAxis(analogAxes[(int)analog]);
	}

	/// <summary>True in the update in which the button went down.</summary>
	public bool isPressed(ControllerButtons button)
	{
		return current[(int)button] && !previous[(int)button];
	}

	/// <summary>True while the button is held.</summary>
	public bool isDown(ControllerButtons button)
	{
		return current[(int)button];
	}

	/// <summary>True in the update in which the button came up.</summary>
	public bool isReleased(ControllerButtons button)
	{
		return !current[(int)button] && previous[(int)button];
	}
}
