/*
 * Plays GamePlay rounds through typed commands and checks sprites, physics, scores, printed sounds
 * and ad calls. Each test rebuilds the menu with start, enters GamePlay through the play button
 * and moves time forward in frames of 1/60 second with wait. crash sets the static score directly
 * and waits for the die sound. The base class deletes the prefs file first, and the static score
 * and game mode carry between rounds, which is why tests never run in parallel.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class gameplay : game {

	/// <summary>
	/// The body is looked up on each use, so after a reload it finds the new bird, while a
	/// reference held earlier still points at the destroyed one.
	/// </summary>
	static Rigidbody2D bird => the<Rigidbody2D> ("flappybird");

	/// <summary>From the menu's play button to a round that has run its first frame; returns what was printed.</summary>
	static string round () {
		start ();
		// A requested level is built only at the end of a frame, and Start runs on the next frame.
		// The one frame of wait 0.02 (1.2 rounded to 1) is therefore where GamePlay's scripts
		// start.
		return run (tapon ("playbutton"), "wait 0.02");
	}

	/// <summary>A round whose first tap is given, crashed with the given score.</summary>
	static string crash (int score) {
		round ();
		run ("tap 240 400");
		scoremanagment.score = score;
		var output = "";
		// The lambda keeps adding each frame's output, so the returned text holds every sound
		// printed on the way. The loop gives up after 3 × 60 = 180 frames.
		until (() => (output += run ("wait 0.017")).Contains ("diesound"), 3);
		return output;
	}

	[Fact]
	public void a_round_opens_with_a_random_background_and_bird_get_ready_and_the_best_score () {
		start ();
		// This is set after the menu is built but before GamePlay loads, so the round reads a best
		// score of 7.
		PlayerPrefs.SetInt ("highscore", 7);
		var output = run (tapon ("playbutton"), "wait 0.02");
		Assert.Contains (sprite ("background"), new [] { "daybackground", "nightbackground" });
		var colour = sprite ("flappybird").TrimEnd ('0');
		Assert.Contains (colour, new [] { "bluebird", "redbird", "yellowbird" });
		// Select is lazy: each 12-frame wait runs only when Assert.Equal reaches that element, so
		// the three sprites are read 0.2 seconds apart.
		var frames = Enumerable.Range (0, 3).Select (i => { run ("wait 0.2"); return sprite ("flappybird"); });
		Assert.Equal (new [] { colour + "1", colour + "2", colour + "1" }, frames);
		Assert.True (GameObject.Find ("getready"));
		Assert.Equal (0.5f, bird.transform.position.y);
		run ("wait 3.5");
		// After 210 frames the still-kinematic bird has not moved.
		Assert.Equal (0.5f, bird.transform.position.y);
		Assert.Equal (1, the<Transform> ("chunkmanager").childCount);
		Assert.Equal (0, scoremanagment.score);
		Assert.Equal ("digit0", sprite ("firstletter"));
		Assert.Equal (7, scoremanagment.highscore);
		Assert.Contains ("AppLovin.PreloadInterstitial()", output);
		Assert.Contains ("ChartboostAndroid.showInterstitial(defualt)", output);
	}

	[Fact]
	public void the_first_tap_starts_play_and_the_ground () {
		round ();
		var chunks = the<Transform> ("chunkmanager");
		var x = chunks.GetChild (0).position.x;
		var output = run ("tap 240 400");
		Assert.False (GameObject.Find ("getready"));
		Assert.Null (bird.GetComponent<Animator> ());
		Assert.Equal ((1.15f, false), (bird.gravityScale, bird.isKinematic));
		Assert.Contains ("sound: Main Camera", output);
		Assert.Equal (initializeeverything.GameMode.playing, initializeeverything.gamemode);
		run ("wait 1");
		Assert.True (chunks.GetChild (0).position.x < x - 2.9f);
		run ("wait 2");
		Assert.Equal (2, chunks.childCount);
		Assert.Contains (chunks.GetChild (1).FindChild ("gap").position.y, new [] { 0.9f, 1.2f });
	}

	[Fact]
	public void a_tap_flaps_up_and_tilts_the_nose_up_and_falling_tilts_it_down_with_still_wings () {
		round ();
		run ("tap 240 400", "wait 0.3");
		Assert.InRange (bird.transform.rotation.z, 15, 20);
		Assert.True (birdanimator.isbirdflappingwings);
		run ("wait 0.4");
		Assert.True (bird.velocity.y < 0);
		Assert.InRange (bird.transform.rotation.z, -40, -35);
		Assert.False (birdanimator.isbirdflappingwings);
		var wings = sprite ("flappybird");
		run ("wait 0.3");
		Assert.Equal (wings, sprite ("flappybird"));
		run ("tap 240 400");
		// The tap's frames include a physics step taking 9.81 × 1.15 / 60 ≈ 0.19 from the
		// velocity, which is why a range is checked.
		Assert.InRange (bird.velocity.y, 4, 4.25f);
		run ("wait 0.1");
		Assert.True (birdanimator.isbirdflappingwings);
	}

	[Fact]
	public void taps_above_5_45_are_ignored () {
		round ();
		run ("tap 240 400");
		bird.transform.position = new Vector3 (-1, 5.5f);
		bird.velocity = Vector2.zero;
		run ("tap 240 400");
		Assert.True (bird.velocity.y < 0);
	}

	[Fact]
	public void a_bird_tapped_at_a_steady_rhythm_scores_a_point_for_each_gap () {
		round ();
		var sounds = 0;
		// Each pass is one tap and 42 frames. Splitting on the sound line gives one piece more
		// than the count of lines found.
		for (int i = 0; i < 30 && scoremanagment.score < 2; i++) sounds += run ("tap 240 400", "wait 0.7").Split ("sound: pointsound").Length - 1;
		Assert.Equal (2, scoremanagment.score);
		Assert.Equal (2, sounds);
		Assert.False (GameObject.Find ("one"));
		Assert.Equal ("digit2", sprite ("firstletter"));
		Assert.Equal (initializeeverything.GameMode.playing, initializeeverything.gamemode);
	}

	[Fact]
	public void a_gap_that_fires_twice_counts_once () {
		round ();
		run ("tap 240 400");
		var gaps = new [] { new GameObject ("gap").AddComponent<BoxCollider2D> (), new GameObject ("gap").AddComponent<BoxCollider2D> () };
		// The handler is called directly, without physics. The first collider sent twice and the
		// second sent once must count as 2.
		foreach (var gap in new [] { gaps [0], gaps [0], gaps [1] }) bird.gameObject.SendMessage ("OnTriggerEnter2D", gap);
		Assert.Equal (2, scoremanagment.score);
	}

	[Fact]
	public void live_and_game_over_scores_show_two_and_three_digits () {
		crash (47);
		Assert.Equal (new [] { "digit4", "digit7" }, new [] { sprite ("firstletter"), sprite ("secondletter") });
		Assert.Equal (new [] { "smalldigit4", "smalldigit7" }, new [] { sprite ("firstlettercurrent"), sprite ("secondlettercurrent") });
		scoremanagment.score = 305;
		run ("wait 0.02");
		Assert.Equal (new [] { "digit3", "digit0", "digit5" }, new [] { sprite ("firstletter"), sprite ("secondletter"), sprite ("thirdletter") });
	}

	[Fact]
	public void a_crash_ends_the_run_with_the_game_over_screen_and_saves_a_better_best () {
		var output = crash (12);
		Assert.Equal (initializeeverything.GameMode.gameover, initializeeverything.gamemode);
		Assert.True (bird.isKinematic);
		foreach (var line in new [] { "sound: crashsound", "AdMobPlugin.ShowBannerView()" }) Assert.Contains (line, output);
		Assert.True (the<SpriteRenderer> ("gameover0").enabled && the<SpriteRenderer> ("gameover1").enabled);
		Assert.Equal ("medal10", sprite ("medal"));
		Assert.Equal (new [] { "smalldigit1", "smalldigit2" }, new [] { sprite ("firstletterbest"), sprite ("secondletterbest") });
		run ("wait 1.8");
		Assert.False (the<SpriteRenderer> ("playbuttongameover").enabled);
		run ("wait 0.2");
		Assert.True (the<SpriteRenderer> ("playbuttongameover").enabled && the<SpriteRenderer> ("leaderboardgameover").enabled);
		Assert.InRange (the<Transform> ("scoregui").position.y, -0.1f, 0.1f);
		crash (3);
		Assert.Equal (new [] { "smalldigit1", "smalldigit2" }, new [] { sprite ("firstletterbest"), sprite ("secondletterbest") });
		Assert.Equal (12, PlayerPrefs.GetInt ("highscore", 0));
	}

	[Fact]
	public void medals_go_to_10_to_19_and_to_20_and_more () {
		foreach (var (score, medal) in new [] { (9, null), (10, "medal10"), (19, "medal10"), (20, "medal20") }) {
			crash (score);
			Assert.Equal (medal, sprite ("medal"));
		}
	}

	[Fact]
	public void game_over_buttons_start_a_new_round_and_show_more_apps_only_after_1_9_seconds () {
		crash (1);
		// The point 328 225 is the centre of the game-over leaderboard button: 240 + 1.4 × 62.5 =
		// 327.5 and 400 − 2.8 × 62.5 = 225.
		Assert.DoesNotContain ("showMoreApps", run (tapon ("scoregui"), "tap 328 225"));
		Assert.Contains ("ChartboostAndroid.showMoreApps()", run ("wait 2", tapon ("leaderboardgameover")));
		run (tapon ("playbuttongameover"), "wait 0.02");
		Assert.Equal ((0, initializeeverything.GameMode.firstplay), (scoremanagment.score, initializeeverything.gamemode));
		Assert.True (GameObject.Find ("getready"));
	}

	[Fact]
	public void debug_mode_falls_at_once_flaps_at_5_on_space_shows_the_speed_and_tilts_30_degrees () {
		Program.debug = true;
		round ();
		run ("wait 0.3");
		Assert.True (bird.velocity.y < 0);
		Assert.Equal (bird.velocity.y.ToString (), the<GUIText> ("debugtext").text);
		run ("key space");
		// The key's frame steps physics before Update, so the velocity set there is read before
		// gravity acts on it.
		Assert.Equal (5, bird.velocity.y);
		run ("wait 0.3");
		Assert.InRange (bird.transform.rotation.z, 20, 30);
		run ("wait 0.6");
		Assert.InRange (bird.transform.rotation.z, -30, -25);
	}

	[Fact]
	public void scenereload_reloads_the_current_level () {
		round ();
		var old = bird;
		run ("tap 240 400");
		GameObject.Find ("scoremanager").GetComponent<scoremanagment> ().scenereload ();
		// The reload happens only at a frame's end, so one frame is run before the old bird can
		// test as destroyed.
		run ("wait 0.02");
		Assert.False (old);
		Assert.Equal (("GamePlay", initializeeverything.GameMode.firstplay), (Application.loadedLevelName, initializeeverything.gamemode));
	}
}
