using System;
using System.IO;
using System.Linq;
using System.Numerics;
using MadLevelManager;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

// The engine stand-in's state is static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test a job, played through the example's scenes and commands from a fresh start.
/// </summary>
public class GameTests
{
	const string Store = "Opens https://play.google.com/store/apps/details?id=";
	readonly StringWriter log = new StringWriter();

	public GameTests()
	{
		// Debug.Log writes to the console, so every game and stub log line lands in this writer,
		// along with the screen lines from Print.
		Console.SetOut(log);
		PlayerPrefs.DeleteAll();
		// inappurchase.index is static and outlives scene loads, which is how the shop's choice
		// reaches GamePlay, so it must be reset here.
		inappurchase.index = 0;
		Time.timeScale = 1;
		AudioListener.volume = 1;
		Engine.quit = false;
		Advertisement.ready = true;
		Advertisement.result = ShowResult.Finished;
		Program.Start();
	}

	static void Run(params string[] commands)
	{
		foreach (var c in commands) Program.Command(c);
	}

	// What the game logged since the last call.
	string Log()
	{
		var s = log.ToString();
		log.GetStringBuilder().Clear();
		return s;
	}

	/// <summary>
	/// Program.script is typed MonoBehaviour and T is unconstrained, so the cast goes through
	/// object.
	/// </summary>
	static T Script<T>() { return (T)(object)Program.script; }
	static int Totalscore { get { return PlayerPrefs.GetInt("Totalscore"); } }

	/// <summary>
	/// Walks menu, shop, level select, level: clicks Play, runs the given shop commands (for
	/// example picking a bike), clicks playscene, then loads "Level n". It returns the new GamePlay
	/// script.
	/// </summary>
	static GamePlay Level(int n, params string[] inShop)
	{
		Run("click Play");
		Run(inShop);
		Run("click playscene", "level " + n);
		return Script<GamePlay>();
	}

	[Fact]
	public void MenuPlayLoadsTheShopAndAsksForAUnityAd()
	{
		Run("click Play");
		// Build index 1 is "Shop" in the order Program.Start sets.
		Assert.Equal(1, Application.loadedLevel);
		Assert.IsType<inappurchase>(Program.script);
		Assert.Contains("Ad: Unity Ads video", Log());
	}

	[Fact]
	public void MenuVolumeMutesThenRestores()
	{
		var image = Script<MainMenu>().volumeBtn.GetComponent<Image>();
		Run("click Volume");
		// Comparing tuples checks the volume and the button's sprite name in one assertion.
		Assert.Equal((0f, "off"), (AudioListener.volume, image.sprite.name));
		Run("click Volume");
		Assert.Equal((1f, "on"), (AudioListener.volume, image.sprite.name));
	}

	[Fact]
	public void MenuQuitPromptHidesTheMenuUntilNoAndYesQuits()
	{
		var m = Script<MainMenu>();
		Run("click exit");
		Assert.True(m.exitPanel.activeSelf);
		Assert.All(m.otherthings, o => Assert.False(o.activeSelf));
		Assert.Contains("Ad: AppLovin", Log());
		Run("click No");
		Assert.False(m.exitPanel.activeSelf);
		Assert.All(m.otherthings, o => Assert.True(o.activeSelf));
		Run("click Yes");
		Assert.True(Engine.quit);
		Assert.Contains("Quit", Log());
	}

	[Fact]
	public void MenuRateOpensTheStoreAndLaterShowsTheQuitPrompt()
	{
		var m = Script<MainMenu>();
		// The test opens the rate panel itself before clicking Rate.
		m.ratePanel.SetActive(true);
		Run("click Rate");
		Assert.Contains(Store, Log());
		Run("click Later");
		Assert.False(m.ratePanel.activeSelf);
		Assert.True(m.exitPanel.activeSelf);
	}

	[Fact]
	public void ShopBrowsingShowsOneBikeWithItsPriceAndWraps()
	{
		Run("click Play");
		var s = Script<inappurchase>();
		void Shows(string bike, string price, bool owned)
		{
			Assert.Equal(bike, s.player.Single(p => p.activeSelf).name);
			Assert.Equal(price, s.price.text);
			// An owned bike shows Play and hides Buy and the price; an unowned bike is the
			// reverse.
			Assert.Equal((owned, !owned, !owned), (s.play.activeSelf, s.buyy.activeSelf, s.price.gameObject.activeSelf));
		}
		Shows("Bike 0", "0", true);
		Run("click next");
		Shows("Bike 1", "2000", false);
		// From Bike 1, the first Back reaches Bike 0 and the second wraps around to Bike 4.
		Run("click Bck", "click Bck");
		Shows("Bike 4", "8000", false);
		Run("click next");
		Shows("Bike 0", "0", true);
	}

