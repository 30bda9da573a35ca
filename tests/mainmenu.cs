/*
 * Drives the main menu scene through the base class helpers: start launches it and returns its
 * log, run feeds waits, taps and key presses and returns their log, sprite reads an object's
 * current sprite, and tapon builds a tap command. The tests cover the hour-based background, the
 * bird animation, the ad startup calls, the scrolling ground chunks, the buttons and the escape
 * key.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class mainmenu : game {

	[Fact]
	public void opening_shows_the_background_of_the_hour_flaps_the_bird_and_calls_the_ads () {
		var output = start ();
		// Night starts at hour 19, so 18:59 still expects the day background.
		Assert.Equal (DateTime.Now.Hour >= 19 ? "nightbackground" : "daybackground", sprite ("background"));
		Assert.Equal (initializeeverything.GameMode.firstplay, initializeeverything.gamemode);
		// Select is lazy, so the four 0.2 second waits only run when Assert.Equal enumerates
		// frames, each followed by one sprite read.
		var frames = Enumerable.Range (0, 4).Select (i => { run ("wait 0.2"); return sprite ("menubird"); });
		Assert.Equal (new [] { "menubird1", "menubird2", "menubird1", "menubird2" }, frames);
		Assert.Contains ("AppLovin.InitializeSdk()", output);
		Assert.Contains ("ChartboostAndroid.init(YOUR_CHARTBOOST_APP_ID, YOUR_CHARTBOOST_APP_SIGNATURE, True)", output);
		Assert.Contains ("AdMobPlugin.CreateBannerView(YOUR_ADMOB_BANNER_UNIT_ID, SmartBanner, True)", output);
	}

	[Fact]
	public void applovin_events_reach_myapplovinit_and_are_logged () {
		Assert.Contains (new string ('>', 52) + "banner shown", start ());
	}

	[Fact]
	public void ground_slides_left_with_a_new_chunk_every_four_seconds_and_chunks_past_the_left_edge_go () {
		start ();
		var chunks = GameObject.Find ("chunkmanager").transform;
		var first = chunks.GetChild (0);
		var x = first.position.x;
		run ("wait 2.9");
		// The ground moves 2 units per second, so 2.9 seconds shifts it by 5.8, checked to one
		// decimal.
		Assert.Equal (x - 2 * 2.9f, first.position.x, 1);
		Assert.Equal (2, chunks.childCount);
		var end = chunks.GetChild (1).GetChild (3);
		run ("wait 0.1");
		Assert.Equal (3, chunks.childCount);
		// The new chunk starts past the previous chunk's fourth child, at its x plus its width
		// plus a 0.1 gap.
		Assert.Equal (end.position.x + end.localScale.x + 0.1f, chunks.GetChild (2).position.x, 2);
		run ("wait 3.9");
		Assert.Equal (3, chunks.childCount);
		run ("wait 0.1");
		Assert.Equal (4, chunks.childCount);
		run ("wait 12");
		Assert.True (first.position.x < -40.47906f + 2 * Time.deltaTime);
		// A destroyed Unity object converts to false.
		Assert.False (first.gameObject);
	}

	[Fact]
	public void spawning_pauses_above_five_chunks_and_resumes_at_five () {
		start ();
		var chunks = GameObject.Find ("chunkmanager").transform;
		var extras = Enumerable.Range (0, 4).Select (i => new GameObject ("extra")).ToList ();
		extras.ForEach (e => e.transform.parent = chunks);
		run ("wait 6");
		// With four extras the count is above five, so the spawn is skipped and the count stays
		// six.
		Assert.Equal (6, chunks.childCount);
		UnityEngine.Object.Destroy (extras [0]);
		run ("wait 5");
		// Destroying one extra leaves five, so spawning resumes and the count returns to six.
		Assert.Equal (6, chunks.childCount);
	}

	[Fact]
	public void play_button_loads_gameplay () {
		start ();
		run (tapon ("playbutton"));
		Assert.Equal ("GamePlay", Application.loadedLevelName);
	}

	[Fact]
	public void rate_button_asks_for_a_review () {
		start ();
		var output = run (tapon ("ratebutton"));
		Assert.Contains ("EtceteraAndroid.askForReviewNow(", output);
		Assert.Contains ("We would really appreciate your review", output);
	}

	[Fact]
	public void more_apps_button_shows_chartboost_more_apps () {
		start ();
		Assert.Contains ("ChartboostAndroid.showMoreApps()", run (tapon ("leaderboardbutton")));
	}

	[Fact]
	public void escape_quits_and_a_tap_on_the_sky_does_nothing () {
		start ();
		// This tap hits no button, so it logs nothing.
		Assert.Equal ("", run ("tap 240 760"));
		Assert.False (Application.quit);
		run ("key escape");
		Assert.True (Application.quit);
	}

	[Fact]
	public void escape_does_not_quit_outside_firstplay () {
		start ();
		foreach (var mode in new [] { initializeeverything.GameMode.playing, initializeeverything.GameMode.gameover }) {
			initializeeverything.gamemode = mode;
			run ("key escape");
			Assert.False (Application.quit);
		}
	}
}
