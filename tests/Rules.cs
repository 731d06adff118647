/*
 * Checks the game's rules through its shared state. Each fact starts the game over with Play.Game
 * or Play.Menu, which clear PlayerPrefs and fix the random seed, so no fact depends on another. A
 * fact then sets values directly on GameManager, ObjectPooling, PlayerPrefs or the player. It
 * moves the game on with Engine.Frame or Program.Run commands and asserts on what changed.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The rules that the jobs rest on, related cases grouped.
public class Rules
{
	[Fact]
	public void TopThreeTakesANewBestAndDistancesBetweenTheOthers()
	{
		Play.Game();
		PlayerPrefs.SetInt("top0", 50);
		PlayerPrefs.SetInt("top1", 30);
		PlayerPrefs.SetInt("top2", 10);
		// Each death builds on the table left by the one before. 60 tops 50 30 10 and drops 10, 55
		// pushes 50 down and drops 30, then 52 drops 50.
		foreach ((int distance, string top) in new[] { (60, "60 50 30"), (55, "60 55 50"), (52, "60 55 52") })
		{
			GameManager.instance.distance = distance;
			Play.Controller.PlayerDie();
			Assert.Equal(top, string.Join(" ", Enumerable.Range(0, 3).Select(i => PlayerPrefs.GetInt("top" + i))));
		}
	}

	[Fact]
	public void ContinueNeedsMoreThan100CoinsCostsThemAndBringsThePlayerBack()
	{
		Play.Game();
		Play.Fall();
		// Exactly 100 coins must not be enough: the end panel stays up and no coins are taken.
		// With 101 coins, 100 are taken and 1 is left.
		PlayerPrefs.SetInt("coin", 100);
		Program.Run("continue");
		Assert.True(GameManager.instance.endPanel.activeSelf);
		Assert.Equal(100, PlayerPrefs.GetInt("coin"));
		PlayerPrefs.SetInt("coin", 101);
		Assert.Contains("coins: 1", Program.Run("continue"));
		Assert.Equal(1, PlayerPrefs.GetInt("coin"));
		Assert.False(GameManager.instance.endPanel.activeSelf);
		Assert.True(Play.Player.activeSelf);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void SpeedLevelStepsAt100And200M()
	{
		Play.Game();
		// The pairs sit on both sides of each step: 99 stays at 0, 100 moves to 1, 199 stays at 1
		// and 200 moves to 2. One frame is enough for the controller to pick up the new distance.
		foreach ((int distance, int level) in new[] { (99, 0), (100, 1), (199, 1), (200, 2) })
		{
			GameManager.instance.distance = distance;
			Engine.Frame();
			Assert.Equal(level, Play.Controller.speedLevel);
		}
	}

	[Fact]
	public void LandingCountsOnlyFromMoreThanHalfAboveNearTheCentreAndOncePerPie()
	{
		Play.Game();
		Play.Clear();
		GameObject pie = ObjectPooling.instance.GetGreenPie();
		pie.transform.position = new Vector3(0, 0);
		pie.SetActive(true);
		// Holding the player at (2, 0) for a frame first means every try begins away from the pie.
		// The player going inactive is the sign that a landing counted.
		bool LandsFrom(float x, float y)
		{
			Play.Hold(2, 0);
			Engine.Frame();
			Play.Hold(x, y);
			Engine.Frame();
			return !Play.Player.activeSelf;
		}
		Assert.False(LandsFrom(0.3f, 0.8f));
		Assert.False(LandsFrom(0, -0.5f));
		Assert.False(LandsFrom(0, 0.5f));
		Assert.True(LandsFrom(0.1f, 0.8f));
		// The same pie is tried again only after the player is back, so the last case tests that a
		// pie counts once.
		Play.Until(() => Play.Player.activeSelf);
		Assert.False(LandsFrom(0, 0.8f));
	}

	[Fact]
	public void RowsStartGreenNeverComeEmptyAndTakeRedPiesFrom200M()
	{
		Play.Game();
		// Pies that are not green first, so that any pie taken at random is not green.
		ObjectPooling.instance.pooledPie.Sort((a, b) => Green(a).CompareTo(Green(b)));
		bool red = false;
		// The first 800 rows run at 99 m, and the leftmost pie of each must be green. The last 200
		// run at 200 m, and at least one of them must hold a red pie.
		for (int row = 0; row < 1000; row++)
		{
			GameManager.instance.distance = row < 800 ? 99 : 200;
			Play.Clear();
			ObjectPooling.instance.GenPie();
			string[] pies = ObjectPooling.instance.pooledPie.Where(p => p.activeSelf).OrderBy(p => p.transform.position.x)
				.Select(p => p.GetComponent<SpriteRenderer>().sprite.name).ToArray();
			Assert.NotEmpty(pies);
			if (row < 800) Assert.Equal("green pie", pies[0]);
			else red |= pies.Contains("red pie");
		}
		Assert.True(red);
		// With no free coin, a row rolling for one is still laid and the next goes 3 units higher.
		float last = float.NaN;
		for (int row = 0; row < 10; row++)
		{
			Play.Clear();
			// With every coin already active, the pool has none to hand out.
			ObjectPooling.instance.pooledCoin.ForEach(c => c.SetActive(true));
			ObjectPooling.instance.GenPie();
			float y = ObjectPooling.instance.pooledPie.First(p => p.activeSelf).transform.position.y;
			if (row > 0) Assert.Equal(last + 3, y, 3);
			last = y;
		}
	}

	static bool Green(GameObject pie) => pie.GetComponent<SpriteRenderer>().sprite.name == "green pie";

	[Fact]
	public void NoSteeringInTheTopQuarterOrWhilePausedAndEachSideWrapsToTheOther()
	{
		Play.Game();
		float x = Play.Player.transform.position.x, left = Camera.main.ScreenToWorldPoint(Vector3.zero).x;
		// A touch at 80% of the screen height falls in the top quarter, so the player must not
		// move.
		Input.mousePosition = new Vector3(Screen.width / 4f, Screen.height * 0.8f);
		Input.touching = true;
		Engine.Frame();
		Input.touching = false;
		Assert.Equal(x, Play.Player.transform.position.x);
		// Just past the left edge, the player must come out at -left. This treats the view as
		// centred on x = 0.
		Play.Player.transform.position = new Vector3(left - 0.1f, -3);
		Engine.Frame();
		Assert.Equal(-left, Play.Player.transform.position.x, 4);
		Play.Player.transform.position = new Vector3(0.1f - left, -3);
		Engine.Frame();
		Assert.Equal(left, Play.Player.transform.position.x, 4);
		// While paused, steering right leaves the player where it was.
		Program.Run("pause");
		Program.Run("right 5");
		Assert.Equal(left, Play.Player.transform.position.x, 4);
	}

	[Fact]
	public void SoundFlagOtherThan0Or1ChangesNothing()
	{
		Play.Menu();
		// For any value other than 0 or 1, the command reports sound on and leaves the stored 2 as
		// it was.
		PlayerPrefs.SetInt("sound", 2);
		Assert.Contains("sound: sound on", Program.Run("sound"));
		Assert.Equal(2, PlayerPrefs.GetInt("sound"));
	}

	[Fact]
	public void PiesAndCoinsGoBackToThePoolOnlyMoreThan2UnitsBelowTheView()
	{
		Play.Game();
		Play.Clear();
		foreach (GameObject g in new[] { ObjectPooling.instance.GetGreenPie(), ObjectPooling.instance.GetCoin() })
			foreach ((float y, bool kept) in new[] { (-4.9f, true), (-6.9f, true), (-7.1f, false) })
			{
				g.transform.position = new Vector3(-2, y);
				g.SetActive(true);
				Engine.Frame();
				Assert.Equal(kept, g.activeSelf);
			}
	}
}
