// Stand-in for the Unbiased Time plugin (a clock the player cannot set back): here it is the
// system clock.
using System;

public class UnbiasedTime {
	private static UnbiasedTime instance;
	public static UnbiasedTime Instance { get { return instance ?? (instance = new UnbiasedTime()); } }
	public DateTime Now() { return DateTime.Now; }
}
