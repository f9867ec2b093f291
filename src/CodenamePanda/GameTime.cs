/*
 * Keeps a pausable game clock and a countdown timer in static fields that are advanced by this
 * component's Update each frame. While paused, each frame adds to running paused totals. While
 * running, elapsed time and frame count are recomputed relative to the last Reset minus those
 * totals. Reset starts the countdown, StopTimer halts it and AddGameTime extends it.
 */
using System;
using UnityEngine;

namespace CodenamePanda
{
	public class GameTime : MonoBehaviour
	{
		/// <summary>Event that is fired when the game timer ends.</summary>
		public static System.Action timerEndedEvent { get; set;	}
		
		//Time of the current game (counting from last reset)
		private static bool isPaused=true;
		private static float _time = 0f;
		private static int _frameCount = 1;
		private static float _pausedTime = 0f;
		private static int _pausedFrames = 0;
		private static int _currentGameStartFrame = 0;
		private static float _currentGameStartTime = Time.time;
		private static float _timeLeft = 0f;
		private static bool _isTimerRunning = false;
		
		public static float time {
			get { return _time;	}
		}
		
		public static float timeLeft {
			get { return _timeLeft; }
		}
		
		public static int frameCount {
			get { return _frameCount; }
		}
		
		private void Update() {
			if (isPaused) {
				_pausedTime+=Time.deltaTime;
				_pausedFrames++;
			} else {
				// For example, if Reset ran at Time.time 10 and the game has been paused for 2
				// seconds since, then at Time.time 15 this gives 3.
				_time = Time.time-_pausedTime-_currentGameStartTime;
				_frameCount = Time.frameCount - _pausedFrames - _currentGameStartFrame;
				
				if (_isTimerRunning) {
					// Once at zero, timerEndedEvent fires on every unpaused frame until StopTimer,
					// AddGameTime or Reset moves the timer off zero or stops it.
					if (_timeLeft <= 0) {
						_timeLeft = 0;
						if (timerEndedEvent != null)
							timerEndedEvent();
					} else {
						_timeLeft -= Time.deltaTime;
					}
				}
			}
		}
		
		//Pause the game time
		public static void Pause () {
			isPaused=true;
		}
		
		//Resume the game time
		public static void Resume () {
			isPaused=false;
		}
		
		//Reset the game time
		public static void Reset (float timeLeft) {
			isPaused=false;
			_time=0;
			_frameCount = 1;
			_pausedTime=0;
			_pausedFrames = 0;
			_currentGameStartTime=Time.time;
			// Subtracting one makes frameCount read 1 on the frame Reset is called, matching the
			// value _frameCount is set to below.
			_currentGameStartFrame = Time.frameCount - 1;
			_timeLeft = timeLeft;
			_isTimerRunning = true;
		}

		public static void StopTimer() {
			_isTimerRunning = false;
		}

		public static void AddGameTime(float timeAdd) {
			_timeLeft += timeAdd;
		}
	}
}
