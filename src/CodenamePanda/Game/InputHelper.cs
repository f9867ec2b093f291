namespace CodenamePanda.Game
{
	/// <summary>
	/// Input is a bitmask of GameInputEvent values.
	/// </summary>
	public static class InputHelper
	{
		private static readonly GameInputEvent[] order = { GameInputEvent.MOVE_LEFT, GameInputEvent.MOVE_RIGHT, GameInputEvent.MOVE_UP, GameInputEvent.MOVE_DOWN, GameInputEvent.PLANT_BOMB };

		public static int AddInput(this int input, GameInputEvent inputEvent)
		{
			return input | (int)inputEvent;
		}

		/// <summary>The one event of the mask that counts: the first move, else the bomb, else none.</summary>
		public static GameInputEvent GetInput(int input)
		{
			foreach (GameInputEvent inputEvent in order)
				if (CheckInput(input, inputEvent))
					return inputEvent;
			return GameInputEvent.NONE;
		}

		/// <summary>Whether the mask holds the event; NONE is held by an empty mask only.</summary>
		public static bool CheckInput(int input, GameInputEvent inputEvent)
		{
			return inputEvent == GameInputEvent.NONE ? input == 0 : (input & (int)inputEvent) != 0;
		}
	}
}