	[Fact]
	public void ShopBuyingTakesThePointsOrOffersTheVideo()
	{
		PlayerPrefs.SetInt("Totalscore", 6000);
		// With 6000 points, two Nexts select Bike 2 at 5000. Buying leaves 1000, and ownership is
		// stored under the GameObject's ToString, "name (full type name)".
		Run("click Play", "click next", "click next", "click buy");
		var s = Script<inappurchase>();
		Assert.True(s.buyPanel.activeSelf);
		Assert.All(s.other, o => Assert.False(o.activeSelf));
		Run("click NoCarBuy");
		Assert.False(s.buyPanel.activeSelf);
		Assert.All(s.other, o => Assert.True(o.activeSelf));
		Run("click buy", "click buyCAr");
		Assert.Equal(1, PlayerPrefs.GetInt("Bike 2 (UnityEngine.GameObject)"));
		Assert.Equal(1000, Totalscore);
		Assert.True(s.play.activeSelf);
		// Bike 3 costs 7000, more than the 1000 left, so Buy brings up the video offer instead of
		// the buy panel.
		Run("click next", "click buy");
		Assert.True(s.watchVideo.activeSelf);
		Assert.False(s.buyPanel.activeSelf);
	}

	[Fact]
	public void ShopRewardedVideoPaysOnlyForAFinishedView()
	{
		// Skipped, failed and not-ready views are each expected to pay nothing; only the finished
		// view below adds 500.
		Run("click Play", "ad skipped", "click watch", "ad failed", "click watch", "ad notready", "click watch");
		Assert.Equal(0, Totalscore);
		Run("ad finished", "click watch");
		Assert.Equal(500, Totalscore);
		var s = Script<inappurchase>();
		s.watchVideo.SetActive(true);
		// Calling Log here empties the writer, so the next check sees only what Nowatch logged.
		Log();
		Run("click Nowatch");
		Assert.False(s.watchVideo.activeSelf);
		Assert.Contains("Ad: AdMob interstitial", Log());
	}

	[Fact]
	public void ShopPlayLoadsTheLevelSelectAndAsksForAnAdMobAd()
	{
		Run("click Play");
		Log();
		Run("click playscene");
		Assert.Equal(2, Application.loadedLevel);
		Assert.Contains("Ad: AdMob interstitial", Log());
	}

	[Theory]
	[InlineData(1, "00:59")]
	[InlineData(4, "01:39")]
	[InlineData(10, "02:29")]
	public void LevelStartShowsTheLevelAndTheShopsBikeAtItsStart(int n, string time)
	{
		// Two Nexts pick Bike 2, and the static shop index carries that choice into GamePlay.
		var g = Level(n, "click next", "click next");
		Assert.Equal("Level " + n, g.Levels.Single(l => l.activeSelf).name);
		var bike = g.Bikes.Single(b => b.activeSelf).transform;
		Assert.Same(g.Bikes[2].transform, bike);
		Assert.Equal(g.positions[n - 1].transform.position, bike.position);
		Assert.Equal(g.positions[n - 1].transform.rotation, bike.rotation);
		Assert.True(bike.GetComponent<BikeControl>().enabled);
		// One 0.25-second frame, after which the timer text is expected to match the value given
		// for each level.
		Run("wait 0.25");
		Assert.Equal(time, g.totalTime.text);
	}

	[Fact]
	public void CountdownRunsOutIntoTheFailedPanel()
	{
		var g = Level(2);
		// "wait 2" runs 8 frames of 0.25 s.
		Run("wait 2");
		Assert.Equal("00:58", g.totalTime.text);
		Run("wait 60");
		Assert.True(g.FailedPanel.activeSelf);
		Assert.Equal(0, Time.timeScale);
		// The failure starts once: what it did is not done again on later frames.
		g.FailedPanel.GetComponent<AudioSource>().enabled = false;
		// The test switches the panel's sound off again before this wait. If later frames ran the
		// failure again, this wait would turn it back on, and the check below would fail.
		Run("wait 1");
		Assert.Equal("00:00", g.totalTime.text);
		Assert.False(g.FailedPanel.GetComponent<AudioSource>().enabled);
	}

