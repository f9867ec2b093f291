// Stand-in for the Everyplay SDK: keeps whether a recording runs; nothing is recorded or posted.
public static class Everyplay {
	private static bool recording;
	public static bool IsRecording() { return recording; }
	public static void StartRecording() { recording = true; }
	public static void StopRecording() { recording = false; }
}
