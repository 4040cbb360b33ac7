/*
 * Plays the game through Program's commands and checks the scene, prefs and engine statics that
 * the scripts leave behind. Play resets everything with Start and returns the printout of the last
 * command. The helpers read an object's text, its last sound or animation, and which objects with
 * a tag are active. Several tests call Play again midway to start over from a fresh load.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Program;
using static UnityEngine.GameObject;
using static UnityEngine.PlayerPrefs;

// The game played through the example's commands, in one class so that the tests run one at a time.
public class GameTests
{
	static string Play(params string[] commands)
	{
		Start();
		// Returns the printout of the last command, or null when no command is given.
		return commands.Select(Command).ToArray().LastOrDefault();
	}

	static string Text(string name) => Find(name).GetComponent<TextMesh>().text;
	/// <summary>
	/// Prefers the AudioSource's record and falls back to the Animation's when there is no sound or
	/// none played yet.
	/// </summary>
	static string Played(string name) => Find(name).transform.audio?.played ?? Find(name).transform.animation.played;
	static string[] Shown(string tag) => Engine.objects.Where(o => o.tag == tag && o.activeInHierarchy).Select(o => o.name).ToArray();

	[Fact]
	public void StartClearsTheAdPrefsAndLoadsVehicleSelectionASecondLater()
	{
		// Start's own frame plus 48 more leave game time at 0.98 s, still in Loading.
		Assert.Contains("prefs ACGameOver=0, AdColony=0, CBGameOver=0, chartboost=0, LevelCB=0, saveMe=0", Play("wait 0.96"));
		Assert.Equal((ScreenOrientation.AutoRotation, SleepTimeout.NeverSleep, 0), (Screen.orientation, Screen.sleepTimeout, Application.loadedLevel));
		Command("wait 0.04");
		Assert.Equal("Vehicle Selection", Application.loadedLevelName);
	}

	[Fact]
	public void ShowroomTurntablesTurnEachFrame()
	{
		// Six frames of Update ran: the load frame and five from "wait 0.1". So -1.2 is -0.2 a
		// frame and 1.8 is 0.3 a frame.
		Assert.Contains("carTurntable (0, 0, 0) turned (0, -1.2, 0)\n  bikeTurntable (2, 0, 0) turned (0, 1.8, 0)", Play("load Vehicle Selection", "wait 0.1"));
	}

	[Fact]
	public void BriefIsTypedALetterAFrameWithTheChosenVehicleAndRetypedForASecondTarget()
	{
		Play("pref Vehicle 3", "load Level3", "wait 0.96");
		Assert.Equal("", Text("brief"));
		Command("wait 0.1");
		// The five letters "Perfo" are the five frames of "wait 0.1", one letter a frame.
		Assert.Equal(("Perfo", "letter"), (Text("brief"), Played("Camera")));
		Command("wait 1");
		Assert.Equal(("Perform 4 Stunts. Beware of Fences ", "stopped", 1), (Text("brief"), Played("Camera"), GetInt("TargetsRemaining")));
		Assert.Equal(new[] { "vehicle3" }, Shown("bike"));
		Play("pref Vehicle 5", "load Level1");
		Find("Camera").GetComponent<followhorse>().targetsArray = new[] { Find("car"), Find("hurdle") };
		Command("wait 1.1");
		Assert.Equal("Destor", Text("brief"));
		Command("wait 1");
		Assert.Equal("Destory your enemy named  :  hurdle", Text("brief"));
		Assert.Empty(Shown("bike"));
	}

	[Fact]
	public void CountdownGoesASecondAStepThenTheRaceStarts()
	{
		Play("load Level1", "wait 1");
		Assert.Equal("2", Text("countdown"));
		Command("wait 1");
		Assert.Equal("1", Text("countdown"));
		Command("wait 1");
		Assert.Equal(("GO!", 0), (Text("countdown"), GetInt("race")));
		Command("wait 1");
		Assert.Equal((1, null), (GetInt("race"), Find("countdown")));
	}

	[Fact]
	public void DrivingButtonsHoldTheirPrefsUntilReleasedAndATouchOnNothingChangesNothing()
	{
		Play("load Level1", "touch race Began");
		Assert.Equal(1f, GetFloat("race"));
		Command("touch reverse Stationary");
		Assert.Equal(-1f, GetFloat("race"));
		Play("load Level1", "pref Gear 1", "touch Gear Began", "touch camera Began");
		Assert.Equal((1, 1, "gear"), (GetInt("wheeling"), GetInt("camChange"), Played("UICamera")));
		// brief was made by Place, so it has no collider, and no collider sits at its point (0,
		// 10), so the touch hits nothing.
		var before = string.Join(",", prefs);
		Command("touch brief Began");
		Assert.Equal(before, string.Join(",", prefs));
		Play("load Level1", "pref Gear 1", "touch reverse Began", "touch Gear Ended", "touch camera Ended", "touch reverse Ended");
		Assert.Equal((0, 0f, 0, 0, 0f), (GetInt("wheeling"), GetFloat("zoom"), GetInt("Gear"), GetInt("camChange"), GetFloat("race")));
		// play starts inactive, so Find misses it and Command refuses the touch.
		Assert.Equal("no object play", Command("touch play Ended"));
	}

	[Fact]
	public void PauseStopsTheGameAndResumeBringsItBack()
	{
		Play("load Level1", "touch pause Began");
		Assert.Equal((1, false, "(-4.21, 0, 13)"), (AdMediator.asked, MoreAppsHandler.instance.shown, Find("pauseDialog").transform.localPosition.ToString()));
		Assert.Equal(new[] { "part1", "part2" }, Shown("Untagged").Where(name => name.StartsWith("part")));
		Command("touch pause Ended");
		Command("wait 2");
		Command("touch resume Began");
		Assert.Equal((0f, true, "3", 0.3f, "pauseBackGround"), (Time.timeScale, AudioListener.pause, Text("countdown"), Find("resume").GetComponent<SpriteRenderer>().color.a, Find("pauseBackGround")?.name));
		Command("touch resume Ended");
		Assert.Equal((1f, 1f, "default"), (Time.timeScale, Find("resume").GetComponent<SpriteRenderer>().color.a, Played("pauseDialog")));
		Command("wait 1");
		Assert.False(AudioListener.pause);
		Assert.DoesNotContain(new[] { "pauseDialog", "pauseBackGround", "part1", "part2" }, name => Find(name) != null);
	}

	[Fact]
	public void RestartLoadsTheLevelAgainAndMenuTheVehicleSelection()
	{
		Play("load Level7", "touch pause Ended", "touch restart Ended", "wait 1.02");
		Assert.Equal(("Level7", 1f, null), (Application.loadedLevelName, Time.timeScale, Find("pauseDialog")));
		Play("load Level7", "touch pause Ended", "touch menu Ended", "wait 1.02");
		Assert.Equal("Vehicle Selection", Application.loadedLevelName);
	}

	[Fact]
	public void HeaderPlaysItsAnimationOnRelease()
	{
		Play("load Level1", "touch headTab Ended");
		Assert.Equal("headerAni", Played("head"));
		Command("touch hs Ended");
		Assert.Equal("headerAni 1", Played("head"));
	}

	[Fact]
	public void FirstCrashOffersASecondChanceAndTheNextEndsTheGame()
	{
		// Moving the car onto the hurdle at x 30 makes the boxes overlap, which fires the trigger
		// on the next frame.
		Play("load Level1", "move car 30 0 0");
		Assert.Equal((1, 0f, "sameLap"), (GetInt("saveMe"), Time.timeScale, Find("sameLap")?.name));
		Command("touch play Ended");
		// (20, 0, 0) is where the car was built, the position MotorControl recorded in Start.
		Assert.Equal((1f, "(20, 0, 0)", null), (Time.timeScale, Find("car").transform.position.ToString(), Find("sameLap")));
		Command("move car 30 0 0");
		Command("wait 1.46");
		Assert.Null(Find("crash"));
		Command("wait 0.02");
		Assert.Equal(("Crashed", 1, "crash"), (GetString("GameOver"), GetInt("saveMe"), Find("crash")?.name));
		Command("wait 0.02");
		Assert.Equal("Game Over", Application.loadedLevelName);
	}

	[Fact]
	public void OnlyTheCarOrABikeCrashesAndSameLapOrNoChanceLeftEndsTheGame()
	{
		// Gear has a collider too, yet overlapping the hurdle offers no chance, so only the car or
		// a bike counts.
		Play("pref Vehicle 1", "load Level1", "move Gear 30 0 0");
		Assert.Equal((0, null), (GetInt("saveMe"), Find("play")));
		Command("move vehicle1 30 0 0");
		Command("touch sameLap Ended");
		Assert.Equal(("Crashed", 1f, "lapShown", null), (GetString("GameOver"), Time.timeScale, Find("lapShown")?.name, Find("play")));
		Command("wait 0.02");
		Assert.Equal("Game Over", Application.loadedLevelName);
		Play("pref saveMe 300000000", "load Level1", "move car 30 0 0");
		Assert.Null(Find("play"));
		Command("wait 1.52");
		Assert.Equal("Game Over", Application.loadedLevelName);
	}

	[Fact]
	public void MapMarkerTakesTheCarsTurnAndPlaceKeepingItsHeight()
	{
		Play("load Level1");
		Find("car").transform.Rotate(0, 30, 0);
		// The marker takes the car's x and z and its 30° turn, but keeps its own height of 5.
		Assert.Contains("MYindi (3, 5, 5) turned (0, 30, 0)", Command("move car 3 4 5"));
	}
}
