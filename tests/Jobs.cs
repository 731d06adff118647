/*
 * Tests that drive the game through Program's typed commands, from the Menu scene through play,
 * bounces, coins, the red pie's flower and the end and pause panels. Each test starts from
 * Play.Menu or Play.Game. It then steps frames through Program.Run or Engine.Frame, and reads back
 * the text screen, the music line, saved PlayerPrefs and the pools. The expected numbers rest on
 * the engine's fixed 60 frames a second and the sizes set in Scenes. PlayerPrefs are written to a
 * file in the working folder, so a saved value outlasts the test that saved it.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// One test a job, from the start's commands.
public class Jobs
{
	[Fact]
	public void MenuOpensWithItsMusicAndTheSavedSoundIcon()
	{
		string screen = Play.Menu();
		Assert.Contains("sound: sound on", screen);
		Assert.Contains("music: menu, volume 1, playing", screen);
		PlayerPrefs.SetInt("sound", 1);
		// With the pref saved as 1, a fresh start shows the second sound sprite and sets the music
		// volume to 0.
		SoundManager.instance = null;
		Assert.Contains("sound: sound off", Program.Start());
		Assert.Equal(0, SoundManager.instance.source.volume);
	}

	[Fact]
	public void SoundToggleIsSaved()
	{
		Play.Menu();
		Assert.Contains("sound: sound off", Program.Run("sound"));
		Assert.Equal(1, PlayerPrefs.GetInt("sound"));
		Assert.Contains("music: menu, volume 0", Program.Run("wait 1"));
		Assert.Contains("music: menu, volume 1, playing", Program.Run("sound"));
		Assert.Equal(0, PlayerPrefs.GetInt("sound"));
	}

	[Fact]
	public void HelpShowsAndHidesAfterOk()
	{
		Play.Menu();
		Assert.Contains("help: help", Program.Run("help"));
		Assert.DoesNotContain("help: help", Program.Run("ok"));
	}

	[Fact]
	public void RateOpensTheLink()
	{
		Play.Menu();
		var output = new StringWriter();
		Console.SetOut(output);
		Program.Run("rate");
		// Application.OpenURL prints "open " and the link, so capturing the console shows it.
		Assert.Contains("open https://www.google.com", output.ToString());
	}

	[Fact]
	public void PlayLoadsPoolsAFirstRowOfSixGreenPiesAndTheGameMusic()
	{
		string screen = Play.Game();
		Assert.Equal(100, ObjectPooling.instance.pooledPie.Count);
		Assert.Equal(50, ObjectPooling.instance.pooledCoin.Count);
		var firstRow = ObjectPooling.instance.pooledPie.Where(p => p.activeSelf && p.transform.position.y == Play.Bottom).ToList();
		Assert.Equal(6, firstRow.Count);
		Assert.All(firstRow, p => Assert.Equal("green pie", p.GetComponent<SpriteRenderer>().sprite.name));
		Assert.Contains("music: game, volume 1, playing", screen);
	}

	[Fact]
	public void TouchesSteerByHalves()
	{
		Play.Game();
		float x = Play.Player.transform.position.x;
		Program.Run("left 4");
		// Each touch frame on the left quarter moves the player by speed[0]. Four frames at 0.05
		// make 0.2, and one right frame gives back one step; the checks compare to 4 decimal
		// places.
		Assert.Equal(x - 4 * Play.Controller.speed[0], Play.Player.transform.position.x, 4);
		Program.Run("right 1");
		Assert.Equal(x - 3 * Play.Controller.speed[0], Play.Player.transform.position.x, 4);
	}

	[Fact]
	public void LandingOnAGreenPieBouncesAndCountsDistanceUntilFly()
	{
		Play.Game();
		Play.Until(() => !Play.Player.activeSelf);
		Play.Until(() => Play.Player.activeSelf);
		Assert.Equal(9.75f, Play.Controller.rb.velocity.y);
		Assert.Equal("bounce", SoundManager.instance.source.oneShots.Last().name);
		// After 60 more frames the run has gained over 10 and the camera has risen. Twenty frames
		// later the distance has not changed.
		Program.Run("wait 60");
		int distance = GameManager.instance.distance;
		Assert.True(distance > 10);
		Assert.True(Camera.main.transform.position.y > 0);
		Program.Run("wait 20");
		Assert.Equal(distance, GameManager.instance.distance);
	}

	[Fact]
	public void AnOrangePieGivesAPowerBounceAndItsEffect()
	{
		Play.Game();
		// Turns orange the active bottom-row pie lying within 0.2 of the player's x, the one the
		// player will land on.
		ObjectPooling.instance.pooledPie.Select(p => p.GetComponent<Pie>()).First(p => p.gameObject.activeSelf
			&& p.transform.position.y == Play.Bottom && Math.Abs(p.transform.position.x - Play.Player.transform.position.x) < 0.2f).pieType = PieType.orange;
		Play.Until(() => !Play.Player.activeSelf);
		Play.Until(() => Play.Player.activeSelf);
		Assert.Equal(15, Play.Controller.rb.velocity.y);
		Assert.True(Play.Controller.powerEffect.activeSelf);
	}

	[Fact]
	public void ARedPieWarnsWithItsFlowerAndTheFlowerKills()
	{
		Play.Game();
		// The player is hidden so that it cannot land before the red pie at (0, 2) shows its
		// flower.
		Play.Player.SetActive(false);
		GameObject red = ObjectPooling.instance.GetRedPie();
		red.transform.position = new Vector3(0, 2);
		red.SetActive(true);
		Play.Until(() => red.GetComponent<Pie>().anim.GetCurrentAnimatorStateInfo(0).IsName("cflower"));
		Play.Hold(0.45f, 2.5f);
		Play.Player.SetActive(true);
		Play.Until(() => GameManager.instance.endPanel.activeSelf);
	}

	[Fact]
	public void ACoinTouchedAddsOneSavedAndGoes()
	{
		Play.Game();
		GameObject coin = ObjectPooling.instance.GetCoin();
		// Placed on the player, the coin overlaps it on the next frame's trigger check.
		coin.transform.position = Play.Player.transform.position;
		coin.SetActive(true);
		Assert.Contains("coins: 1", Program.Run("wait 20"));
		Assert.Equal(1, PlayerPrefs.GetInt("coin"));
		Assert.Equal("1", GameManager.instance.coinText1.text);
		Assert.False(coin.activeSelf);
	}

	[Fact]
	public void RowsComeThreeUnitsApartAndThoseLeftBelowGoBackToThePool()
	{
		Play.Game();
		Play.Player.SetActive(false);
		// 120 frames give time for six rows, 3 units apart, from -5 to 10.
		Program.Run("wait 120");
		float[] Rows() => ObjectPooling.instance.pooledPie.Where(p => p.activeSelf).Select(p => p.transform.position.y).Distinct().OrderBy(y => y).ToArray();
		Assert.Equal(new[] { -5f, -2, 1, 4, 7, 10 }, Rows());
		// Lifting the player to 8 for one frame sends the rows at -5 and -2 back to the pool.
		Play.Player.transform.position = new Vector3(0, 8);
		Program.Run("wait 1");
		Assert.Equal(new[] { 1f, 4, 7, 10 }, Rows());
	}

	[Fact]
	public void SpeedLevelSetsSteeringSpeedAndGravity()
	{
		Play.Game();
		// A distance of 150 selects the second speed level, so one left frame moves by speed[1]
		// and gravity uses _gravityScale[1].
		GameManager.instance.distance = 150;
		float x = Play.Player.transform.position.x;
		Program.Run("left 1");
		Assert.Equal(x - Play.Controller.speed[1], Play.Player.transform.position.x, 4);
		Assert.Equal(Play.Controller._gravityScale[1], Play.Controller.rb.gravityScale);
	}

	[Fact]
	public void FallingBelowTheViewEndsTheRun()
	{
		Play.Game();
		GameManager.instance.distance = 70;
		Play.Fall();
		// Thirty frames are the end panel's 0.5 s show state at one sixtieth per frame; its end
		// calls GameOverShowAds, so one ad is counted.
		string screen = Program.Run("wait 30");
		Assert.Contains("end distance: 70 M", screen);
		Assert.Contains("top: 1.          70   M", screen);
		Assert.Contains("music: game over, volume 1, playing", screen);
		Assert.Equal(1, AdsControl.Instance.shown);
	}

	[Fact]
	public void EndPanelPlaysAgainOrGoesToTheMenu()
	{
		Play.Game();
		Play.Fall();
		string screen = Program.Run("again");
		Assert.DoesNotContain("game over", screen);
		Assert.Contains("music: game, volume 1, playing", screen);
		Assert.Equal(1, Time.timeScale);
		Play.Fall();
		Assert.Contains("music: menu, volume 1, playing", Program.Run("menu"));
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void PausePanelPausesResumesRestartsAndGoesHome()
	{
		Play.Game();
		Assert.Contains("paused: paused", Program.Run("pause"));
		float y = Play.Player.transform.position.y;
		// Gravity changes the player's speed every frame unless deltaTime, timeScale / 60, is 0,
		// so a height unchanged over ten frames means no time passed.
		Program.Run("wait 10");
		Assert.Equal(y, Play.Player.transform.position.y);
		Assert.DoesNotContain("paused: paused", Program.Run("resume"));
		Assert.NotEqual(y, Play.Player.transform.position.y);
		GameManager running = GameManager.instance;
		Program.Run("pause");
		Program.Run("restart");
		// Restart reloads the scene, so a new GameManager takes the instance and time runs again.
		Assert.NotSame(running, GameManager.instance);
		Assert.Equal(1, Time.timeScale);
		Program.Run("pause");
		Assert.Contains("sound: sound on", Program.Run("home"));
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void SkyObjectsChangeBalloonSpriteAndPathAndPlaceTheSpacecraft()
	{
		Play.Game();
		Play.Player.SetActive(false);
		Transform sky = GameManager.instance.skyObj.transform;
		Animator balloon = sky.GetChild(0).GetComponent<Animator>();
		var paths = new System.Collections.Generic.HashSet<string>();
		var sprites = new System.Collections.Generic.HashSet<string>();
		// 1800 frames are 30 seconds, long enough for several 4 and 5 second balloon paths and 6
		// second spacecraft cycles.
		for (int i = 0; i < 1800; i++)
		{
			Engine.Frame();
			paths.Add(balloon.GetCurrentAnimatorStateInfo(0).IsName("balloon0") ? "balloon0" : "balloon1");
			sprites.Add(sky.GetChild(0).GetComponent<UnityEngine.UI.Image>().sprite.name);
		}
		Assert.Equal(2, paths.Count);
		Assert.True(sprites.Count > 1);
		Vector3 craft = sky.GetChild(1).position;
		// The spacecraft sits at the bottom row's height, with x inside the view's width.
		Assert.Equal(Play.Bottom, craft.y);
		Assert.InRange(craft.x, Camera.main.ScreenToWorldPoint(Vector3.zero).x, Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0)).x);
	}
}
