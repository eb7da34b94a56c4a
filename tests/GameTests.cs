/*
 * Runs the whole example in process for each test. Play redirects the console, feeds the input
 * lines to Program.Main and returns everything it printed. The tests then assert on those lines
 * or, through Place and GameObject.Find, on the objects of the level the run ended in. Engine
 * keeps its state in statics and never resets its frame counter, so Play rebases every printed
 * time on the first one. InGame adds the menu steps that reach the game.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class GameTests {
	// Plays the example from its start with these input lines; the times printed count from its first frame.
	static string Play(params string[] lines) {
		var output = new StringWriter();
		Console.SetOut(output);
		// Debug.Log and the exceptions Engine.Send catches go to standard error, which is dropped
		// so that only the game's lines are compared.
		Console.SetError(TextWriter.Null);
		Console.SetIn(new StringReader(string.Join("\n", lines)));
		// Time.timeScale is static and outlives a run, so a run that ended with time slowed or
		// stopped would otherwise hold back this one.
		Time.timeScale = 1;
		Program.Main();
		// Engine's frame counter carries on across runs, so after 500 earlier frames the first
		// line reads "10.00 level Quamerel"; subtracting 10.00 from every time makes each run
		// start at 0.00.
		var start = double.Parse(output.ToString().Split(' ')[0]);
		// Only numbers at the start of a line are rebased; Show's lines begin with an object's
		// name, so their coordinates are left as printed.
		return Regex.Replace(output.ToString(), @"^\d+\.\d\d", m => (double.Parse(m.Value) - start).ToString("F2"), RegexOptions.Multiline);
	}

	// GameScene loads at 4.02 and A starts its time at 4.04
	static string InGame(params string[] lines) => Play(new[] { "201", "1 KeypadEnter", "1 A" }.Concat(lines).ToArray());

	/// <summary>
	/// Reads the objects left in Engine.objects when input ran out, so it sees the state at the end
	/// of the run.
	/// </summary>
	static Vector3 Place(string name) => GameObject.Find(name).transform.position;

	[Fact]
	public void SplashPlaysItsSoundThenLoadsTheMenu() {
		var o = Play("201");
		Assert.Contains("2.00 play QuamerelSound", o);
		Assert.Contains("4.00 level MainMenu", o);
	}

	[Fact]
	public void MenuPlaysTheFirstTrackThenTheSecondOverAndOver() {
		var o = Play("201", "301");
		// Blank clips last 3 s, so the first track, started at 4.02, ends at 7.02, and the second
		// then replays every 3 s.
		Assert.Contains("4.02 play listMusique[0]", o);
		Assert.Contains("7.02 play listMusique[1]", o);
		Assert.Contains("10.02 play listMusique[1]", o);
	}

	[Fact]
	public void KeypadEnterInTheMenuPlaysTheSelectionAndStartsTheGame() {
		var o = Play("201", "1 KeypadEnter");
		// All three lines read 4.02 because Engine.Frame loads the requested level before it
		// counts the frame, so a level asked for in a frame is announced at that frame's time.
		Assert.Contains("4.02 play selection_menu once\n4.02 gui []\n4.02 level GameScene", o);
		// an arrow or the stick held over two frames moves the selection once, off the start
		Assert.DoesNotContain("selection_menu", Play("201", "2 UpArrow", "1 KeypadEnter"));
		Assert.DoesNotContain("selection_menu", Play("201", "2 RightArrow", "1 KeypadEnter"));
	}

	[Fact]
	public void GameWaitsOnItsIntroImageUntilA() {
		var o = Play("201", "1 KeypadEnter", "50 RightArrow", "1 A", "10 RightArrow");
		Assert.Contains("4.04 gui debutimage", o);
		Assert.Contains("5.06 gui \n", o);
		// A final x of 1 means the 50 frames before A left the fish where it was, and only the ten
		// frames after A moved it.
		Assert.Equal(1, Place("fish").x, 3);
	}

	[Fact]
	public void ArrowsSwimTheFishTurnItAndSwapItsColliders() {
		var o = InGame("10 UpArrow");
		Assert.Contains("4.06 fish isBouge True", o);
		Assert.Matches(@"fish 0\.00 1\.00 (8\d|90)\n", o);
		Assert.False(GameObject.Find("fish").collider2D.enabled);
		o = InGame("10 UpArrow", "1");
		Assert.Contains("4.26 fish isBouge False", o);
		Assert.True(GameObject.Find("fish").collider2D.enabled);
	}

	[Fact]
	public void CameraFollowsTheFish() {
		var o = InGame("10 RightArrow", "10 DownArrow");
		Assert.Contains("camera 1.00 -1.00 0", o);
	}

	[Fact]
	public void ObstacleKillsTheFishWhichRespawnsASecondLater() {
		// The obstacle sits at (0, -3) and both colliders have radius 0.5, so the fish dies once
		// it is under 1 unit away, here at 4.46. By the end of the run it is back at the origin.
		var o = InGame("30 DownArrow", "51");
		Assert.Contains("4.46 fish isMort True\n4.46 stop listMusique[0]\n4.46 play player_mort once", o);
		Assert.Contains("5.48 play listMusique[0]", o);
		Assert.Equal(Vector3.zero, Place("fish"));
	}

	[Fact]
	public void CheckpointIsHiddenAndBecomesTheRespawnPoint() {
		InGame("30 LeftArrow", "30 RightArrow", "30 DownArrow", "60");
		Assert.False(GameObject.Find("checkpoint").renderer.enabled);
		// The checkpoint at (-3, 0) replaces the origin as the point the fish returns to after
		// hitting the obstacle.
		Assert.Equal(new Vector3(-3, 0, 0), Place("fish"));
	}

	[Fact]
	public void MemoriesShowTheirImagesChangeTheMusicAndTheFourthEndsTheGame() {
		// The souvenirs lie 3 units apart up the y axis, at (0, 3), (0, 6), (0, 9) and (0, 12),
		// which the runs of UpArrow frames climb to in turn.
		var o = InGame("35 UpArrow", "1 A", "35 UpArrow", "click Ok", "150", "35 UpArrow", "1 A", "35 UpArrow", "click Return to Menu");
		Assert.Contains("4.46 play musique_narration\n4.46 fish state 1\n4.46 gui souvenir_image[0] [Ok]\n4.46 destroyed souvenir1\n", o);
		Assert.Contains("4.76 play listMusique[1]", o);
		Assert.Contains("5.40 fish state 2\n5.40 gui souvenir_image[1] [Ok]", o);
		Assert.Contains("5.48 play listMusiqueNiveau3[0]", o);
		Assert.Contains("8.48 play listMusiqueNiveau3[1]", o);
		Assert.Contains("9.10 fish state 3\n9.10 gui souvenir_image[2] [Ok]", o);
		Assert.Contains("9.80 fish state 4", o);
		Assert.Contains("9.80 level EndScene\n9.82 gui [Return to Menu]", o);
		Assert.Contains("9.92 level MainMenu", o);
	}

	[Fact]
	public void ButtonsOpenTheirDoorsOnceAtTheirMemory() {
		var o = InGame("25 UpArrow RightArrow", "25 LeftArrow", "1 A", "25 RightArrow", "20 LeftArrow", "20 RightArrow",
			"35 UpArrow", "30 LeftArrow", "1 A", "30 RightArrow", "30 UpArrow");
		// Assert.Single needs exactly one match, so button1's animation and its door's must each
		// play once, however often the fish comes back.
		Assert.Single(Regex.Matches(o, "button1 play ButtonAnimation\n"));
		Assert.Single(Regex.Matches(o, "porte1 play DoorAnimation\n"));
		Assert.Contains("button2 play ButtonAnimation2", o);
		Assert.Contains("porte2 play DoorAnimation2", o);
		Assert.Contains("button3 play ButtonAnimation3", o);
		Assert.Contains("porte3 play DoorAnimation3", o);
		Assert.True(o.IndexOf("fish state 1") < o.IndexOf("button1 play"));
		Assert.All(new[] { "button1", "button2", "button3" }, b => Assert.Equal("sprites[0]", GameObject.Find(b).GetComponent<SpriteRenderer>().sprite.name));
	}

	[Fact]
	public void VentIsHiddenAndBlowsTheFishAlongItsAngle() {
		InGame("55 LeftArrow", "50");
		Assert.False(GameObject.Find("vent").renderer.enabled);
		Assert.True(Place("fish").x < -8);
		Assert.Equal(0, Place("fish").y, 3);
	}

	[Fact]
	public void PiranhaLeavesOnlyAtTheThirdMemory() {
		Assert.DoesNotContain("depart", InGame("30 RightArrow", "120 UpArrow"));
		var o = InGame("35 UpArrow", "1 A", "35 UpArrow", "1 A", "35 UpArrow", "1 A", "30 RightArrow", "40 UpArrow");
		Assert.Contains("pirahnna play depart", o);
		Assert.Contains("play musique_poisson", o);
	}

	[Fact]
	public void JoystickSevenPausesAndTheMenuChoiceReloadsTheGame() {
		var o = InGame("1 RightArrow JoystickButton7", "20 RightArrow", "click Reprendre", "1 RightArrow JoystickButton7", "1 DownArrow", "click Menu");
		// Show's lines carry no time, so they appear between the timed lines of the frames they
		// follow.
		Assert.Contains("4.06 gui [Reprendre] [Menu]\nfish 0.10 0.00 0\ncamera 0.10 0.00 0\n4.48 fish isBouge False\n", o);
		Assert.Contains("fish 0.20 0.00 0", o);
		Assert.Contains("4.54 level GameScene", o);
		Assert.Contains("4.12 level GameScene", InGame("1 RightArrow JoystickButton7", "2 DownArrow", "click Menu"));
	}

	[Fact]
	public void PhantomChasesTheFishInItsZoneWithItsSoundAndKillsItOnTouch() {
		var o = InGame("60 RightArrow", "60 LeftArrow", "50");
		Assert.Contains("5.18 play son", o);
		Assert.Contains("phantom 8.84 0.00 -62", o);
		Assert.Contains("5.48 stop son", o);
		Assert.Contains("phantom 8.40 0.00 -143", o);
		Assert.Equal(8.40, Place("phantom").x, 2);
		Assert.Contains("6.20 fish isMort True", InGame("60 RightArrow", "100"));
	}

	[Fact]
	public void CrabChasesTheFishInItsZoneAndKillsItOnTouch() {
		Assert.Contains("crabe 5.90 -5.90 70", InGame("50 DownArrow RightArrow", "50 UpArrow LeftArrow", "50"));
		Assert.Equal(5.75, Place("crabe").x, 2);
		Assert.Contains("5.34 fish isMort True", InGame("50 DownArrow RightArrow", "100"));
	}

	[Fact]
	public void OnlyTheLiveLightningKillsAndEachComesOnInTurn() {
		var o = InGame("55 UpArrow LeftArrow", "50");
		Assert.Matches("4.04 eclair1 play eclairAnimation\n(?s:.*)4.66 eclair2 play eclairAnimation\nfish -5.50 5.50 135\n(?s:.*)"
			+ "5.16 fish isBouge False\n5.28 eclair3 play eclairAnimation\n5.54 .*\n5.90 eclair1 play eclairAnimation\n5.92 fish isMort True", o);
		Assert.Single(Regex.Matches(o, "isMort True"));
		Assert.Equal(new[] { true, false, false }, Enumerable.Range(1, 3).Select(i => GameObject.Find("eclair" + i).collider2D.enabled));
	}

	[Fact]
	public void BlackHolesComeEveryOneAndAHalfSecondsGoAfterThreeUnitsAndKill() {
		var o = InGame("110 UpArrow RightArrow", "100");
		// Clones appear 1.5 s apart, at 5.54 and then at 7.04.
		Assert.Contains("5.54 created trouNoir(Clone)", o);
		Assert.Contains("7.04 created trouNoir(Clone)\n7.06 fish isMort True", o);
		Assert.Contains("7.68 destroyed trouNoir(Clone)", o);
	}

	[Fact]
	public void BlackHolesPullTheFishNearThem() {
		InGame("100 UpArrow RightArrow", "10");
		Assert.Equal(10.02, Place("fish").x, 2);
	}

	[Fact]
	public void PoupleGoesBackAndForth() {
		var o = InGame("100", "100");
		// The pouple stays at x -6 and is printed at y -10 and later back at -12, its starting y,
		// with the 90 degrees of its rotation.
		Assert.Matches("pouple -6.00 -10.00 90\n(?s:.*)pouple -6.00 -12.00 90\n", o);
	}

	[Fact]
	public void SoundZonePlaysAgainWhileTheFishStaysAndStopsWhenItLeaves() {
		var o = InGame("45 DownArrow LeftArrow", "150", "45 UpArrow RightArrow");
		Assert.Contains("4.92 play son", o);
		Assert.Contains("7.92 play son", o);
		// The zone plays son again at 7.92, one 3 s clip length after 4.92, and stops at 8.02 when
		// the fish leaves.
		Assert.Contains("8.02 stop son", o);
	}
}
