namespace Assets.CodenamePanda.Scripts.API
{
	/// <summary>
	/// The two currencies of the game.
	/// </summary>
	public enum Currency
	{
		Gold,
		Diamond
	}
}
