/*
 * Builds the game or the test screen through Program.start and drives it with Program.command
 * lines, then checks object state, console output and the saved prefs file. Each test instance
 * points PLAYERPREFS_FILE at its own temporary file, captures the console, and deletes the file on
 * dispose. The scene, prefs cache and random source are static, so each test calls start first,
 * which resets them before any command.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Each test builds the scene as the start does and drives it with the start's typed commands.
public class GameTests : IDisposable {

	/// <summary>
	/// GetTempFileName creates an empty file, so the first start reads no lines and begins with
	/// empty prefs, just as if no file existed.
	/// </summary>
	private readonly string prefsPath = Path.GetTempFileName();
	private readonly StringWriter output = new StringWriter();

	public GameTests() {
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefsPath);
		// Captured so that "sound: …" and Debug.Log lines can be asserted.
		Console.SetOut(output);
	}

	public void Dispose() {
		File.Delete(prefsPath);
	}

	private static void run(params string[] lines) {
		foreach (string line in lines) {
			Program.command(line);
		}
	}

	private static GameObject find(string name) => GameObject.Find(name);

	private static Renderer renderer(string name) => find(name).GetComponent<Renderer>();

	private static int shownCoins() => Enumerable.Range(1, 5).Count(i => renderer("Coin" + i).enabled);

	/// <summary>
	/// Reads the file on disk, so it sees only what was saved, not unsaved PlayerPrefs changes.
	/// </summary>
	private string saved(string key) => File.ReadAllLines(prefsPath).Single(line => line.StartsWith(key + "=")).Split('=')[1];

	/// <summary>
	/// Start rereads this file because Reset dropped the cached prefs.
	/// </summary>
	private void startWithSave(int coinStock, double minutesAgo) {
		File.WriteAllLines(prefsPath, new[] { "NewGame=1", "CoinStock=" + coinStock, "TimeTick=" + DateTime.Now.AddMinutes(-minutesAgo).Ticks, "Miss=0" });
		Program.start(false);
	}

	/// <summary>
	/// Allows ±0.05 for tweened positions and angles.
	/// </summary>
	private static void near(float expected, float actual) => Assert.InRange(actual, expected - 0.05f, expected + 0.05f);

	[Fact]
	public void FirstLaunchWritesTheNewGameSaveAndShowsFiveCoins() {
		Program.start(false);
		Assert.Equal(("1", "5", "0"), (saved("NewGame"), saved("CoinStock"), saved("Miss")));
		Assert.Equal(5, shownCoins());
	}

	[Fact]
	public void CoinsRefillWhileClosedUpToFiveAndPartTimeCarriesOver() {
		startWithSave(1, 25);
		// 25 minutes with 1 coin: two 10-minute steps give 3 coins, and the spare 5 minutes stay
		// in the tick, which ends up between 5 and 6 minutes old.
		Assert.Equal(3, shownCoins());
		Assert.Equal("3", saved("CoinStock"));
		Assert.InRange(DateTime.Now.Ticks - long.Parse(saved("TimeTick")), 5 * TimeSpan.TicksPerMinute, 6 * TimeSpan.TicksPerMinute);

		startWithSave(4, 60);
		// 4 coins plus six steps is capped at 5.
		Assert.Equal(5, shownCoins());

		// Under 10 minutes, no coin is granted and the tick is left as written.
		startWithSave(2, 9);
		string tick = saved("TimeTick");
		Assert.Equal(2, shownCoins());
		Assert.Equal(tick, saved("TimeTick"));
	}

	[Fact]
	public void TheThirtySecondCheckGrantsACoinOnceTheTickIsTenMinutesOld() {
		startWithSave(2, 0);
		// The 11-minute-old tick is set in memory only. The 29-second wait does not reach the
		// periodic check, and the next 2 seconds do.
		PlayerPrefs.SetString("TimeTick", DateTime.Now.AddMinutes(-11).Ticks.ToString());
		run("wait 29");
		Assert.Equal(2, shownCoins());
		run("wait 2");
		Assert.Equal(3, shownCoins());
	}

	[Fact]
	public void ATapInsertsTheFirstShownCoinOnlyOnceUntilTheBallIsOver() {
		startWithSave(3, 0);
		// After 50 frames the first shown coin, Coin3 with 3 in stock, is still on its path, and a
		// second tap must not insert another.
		run("tap InsertCoint", "wait 1");
		Assert.NotEqual(-11.5f, find("Coin3").transform.position.z);
		run("tap InsertCoint", "wait 1.1");
		Assert.False(renderer("Coin3").enabled);
		Assert.Equal("2", saved("CoinStock"));
		Assert.Contains("sound: InsertCoint", output.ToString());
		run("wait 1.8");
		Assert.Equal(0, find("BallStopper").transform.position.z);
		Assert.Equal(-11.5f, find("Coin4").transform.position.z);

		// Zeroed in memory. After the ball is over, a tap with no coins lowers the tutorial to
		// about y 0.18, and Coin4 stays hidden.
		PlayerPrefs.SetInt("CoinStock", 0);
		run("enter BallOver", "tap InsertCoint", "wait 2.1");
		near(0.18f, find("Tutorial").transform.position.y);
		Assert.False(renderer("Coin4").enabled);
	}

	[Fact]
	public void TheBallOverTurnsAYellowBallWhiteAndFreesTheNextCoin() {
		Program.start(false);
		renderer("Ball").material.color = Color.yellow;
		run("tap InsertCoint", "wait 2.1", "enter BallOver");
		Assert.Equal(Color.white, renderer("Ball").material.color);
		run("tap InsertCoint", "wait 2.1");
		Assert.False(renderer("Coin2").enabled);
	}

	[Fact]
	public void AMissIsCountedShownAndResetAfterItsHold() {
		Program.start(false);
		run("enter MissOut");
		Assert.Equal("1", saved("Miss"));
		Assert.StartsWith("MissTexture", renderer("MissObjMesh").material.mainTexture.name);
		run("wait 1.5");
		Assert.Equal("(0, 0.5, -11)", find("MissObj").transform.position.ToString());
		run("wait 4.2");
		Assert.Equal("(0, -1, -9)", find("MissObj").transform.position.ToString());
		Assert.Equal("(0, 0, 0)", find("MissObj").transform.eulerAngles.ToString());
	}

	private static (float low, float high) barSwing(float seconds) {
		float low = 360, high = 0;
		// Samples x after each single-frame wait, keeping the lowest and highest angle seen.
		for (int frame = 0; frame < seconds / Time.deltaTime; frame++) {
			run("wait 0.02");
			float x = find("bar").transform.eulerAngles.x;
			(low, high) = (Math.Min(low, x), Math.Max(high, x));
		}
		return (low, high);
	}

	[Fact]
	public void TheBarSwingsWithItsSoundAndHoldsAfterStopRotate() {
		Program.start(false);
		(float low, float high) = barSwing(6);
		near(320, low);
		near(335, high);
		Assert.Contains("sound: bar", output.ToString());

		find("bar").GetComponent<BarRotate>().stopRotate();
		run("wait 1");
		// One second after stopRotate the bar rests at 335 and stays there for 28 seconds; within
		// the next 5 it has swung below 330 again.
		Assert.Equal((335, 335), barSwing(28));
		Assert.True(barSwing(5).low < 330);
	}

	[Fact]
	public void TheWindmillTurnsAndStandsAfterStopRotate() {
		Program.start(false);
		float z = find("windmill").transform.eulerAngles.z;
		run("wait 1");
		Assert.NotEqual(z, find("windmill").transform.eulerAngles.z);

		find("windmill").GetComponent<WindMillRotate>().stopRotate();
		z = find("windmill").transform.eulerAngles.z;
		// Still after 29.5 seconds; after 30.5 it turns again.
		run("wait 29.5");
		Assert.Equal(z, find("windmill").transform.eulerAngles.z);
		run("wait 1");
		Assert.NotEqual(z, find("windmill").transform.eulerAngles.z);
	}

	[Fact]
	public void EachNfcOutcomeRunsItsBonus() {
		Program.start(false);
		PlayerPrefs.SetInt("CoinStock", 1);
		// Before nfc arms it, a double tap leaves the stock at 1.
		run("doubletap ResetCoinDoubleTap");
		Assert.Equal(1, PlayerPrefs.GetInt("CoinStock"));
		// Seeding Random fixes the NFC outcome: seed 1 gives effect 1 and the coin refill, seed 5
		// effect 0 and a yellow ball, seed 0 effect 3 with the windmill and bar held still.
		UnityEngine.Random.InitState(1);
		run("nfc", "doubletap ResetCoinDoubleTap");
		Assert.NotNull(find("NFCEventsEffect1(Clone)"));
		Assert.Equal("5", saved("CoinStock"));

		UnityEngine.Random.InitState(5);
		run("nfc");
		Assert.NotNull(find("NFCEventsEffect0(Clone)"));
		Assert.Equal(Color.yellow, renderer("Ball").material.color);

		UnityEngine.Random.InitState(0);
		run("nfc");
		Assert.NotNull(find("NFCEventsEffect3(Clone)"));
		float z = find("windmill").transform.eulerAngles.z;
		run("wait 5");
		Assert.Equal(z, find("windmill").transform.eulerAngles.z);
		Assert.Equal(335, find("bar").transform.eulerAngles.x);
	}

	[Fact]
	public void ADoubleTapSwitchesTheCameraBetweenItsTargets() {
		Program.start(false);
		// From (0, 3, -14) the camera looks down 16.7 degrees to GameTarget and 68.2 to PrizeTarget.
		run("wait 2");
		near(16.7f, find("Main Camera").transform.eulerAngles.x);
		run("doubletap CameraChange", "wait 2");
		near(68.2f, find("Main Camera").transform.eulerAngles.x);
		run("doubletap CameraChange", "wait 2");
		near(16.7f, find("Main Camera").transform.eulerAngles.x);
	}

	[Fact]
	public void ATapMovesTheTutorialInAndASecondOneBack() {
		Program.start(false);
		run("tap Tutorial", "wait 2.1");
		Assert.Equal("(0, 0.18, -11.01)", find("Tutorial").transform.position.ToString());
		run("tap Tutorial", "wait 2.1");
		Assert.Equal("(0, 3, -11)", find("Tutorial").transform.position.ToString());
		Assert.True(renderer("Coin1").enabled);
	}

	[Fact]
	public void OnlyTheLeverJoystickIsLogged() {
		Program.start(false);
		run("joystick MoveLeverJoyStick 0 0.7", "joystick OtherJoyStick 0 0.3");
		Assert.Contains("joy y0.7", output.ToString());
		Assert.DoesNotContain("joy y0.3", output.ToString());
	}

	[Fact]
	public void TheBackKeyQuits() {
		Program.start(false);
		run("wait 1");
		Assert.False(Engine.quit);
		run("key Escape");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void EachTestScreenButtonActs() {
		Program.start(true);
		// Pixel positions on the 1920 by 1080 screen, counted from the top left.
		run("click 500 50");
		Assert.True(find("mAtariObject").activeSelf);
		run("click 900 50");
		Assert.Equal(2.5f, find("mPopupObject").transform.position.y);
		// Found through Engine.objects because GameObject.Find skips inactive objects.
		GameObject atari = Engine.objects.Single(o => o.name == "mAtariObject");
		Assert.Equal((false, 0f), (atari.activeSelf, atari.transform.position.y));
		foreach ((string click, string texture) in new[] { ("1300 50", "mNormalAtariTexture"), ("1300 150", "mBiglAtariTexture"), ("1300 250", "mSuperBigAtariTexture") }) {
			run("click " + click);
			Assert.Equal(texture, renderer("mAtariDefaultObject").material.mainTexture.name);
			Assert.Equal(texture, renderer("mPopupAtariDefaultObject").material.mainTexture.name);
		}
		run("click 1300 350");
		Assert.Equal(2.5f, find("mHazureObject").transform.position.y);
		run("click 900 50");
		GameObject hazure = Engine.objects.Single(o => o.name == "mHazureObject");
		Assert.Equal((false, 0f), (hazure.activeSelf, hazure.transform.position.y));
		run("click 1700 50");
		Assert.Equal("(0, 0.4, -1.03)", find("mParticle1(Clone)").transform.position.ToString());
		run("click 1700 450", "wait 4.9");
		// Four firework clones exist after 4.9 seconds.
		Assert.Equal(4, Engine.objects.Count(o => o.name.StartsWith("mHanabi") && o.name.EndsWith("(Clone)")));
	}
}
