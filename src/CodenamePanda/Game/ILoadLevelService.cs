/*
 * Service that loads a level given its path string.
 */
namespace CodenamePanda.Game
{
	public interface ILoadLevelService
	{
		void LoadLevel(string levelPath);
	}
}
