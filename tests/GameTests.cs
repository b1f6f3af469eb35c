/*
 * Xunit tests drive the game through Program's commands and direct collider messages, then check
 * Program.State, controller fields and the lines the stubs print. Each test gets a fresh instance
 * whose constructor clears stored prefs, marks game services disconnected, captures console output
 * and rebuilds the scene. Helpers deliver the one live ball to a chosen half, either directly or
 * by steering the catcher and letting the ball fly in.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests {
	GameController game;
	StringWriter output = new StringWriter ();

	public GameTests () {
		EncryptedPlayerPrefs.values.Clear ();
		UM_GameServiceManager.instance.ConnectionSate = UM_ConnectionState.DISCONNECTED;
		// Must precede Scene, whose Awake and Start already print the connect and banner lines the
		// first test counts.
		Console.SetOut (output);
		game = Program.Scene ();
	}

	GameObject Ball () {
		return GameObject.scene.Single ();
	}

	// Hands the ball to the collider of its own colour, or of the other.
	void Hand (bool own) {
		// A light ball goes to acik when own is true, and a dark ball goes to acik when own is
		// false.
		GameObject ball = Ball ();
		(own == (ball.tag == "AcikMaviTop") ? Program.acik : Program.koyu).SendMessage ("OnTriggerEnter2D", ball.GetComponent<Collider2D> ());
	}

	// From a new play, turns the catcher so the ball meets its own half, or the other, and runs until it arrives.
	void Meet (bool own) {
		GameObject ball = Ball ();
		// With the catcher at 0, a light ball from above meets its own half; when that pairing is
		// not the wanted one, a tap turns the catcher 180 degrees.
		if (own != ((ball.tag == "AcikMaviTop") == (ball.transform.position.y > 0))) {
			Program.Run ("tap");
		}
		// The turn takes 0.6 s at 5 degrees a frame, and the ball needs about 0.89 s to reach
		// radius 1.
		Program.Run ("wait 1");
	}

	int Count (string line) {
		return output.ToString ().Split ('\n').Count (l => l.Trim () == line);
	}

	[Fact]
	public void LaunchShowsTheMenuAndSpins () {
		Assert.Equal (1, Count ("game services: connect"));
		Assert.Equal (1, Count ("ads: banner at LowerCenter"));
		Program.Run ("wait 2.5");
		// On the menu the catcher spins 1.2 degrees a frame: 150 frames give 180, the tap frame
		// gives 181.2, and no ball is spawned.
		Assert.Equal ("shown: playButton soundButton statsButton leadButton ustBant logo | score  | finish  | best  | sound alpha 1 | angle 180", Program.State ());
		Program.Run ("tap");
		Assert.Equal (181.2, game.transform.rotation.angle, 2);
		Assert.Empty (GameObject.scene);
	}

	[Fact]
	public void PlayShowsTheBarSpawnsABallAndTurnsTheCatcherTo0 () {
		Program.Run ("wait 1");
		Program.Run ("click playButton");
		Assert.StartsWith ("shown: ustBar playScore |", Program.State ());
		Vector3 p = Ball ().transform.position;
		Assert.Equal (5, Math.Abs (p.y));
		Assert.Equal (-4.5f * Math.Sign (p.y), Ball ().rigidbody2D.velocity.y);
		Program.Run ("wait 0.5");
		Assert.Equal (0, game.transform.rotation.angle);
		// This tap leaves the catcher off 0, so the later check shows that a new play turns it
		// back.
		Program.Run ("tap");
		Hand (false);
		Program.Run ("click reStart");
		Program.Run ("click playButton");
		Program.Run ("wait 0.7");
		Assert.Equal (0, game.transform.rotation.angle);
	}

	[Fact]
	public void EachTapTurnsTheCatcherTo180AndBackAt300DegreesASecond () {
		Program.Run ("click playButton");
		Program.Run ("tap");
		Program.Run ("wait 0.3");
		// The tap frame and 18 more, at 5 degrees each, turn the catcher 95 degrees down from 0,
		// wrapping to 265; the next 18 frames stop at 180.
		Assert.Equal (265, game.transform.rotation.angle, 2);
		Program.Run ("wait 0.3");
		Assert.Equal (180, game.transform.rotation.angle);
		Program.Run ("tap");
		Assert.Equal (175, game.transform.rotation.angle, 2);
	}

	[Fact]
	public void ABallMeetingItsOwnHalfScoresAndANewOneComes () {
		Program.Run ("click playButton");
		Meet (true);
		Assert.Equal (1, Count ("sound point"));
		Assert.Equal ("1", game.scoreTxt.text);
		Assert.Single (GameObject.scene);
	}

	[Fact]
	public void ABallMeetingTheOtherHalfEndsTheRound () {
		Program.Run ("click playButton");
		Hand (true);
		Hand (true);
		Meet (false);
		Assert.Equal (1, Count ("sound dead"));
		// The score label reads 0 after the loss, while finish and best hold the 2 points.
		Assert.StartsWith ("shown: ustBant logo reStart finishScore finishHighScore | score 0 | finish 2 | best 2 |", Program.State ());
		Assert.Empty (GameObject.scene);
	}

	[Fact]
	public void RestartBringsBackTheMenu () {
		Program.Run ("click playButton");
		Hand (false);
		Program.Run ("click reStart");
		Assert.StartsWith ("shown: playButton soundButton statsButton leadButton ustBant logo |", Program.State ());
	}

	[Fact]
	public void SoundOffDimsTheButtonAndPlaysNothingUntilTurnedOn () {
		Program.Run ("click soundButton");
		Program.Run ("click playButton");
		Program.Run ("wait 0.1");
		Assert.Equal (0.25f, game.soundButton.GetComponent<UISprite> ().alpha);
		Hand (true);
		Hand (false);
		Program.Run ("click reStart");
		Program.Run ("click soundButton");
		Program.Run ("wait 0.1");
		Assert.Equal (1, game.soundButton.GetComponent<UISprite> ().alpha);
		Assert.DoesNotContain ("sound ", output.ToString ());
	}

	[Theory]
	[InlineData ("statsButton", "game services: leaderboards shown")]
	[InlineData ("leadButton", "game services: achievements shown")]
	public void ServiceButtonsShowTheirScreenWhenConnectedAndConnectWhenNot (string button, string shown) {
		Program.Run ("click " + button);
		// The first click shows the screen because Scene already connected; once forced offline,
		// the second click connects instead.
		UM_GameServiceManager.instance.ConnectionSate = UM_ConnectionState.DISCONNECTED;
		Program.Run ("click " + button);
		Assert.Equal (1, Count (shown));
		Assert.Equal (2, Count ("game services: connect"));
	}

	[Fact]
	public void AnInterstitialShowsOnEveryOtherLoss () {
		int[] shown = new int[3];
		for (int i = 0; i < 3; i++) {
			Program.Run ("click reStart");
			Program.Run ("click playButton");
			Hand (false);
			shown[i] = Count ("ads: interstitial");
		}
		Assert.Equal (new [] { 1, 1, 2 }, shown);
	}

	[Fact]
	public void BallsMove02FasterEvery5Points () {
		Program.Run ("click playButton");
		float[] speed = new float[11];
		for (int i = 0; i < 11; i++) {
			Hand (true);
			speed[i] = Math.Abs (Ball ().rigidbody2D.velocity.y);
		}
		// speed[i] follows score i + 1: 4.5 at 5, 4.7 at 6 and 4.9 at 11, the last compared with a
		// tolerance for float sums.
		Assert.Equal (4.5f, speed[4]);
		Assert.Equal (4.7f, speed[5]);
		Assert.Equal (4.9f, speed[10], 5);
		Hand (false);
		Program.Run ("click reStart");
		Program.Run ("click playButton");
		Assert.Equal (4.5f, Math.Abs (Ball ().rigidbody2D.velocity.y));
	}

	[Fact]
	public void TheFirstBestIsStoredAndAHigherOneSubmittedWithTheHighestTierReached () {
		// 3, the first best, is stored but not submitted; 60 is submitted and unlocks only the
		// highest tier reached, 50; 1 leaves the best at 60.
		int[] scores = { 3, 60, 1 };
		foreach (int score in scores) {
			Program.Run ("click reStart");
			Program.Run ("click playButton");
			for (int i = 0; i < score; i++) {
				Hand (true);
			}
			Hand (false);
		}
		Assert.Equal ("60", game.finishHighScoreTxt.text);
		Assert.Equal (1, Count ("game services: score 60 submitted to leaderboard_twoballscore"));
		Assert.Equal (1, Count ("game services: achievement_you_won_50 unlocked"));
		Assert.DoesNotContain ("game services: score 3", output.ToString ());
		Assert.DoesNotContain ("achievement_you_won_10", output.ToString ());
	}
}