	[Fact]
	public void RingLevelShowsRingsOneAtATimeThenSucceeds()
	{
		var g = Level(1);
		// These are the three rings Build placed under Level 1, in creation order.
		var rings = Enumerable.Range(0, 3).Select(i => g.Levels[0].transform.GetChild(i).gameObject).ToArray();
		var arrow = ((ArrowScript)UnityEngine.Object.FindObjectOfType(typeof(ArrowScript))).transform;
		var sound = g.Bikes[0].GetComponent<rings>().collideSound.GetComponent<AudioSource>();
		for (int i = 0; i < rings.Length; i++)
		{
			Assert.Same(rings[i], rings.Single(r => r.activeSelf));
			// Arrow.forward must lie within 1e-4 of the unit vector from the arrow to the current
			// ring.
			Assert.True(Vector3.Distance(Vector3.Normalize(rings[i].transform.position - arrow.position), arrow.forward) < 1e-4);
			// Stopping the sound first means isPlaying after the hit shows that this hit played
			// it.
			sound.Stop();
			Run("hit Rings");
			Assert.True(sound.isPlaying);
			Assert.False(rings[i].activeSelf);
			// Totalscore starts at 0 and each ring is expected to add 100.
			Assert.Equal(100 * (i + 1), Totalscore);
		}
		Assert.False(arrow.gameObject.activeSelf);
		// 0.75 s is 3 frames and the panel is still hidden; the next single frame, the 4th, shows
		// it.
		Run("wait 0.75");
		Assert.False(g.SuccessPanel.activeSelf);
		Run("wait 0.25");
		Assert.True(g.SuccessPanel.activeSelf);
		Assert.All(g.otherThings, o => Assert.False(o.activeSelf));
		Assert.False(GameObject.FindGameObjectWithTag("MainCamera").GetComponent<AudioSource>().isPlaying);
		Assert.True(MadLevelProfile.IsCompleted("Level 1"));
		Assert.Equal(0, Time.timeScale);
	}

	[Theory]
	[InlineData("Finish", true)]
	[InlineData("Lava", false)]
	public void FinishSucceedsAndLavaFails(string tag, bool success)
	{
		var g = Level(2);
		// Only even levels have a Finish object; Lava exists in every level.
		Run("hit " + tag, "wait 1");
		Assert.Equal((success, !success), (g.SuccessPanel.activeSelf, g.FailedPanel.activeSelf));
	}

	[Fact]
	public void PauseStopsTheCountdownUntilResume()
	{
		var g = Level(2);
		Log();
		Run("click Pause");
		Assert.Contains("Ad: AdMob interstitial", Log());
		Assert.True(g.pausePanel.activeSelf);
		var time = g.totalTime.text;
		// At time scale 0, Time.deltaTime is 0, so the timer text must stay the same.
		Run("wait 3");
		Assert.Equal(time, g.totalTime.text);
		Run("click Resume", "wait 3");
		Assert.False(g.pausePanel.activeSelf);
		Assert.NotEqual(time, g.totalTime.text);
	}

	[Fact]
	public void NextLevelMarksTheLevelCompletedAndGoesToTheLevelSelect()
	{
		Level(2);
		Run("click NextLevel");
		Assert.Contains("Ad: AppLovin", Log());
		Assert.True(MadLevelProfile.IsCompleted("Level 2"));
		Assert.Equal(2, Application.loadedLevel);
	}

	[Fact]
	public void RestartLevelStartsTheSameLevelAnew()
	{
		Level(1);
		// Takes the first ring, waits, restarts, then runs one frame. Ring 1 must be visible
		// again, ring 2 hidden, and the timer back to 00:59.
		Run("hit Rings", "wait 5", "click RestartLevel", "wait 0.25");
		Assert.Contains("Ad: Unity Ads video", Log());
		var g = Script<GamePlay>();
		Assert.True(g.Levels[0].transform.GetChild(0).gameObject.activeSelf);
		Assert.False(g.Levels[0].transform.GetChild(1).gameObject.activeSelf);
		Assert.Equal("00:59", g.totalTime.text);
	}

	[Fact]
	public void HomeGoesBackToTheMenu()
	{
		Level(2);
		Log();
		Run("click Home");
		Assert.Contains("Ad: Unity Ads video", Log());
		Assert.IsType<MainMenu>(Program.script);
	}

	[Fact]
	public void LevelRatePanelNowOpensTheStoreAndLaterAsksForAnAdMobAd()
	{
		var g = Level(2);
		g.ratePanel.SetActive(true);
		Run("click Now");
		Assert.Contains(Store, Log());
		Assert.False(g.ratePanel.activeSelf);
		g.ratePanel.SetActive(true);
		Run("click Later");
		Assert.Contains("Ad: AdMob interstitial", Log());
		Assert.False(g.ratePanel.activeSelf);
	}

	[Fact]
	public void TimeTextShowsTheHourOnlyWhenNotZero()
	{
		// 125 s is 2 min 5 s, giving "02:05"; 3725 s is 1 h 2 min 5 s, giving "01:02:05".
		Assert.Equal("02:05", new GamePlay().convertToHHMMSS(125));
		Assert.Equal("01:02:05", new GamePlay().convertToHHMMSS(3725));
	}
}
