// Stand-in for Amazon GameCircle's social API: nobody is signed in, so there is nothing to fill.
public class GameCircleSocial {
	private static GameCircleSocial instance;
	public static GameCircleSocial Instance { get { return instance ?? (instance = new GameCircleSocial()); } }
	public void FillAchievements() {}
}
