/*
 * Checks services that start from MainScene: background music turned on or off by the stored
 * musicOn value and following the player, the Everyplay panel shown only for its own UI state, and
 * the come-back notification. A test that starts twice calls Engine.Reset in between, so the
 * second start reads what the first one stored. Environment variables that a test sets are cleared
 * again in finally.
 */
using System;
using CodenamePanda;
using CodenamePanda.Api;
using CodenamePanda.EveryplayControl;
using CodenamePanda.Main;
using strange.extensions.context.impl;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class ServicesTests : GameFixture
	{
		[Fact]
		public void TheMusicPlaysOnlyWhenTheSettingsSaySo()
		{
			// Written before Engine.Start so that the start reads it.
			new SqliteDatabase("config.db").ExecuteNonQuery("UPDATE settings SET musicOn = 0");
			Engine.Start("MainScene");
			Engine.Run(5f);
			Assert.False(bgm.Instance.isPlaying());

			Engine.Reset();
			new SqliteDatabase("config.db").ExecuteNonQuery("UPDATE settings SET musicOn = 1");
			Engine.Start("MainScene");
			Engine.Run(5f);
			Assert.True(bgm.Instance.isPlaying());
		}

		[Fact]
		public void TheGameSceneSwapsInItsMusicAndTheMusicFollowsThePlayer()
		{
			StartLevel("worlds/bamboo/level02");
			Assert.Equal("sounds/041275512-china", bgm.Instance.audioBGM.clip.name);
			Assert.True(bgm.Instance.isPlaying());
			Vector3 player = Holder("PLAYER_HOLDER").GetChild(0).position;
			Engine.Run(2f);
			// Two seconds after the level starts, the music object is within 0.5 of the player's
			// starting position.
			Assert.True(Vector3.Distance(bgm.Instance.transform.position, player) < 0.5f);
		}

		[Fact]
		public void OnADeveloperDeviceTheEveryplayPanelShowsForItsStateOnly()
		{
			Environment.SetEnvironmentVariable("UNITY_DEVICE_ID", "00000000000000000000000000000001");
			try
			{
				Engine.Start("MainScene");
				Engine.Step();
				GameObject everyplay = GameObject.FindGameObjectWithTag("EveryplayObj");
				EveryplayView view = everyplay.GetComponentInChildren<EveryplayView>();
				// The signal comes from the injection binder of the Everyplay root's own context,
				// so the dispatch reaches the view.
				GlobalUIStatusSignal uiState = ((MVCSContext)everyplay.GetComponent<EveryplayRoot>().context).injectionBinder.GetInstance<GlobalUIStatusSignal>();
				uiState.Dispatch(UIState.EVERYPLAY);
				Assert.True(view.displayed);
				uiState.Dispatch(UIState.GAME);
				Assert.False(view.displayed);
			}
			finally { Environment.SetEnvironmentVariable("UNITY_DEVICE_ID", null); }
		}

		[Fact]
		public void TheComeBackNotificationIsPostedWithSoundAndVibration()
		{
			Engine.Start("MainScene");
			Engine.Run(5f);
			// After five seconds of the first start, the first notification posted is the
			// come-back one.
			Notification posted = NotificationManager.GetNotificationManager().posted[0];
			Assert.Equal("Come back and play!", posted.contentTitle);
			Assert.Equal(Notification.Default.Sound | Notification.Default.Vibrate, posted.defaults);

			// The next start is on the day the first one saved as last played: no notification.
			NotificationManager.GetNotificationManager().posted.Clear();
			Engine.Reset();
			Context.firstContext = null;
			Engine.Start("MainScene");
			Engine.Run(1f);
			Assert.Empty(NotificationManager.GetNotificationManager().posted);
		}
	}
}
