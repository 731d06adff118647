// Starts the game as the start does, from a clean slate, and moves it on frame by frame.
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
	public static string Menu()
	{
		PlayerPrefs.DeleteAll();
		Time.timeScale = 1;
		SoundManager.instance = null;
		UnityEngine.Random.InitState(1);
		return Program.Start();
	}

	public static string Game()
	{
		Menu();
		return Program.Run("play");
	}

	public static GameObject Player => GameManager.instance.player;
	public static PlayerController Controller => Player.GetComponent<PlayerController>();
	public static float Bottom => Camera.main.ScreenToWorldPoint(Vector3.zero).y;

	public static void Until(System.Func<bool> done)
	{
		for (int i = 0; i < 900 && !done(); i++) Engine.Frame();
		Assert.True(done());
	}

	// Misses the first row and falls out of the view.
	public static void Fall()
	{
		Program.Run("left 10");
		Until(() => GameManager.instance.endPanel.activeSelf);
	}

	// The player still at (x, y), with no gravity.
	public static void Hold(float x, float y)
	{
		Player.transform.position = new Vector3(x, y);
		Controller.rb.velocity = new Vector2(0, 0);
		Controller.rb.gravityScale = 0;
	}

	// Every pie and coin back in the pool.
	public static void Clear()
	{
		foreach (GameObject g in ObjectPooling.instance.pooledPie.Concat(ObjectPooling.instance.pooledCoin)) g.SetActive(false);
	}
}
