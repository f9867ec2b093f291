using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Example
{
	/// <summary>
	/// The start: plays the engine's part. Loads MainScene, then reads one command a line from
	/// standard input and runs frames; at the end of input it exits.
	/// </summary>
	public static class Program
	{
		private const string Help = "commands: frames N | wait SECONDS | click X Y | tap X Y | tap NAME | touch X Y | lift | press KEY | hold KEY | release KEY | screen | quit";

		public static void Main(string[] args)
		{
			Scenes.Register();
			Engine.SceneLoaded += (name, additive) => Console.WriteLine("Scene loaded: " + name + (additive ? " (additive)" : ""));
			Engine.Start("MainScene");
			Engine.Step();
			string line;
			while ((line = Console.ReadLine()) != null)
			{
				string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
				if (words.Length == 0) continue;
				if (words[0] == "quit") break;
				if (!Run(words)) Console.WriteLine(Help);
			}
		}

		private static float Number(string s)
		{
			return float.Parse(s, CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// A tap on the active object of that name, as the event system hands it on: a uGUI
		/// button is clicked, a toggle flips, and an object with an enabled collider gets the
		/// pointer click, OnMouseDown and OnMouseUp. Then a frame runs.
		/// </summary>
		public static bool Tap(string name)
		{
			GameObject target = GameObject.Find(name);
			if (target == null) return false;
			Button button = target.GetComponent<Button>();
			Toggle toggle = target.GetComponent<Toggle>();
			Collider collider = target.GetComponent<Collider>();
			if (button != null && button.interactable) button.onClick.Invoke();
			if (toggle != null && toggle.interactable) toggle.isOn = !toggle.isOn;
			if (collider == null || collider.enabled)
			{
				foreach (IPointerClickHandler handler in target.GetComponents<IPointerClickHandler>())
					if (((Behaviour)handler).isActiveAndEnabled) handler.OnPointerClick(new PointerEventData(EventSystem.current));
				if (collider != null) { target.SendMessage("OnMouseDown"); target.SendMessage("OnMouseUp"); }
			}
			Engine.Step();
			return true;
		}

		private static bool Run(string[] words)
		{
			KeyCode key;
			switch (words[0])
			{
			case "frames":
				for (int i = 0; i < (int)Number(words[1]); i++) Engine.Step();
				return true;
			case "wait":
				Engine.Run(Number(words[1]));
				return true;
			case "click":
				Input.SetMouse(new Vector2(Number(words[1]), Number(words[2])));
				Input.SetKey(KeyCode.Mouse0, true);
				Engine.Step();
				Input.SetKey(KeyCode.Mouse0, false);
				Engine.Step();
				return true;
			case "tap":
				if (words.Length == 2) return Tap(words[1]);
				Vector2 point = new Vector2(Number(words[1]), Number(words[2]));
				Input.AddTouch(point, TouchPhase.Began);
				Engine.Step();
				Input.AddTouch(point, TouchPhase.Ended);
				Engine.Step();
				return true;
			case "touch":
				Input.HoldTouch(new Vector2(Number(words[1]), Number(words[2])));
				Engine.Step();
				return true;
			case "lift":
				Input.LiftTouch();
				Engine.Step();
				return true;
			case "press":
			case "hold":
			case "release":
				if (words.Length < 2 || !Enum.TryParse(words[1], true, out key)) return false;
				// A pad button plugs a gamepad in.
				if (key >= KeyCode.JoystickButton0 && key <= KeyCode.JoystickButton11) Input.SetJoystickNames("Gamepad");
				Input.SetKey(key, words[0] != "release");
				Engine.Step();
				if (words[0] == "press") { Input.SetKey(key, false); Engine.Step(); }
				return true;
			case "screen":
				Console.Write(GUI.ScreenText());
				foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>()) Console.WriteLine("Text " + text.name + " \"" + text.text + "\"");
				foreach (Selectable selectable in UnityEngine.Object.FindObjectsOfType<Selectable>())
					Console.WriteLine(selectable.GetType().Name + " " + selectable.name + (selectable is Toggle ? (((Toggle)selectable).isOn ? " [x]" : " [ ]") : "") + (selectable.interactable ? "" : " (disabled)"));
				return true;
			default:
				return false;
			}
		}
	}
}
