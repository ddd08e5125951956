/*
 * Drives one Race at a time, frame by frame, through Race.Frame and Race.Enter, then checks the
 * HUD texts, the car's velocity and sound, the saved prefs and the camera. The constructor resets
 * the static Input and PlayerPrefs before a new Race is built, so each test starts from the
 * countdown. Input is set before a Run, and the scripts read it during that Run's Update calls.
 * Gates are entered directly with Race.Enter rather than by driving the distance.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// One class, so that no two tests share the static Input, Time and PlayerPrefs at once.
// Frames of 1/8 s keep the timers exact; after 28 of them the race is on.
public class RaceTests {
	const string GameOver = "Game Over\nStarting Again... Get Ready", Winner = "GREAT!!! You Are a Winner!\nPlay again";
	readonly Race race;
	readonly Rigidbody car;
	readonly AudioSource audio;

	public RaceTests () {
		// xUnit makes a new instance for each test, but these statics keep whatever the previous
		// test left in them, so they are cleared before the Race is built and its Start calls run.
		Input.touches = new Touch[0];
		Input.mouseButtonDown = Input.mouseButton = Input.mouseButtonUp = false;
		PlayerPrefs.SetFloat ("besttime", 0f);
		race = new Race ();
		car = race.car.GetComponent<Rigidbody> ();
		audio = race.car.GetComponent<AudioSource> ();
	}

	/// <summary>
	/// Eight calls make one second; four make the half second the countdown checks start at.
	/// </summary>
	void Run (int frames) { for (int i = 0; i < frames; i++) race.Frame (0.125f); }

	[Fact]
	public void CountdownThenTimeAndSpeed () {
		Run (4);
		// Checked at frames 4, 12, 20, 28 and 36; the last blank text means the countdown is over.
		foreach (string text in new[] { "3...", "2...", "1...", "Go! Go! Go!", "" }) {
			Assert.Equal (text, race.gameover.text);
			Run (8);
		}
		car.velocity = Vector3.left * 250.7f;
		Run (1);
		Assert.Equal ("Time: 2.5", race.time.text);
		// The test expects only the whole part of 250.7 to be shown.
		Assert.Equal ("Speed: 250McQn's", race.speeds.text);
	}

	[Fact]
	public void GasSpeedsUpAndBrakeSlowsDown () {
		Run (28);
		// (300, 50) lies outside both button boxes, which span x 70 to 130 for gazi and -10 to 50
		// for freno, so the press switches the clip but adds no speed.
		Input.mousePosition = new Vector3 (300f, 50f, 0f);
		Input.mouseButtonDown = Input.mouseButton = true;
		Run (1);
		Assert.Equal (0f, car.velocity.x);
		Assert.Same (race.car.rar, audio.clip);
		Input.mouseButtonDown = Input.mouseButton = false;
		Input.mouseButtonUp = true;
		Run (1);
		Assert.Same (race.car.aaaa, audio.clip);
		Input.mouseButtonUp = false;
		Input.mouseButton = true;
		Input.mousePosition = race.car.gazi.transform.position;
		Run (4);
		Assert.Same (race.car.rar, audio.clip);
		Assert.True (audio.isPlaying);
		// Four frames of gas at 12.5 each give -50; one frame on the brake then gives back 10.
		Assert.Equal (-50f, car.velocity.x, 3);
		Input.mousePosition = race.car.freno.transform.position;
		Run (1);
		Assert.Equal (-40f, car.velocity.x, 3);
	}

	[Fact]
	public void OpponentIsPushedUnder1200AndFinishesOnlyAfterTheGatesInOrder () {
		Rigidbody opponent = race.opponent.GetComponent<Rigidbody> ();
		Run (28);
		Assert.Equal (-26.25f, opponent.velocity.x, 3);
		opponent.velocity = Vector3.left * 1200f;
		Run (1);
		Assert.Equal (-1200f, opponent.velocity.x);
		// Every gate is entered here, but not in order, so the opponent is not counted as
		// finished.
		Race.Enter (race.opponent, "middle1", "start-finish", "middle2", "start-finish");
		Assert.Equal (0, PlayerPrefs.GetInt ("antipalos"));
		Race.Enter (race.opponent, Race.gates);
		Assert.Equal (1, PlayerPrefs.GetInt ("antipalos"));
	}

	[Theory]
	[InlineData (0f, 1.5f, false, Winner)]
	[InlineData (99f, 1.5f, true, "Try Again...")]
	[InlineData (1f, 1f, false, Winner)]
	[InlineData (1f, 1f, true, "Try Again...")]
	public void LapKeepsTheBestTimeAndTellsWhoWon (float saved, float best, bool opponentFirst, string text) {
		// The rows cover no saved time, a saved time of 99 beaten by the 1.5 s lap, and a saved 1
		// that a 1.5 s lap does not replace; an opponent who finishes first shows Try Again
		// whatever the time.
		PlayerPrefs.SetFloat ("besttime", saved);
		Run (36);
		if (opponentFirst) Race.Enter (race.opponent, Race.gates);
		car.velocity = Vector3.left * 300f;
		Race.Enter (race.car, Race.gates);
		Run (1);
		Assert.Equal (best, PlayerPrefs.GetFloat ("besttime"));
		Assert.Equal (text, race.gameover.text);
		// Five seconds later the race has restarted, and the car stands still.
		Run (40);
		Assert.Equal (Vector3.zero, car.velocity);
	}

	[Fact]
	public void EdgeEndsTheRaceAndFiveSecondsLaterItStartsAgain () {
		StringWriter android = new StringWriter ();
		// The Android stub writes its calls to the console, so capturing it shows whether cache
		// was called.
		Console.SetOut (android);
		Run (28);
		Race.Enter (race.opponent, Race.gates);
		Race.Enter (race.car, "start-finish");
		Run (1);
		Race.Enter (race.car, "akri");
		car.velocity = Vector3.left * 300f;
		Run (40);
		Assert.Equal (GameOver, race.gameover.text);
		Assert.DoesNotContain ("cache", android.ToString ());
		// Only middle1 and middle2 are entered here, so the opponent's lap is not complete.
		Race.Enter (race.opponent, Race.gates[1..3]);
		Run (1);
		Assert.Equal (new Vector3 (0f, 0f, -2f), race.car.transform.position);
		Assert.Equal (new Vector3 (0f, 0f, 2f), race.opponent.transform.position);
		Assert.Contains ("currentActivity.cache", android.ToString ());
		Run (1);
		Assert.Equal ("3...", race.gameover.text);
		Run (55);
		Assert.Equal ("", race.gameover.text);
		Race.Enter (race.car, "start-finish");
		Run (27);
		Assert.Equal (GameOver, race.gameover.text);
		Assert.Equal (0, PlayerPrefs.GetInt ("antipalos"));
	}

	[Fact]
	public void BestTimeOnTheHud () {
		PlayerPrefs.SetFloat ("besttime", 12.5f);
		Run (1);
		Assert.Equal ("Best Time: 12.5", race.best.text);
	}

	[Fact]
	public void CameraMovesTowardThePointBehindTheCarAndFacesIt () {
		Transform view = Camera.main.transform;
		// A fixed offset from the car; one frame moves the camera 0.625 of the way there.
		Vector3 from = view.position, at = race.car.transform.position, behind = at + new Vector3 (2.072477f, -0.02666138f, 1.954361f);
		Run (1);
		Assert.True ((from + (behind - from) * 0.625f - view.position).magnitude < 0.001f);
		Assert.True (((at - from).normalized - view.rotation * new Vector3 (0f, 0f, 1f)).magnitude < 0.001f);
	}

	[Theory]
	[InlineData (true, 0f, GameOver)]
	[InlineData (false, 0f, "")]
	[InlineData (true, 200f, "")]
	public void SlowAfterTheStartLineIsGameOverAfterThreeSeconds (bool startLine, float speed, string text) {
		Run (28);
		if (startLine) Race.Enter (race.car, "start-finish");
		Run (1);
		car.velocity = Vector3.left * speed;
		// The 25th frame after the one with the start line is still clear; the 26th shows the
		// result.
		Run (25);
		Assert.Equal ("", race.gameover.text);
		Run (1);
		Assert.Equal (text, race.gameover.text);
	}

	[Fact]
	public void TouchOnGasWithOneOrTwoFingers () {
		Touch gas = new Touch { position = new Vector2 { x = 100f, y = 50f }, phase = TouchPhase.Stationary };
		Run (28);
		Input.touches = new[] { gas };
		Run (1);
		Assert.Equal (-12.5f, car.velocity.x, 3);
		Assert.Same (race.car.rar, audio.clip);
		Input.touches = new[] { new Touch { phase = TouchPhase.Stationary }, gas };
		Run (1);
		// The second frame adds 25, twice the one-finger step of 12.5.
		Assert.Equal (-37.5f, car.velocity.x, 3);
	}
}
