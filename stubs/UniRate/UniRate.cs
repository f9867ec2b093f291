// Stand-in for the UniRate rating plugin: there is no store to rate in, so no prompt is shown.
public class UniRate {
	private static UniRate instance;
	public static UniRate Instance { get { return instance ?? (instance = new UniRate()); } }
	public string messageTitle, message, rateButtonLabel, remindButtonLabel, cancelButtonLabel;
	public void TryToPrompt() {}
	public void RateIfNetworkAvailable() {}
	public void LogEvent(bool canPromptForRating) {}
}
