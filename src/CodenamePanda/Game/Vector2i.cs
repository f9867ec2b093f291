namespace CodenamePanda.Game
{
	/// <summary>
	/// A cell of the level grid.
	/// </summary>
	public struct Vector2i
	{
		public int x;
		public int y;

		public Vector2i(int x, int y)
		{
			this.x = x;
			this.y = y;
		}

		public override bool Equals(object other)
		{
			return other is Vector2i && ((Vector2i)other).x == x && ((Vector2i)other).y == y;
		}

		public override int GetHashCode()
		{
			return x * 397 ^ y;
		}
	}
}
