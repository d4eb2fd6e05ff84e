/*
 * Drives level1 through GameTest's helpers: each test loads the scene, advances time with wait
 * commands, gives input as tilt, key, swipe or tap commands, and then checks positions, statics
 * such as Player.score and Player.tcoins, PlayerPrefs and the log. Most tests start from Run, so
 * the countdown is over and pending CreateCoins calls are cancelled. Coin rows are placed by
 * CoinsAhead instead, which keeps coin counts exact.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>A level: countdown, steering, pickups, the tutorial, the crash and results, the background runner.</summary>
public class RunTests : GameTest
{
	/// <summary>A row of coins in the runner's lane, dropped where CreateCoins drops them.</summary>
	static void CoinsAhead(Player player, float x = 0) =>
		Object.Instantiate(player.coins, player.transform.position + new Vector3(x, 0, 0), Quaternion.identity);

	[Fact]
	public void LevelShowsTheChosenBoardCountsDownAndRuns()
	{
		// Set before the load; the runner's only child is then expected to carry material board3.
		BoardSelection.board = 3;
		PlayerPrefs.SetInt("firstgame", 1);
		Load("level1");
		var player = Runner;
		Assert.Equal("board3", player.transform.Cast<Transform>().Single().gameObject.renderer.material.name);
		Assert.Equal("3", Shown("start"));
		Do("wait 3.1");
		Assert.Equal("2", Shown("start"));
		Assert.False(player.starting);
		Do("wait 2.3");
		Assert.False(Find("start").guiTexture.enabled);
		foreach (bool tilt in new[] { true, false })
		{
			Player.tiltcontrol = tilt;
			float z = player.transform.position.z;
			Do("wait 1");
			// One second covers 47 to 49 units of z with tilt and with key steering alike, so
			// forward speed does not depend on the control mode.
			Assert.InRange(player.transform.position.z - z, 47, 49);
		}
	}

	[Fact]
	public void EnteredPieceSendsAThemePiece405AheadAndLevelendSwitchesTheme()
	{
		PlayerPrefs.SetInt("firstgame", 1);
		// Loading without a frame lets the theme list be cut to one piece before the first frame
		// places it at z 405.
		Engine.Load("level1");
		var player = Runner;
		var street1 = player.theme1[0];
		player.theme1 = new[] { street1 };
		Engine.Frame();
		Assert.Equal(405, street1.transform.position.z);
		// From z 265, one second of running is expected to leave a theme2 piece at z 675.
		player.transform.position = new Vector3(0, 0, 265);
		Do("wait 1");
		Assert.Contains(player.theme2, piece => piece.transform.position.z == 675);
	}

	[Fact]
	public void TiltSteersUpJumpsAndDownSlides()
	{
		var player = Run();
		// Tilt 0.5 is expected to give a 30 degree yaw and more than 3 units of sideways travel in
		// half a second; tilt 0 straightens the runner before the jumps.
		Do("tilt 0.5", "wait 0.5");
		Assert.Equal(30, player.transform.eulerAngles.y);
		Assert.True(player.transform.position.x > 3);
		Do("tilt 0");
		// Key and swipe are both checked: a jump is above 1 after 0.2 s and back at 0 by 1.2 s,
		// and a slide drops the controller height from 2 to 1 for less than 1.1 s.
		foreach (var jump in new[] { "key UpArrow", "swipe up" })
		{
			Do(jump, "wait 0.2");
			Assert.True(player.transform.position.y > 1);
			Do("wait 1");
			Assert.Equal(0, player.transform.position.y);
		}
		foreach (var slide in new[] { "key DownArrow", "swipe down" })
		{
			Do(slide);
			Assert.Equal(1, player.controller.height);
			Do("wait 1.1");
			Assert.Equal(2, player.controller.height);
		}
	}

	[Fact]
	public void CoinAddsOneCoinAndTenPointsDoubledFor10SecondsUnder2X()
	{
		var player = Run();
		CoinsAhead(player);
		Do("wait 0.8");
		Assert.Equal(5, Player.tcoins);
		Assert.Equal(50, Player.score);
		// Under 2X the next row of 5 coins gives 100 points, so the score goes from 50 to 150;
		// about 10 s later the icon is hidden and coinvalue is 1 again.
		Do("key G");
		Assert.True(Find("multiplier").guiTexture.enabled);
		CoinsAhead(player);
		Do("wait 0.8");
		Assert.Equal(10, Player.tcoins);
		Assert.Equal(150, Player.score);
		Do("wait 9.3");
		Assert.False(Find("multiplier").guiTexture.enabled);
		Assert.Equal(1, player.coinvalue);
	}

	[Fact]
	public void MagnetPullsCoinsBesideTheTrackFor10Seconds()
	{
		var player = Run();
		// At x -10 nothing is collected until key F turns the magnet on; the second row then
		// yields all 5 coins.
		CoinsAhead(player, -10);
		Do("wait 0.8");
		Assert.Equal(0, Player.tcoins);
		Do("key F");
		CoinsAhead(player, -10);
		Do("wait 0.8");
		Assert.Equal(5, Player.tcoins);
		Do("wait 9.3");
		Assert.False(Coin.magnet);
	}

	[Fact]
	public void SpeedUpDropsAPowerUpAheadThatWorksWhenHit()
	{
		var player = Run();
		// A zero delay runs IncreaseSpeed on the next frame; within two seconds the dropped
		// power-up is expected to have been hit, turning on the magnet or the 2X value.
		player.Invoke("IncreaseSpeed", 0);
		Do("wait 0.1");
		Assert.Equal(9, Player.forwardspeed);
		Do("wait 2");
		Assert.True(Coin.magnet || player.coinvalue == 2);
	}

	[Fact]
	public void FirstRunTutorialStopsForAJumpAndASlideOnlyOnce()
	{
		// Runs once for swipes and once for keys, resetting firstgame to 0 each time; the runner
		// stands at speed 0 under tex1 until the jump and under tex2 until the slide.
		foreach (var (jump, slide) in new[] { ("swipe up", "swipe down"), ("key UpArrow", "key DownArrow") })
		{
			PlayerPrefs.SetInt("firstgame", 0);
			Load("level1");
			Assert.False(Find("tex1").guiTexture.enabled);
			Do("wait 6.5");
			Assert.Equal(0, Player.forwardspeed);
			Assert.True(Find("tex1").guiTexture.enabled);
			Do(jump);
			Assert.Equal(8, Player.forwardspeed);
			Do("wait 1.5");
			Assert.Equal(0, Player.forwardspeed);
			Assert.True(Find("tex2").guiTexture.enabled);
			// Counted just before the slide, so the check after it can expect exactly one new row.
			int rows = Engine.Objects.Count(o => o.name == "coins(Clone)");
			Do(slide, "wait 1.5");
			Assert.Equal(8, Player.forwardspeed);
			Assert.Equal(1, PlayerPrefs.GetInt("firstgame"));
			Assert.Null(Find("swipedown"));
			// The coin rows and speed-ups that the stop cancelled start again.
			Assert.Equal(rows + 1, Engine.Objects.Count(o => o.name == "coins(Clone)"));
			Do("wait 9");
			Assert.True(Find("magnet(Clone)") || Find("coin2x(Clone)"));
		}
		// With firstgame now 1, a third load has no tutorial objects.
		Load("level1");
		Assert.Null(Find("tex1"));
		Assert.Null(Find("swipeup"));
	}

	[Fact]
	public void CrashShowsAndSavesCoinsDistanceTotalAndBest()
	{
		PlayerPrefs.SetInt("score", 1000);
		var player = Run();
		// The early replay tap only logs; the scene-load count at the end shows it did not reload.
		Do("tap replay");
		Assert.Contains("replay is off the screen", Log);
		CoinsAhead(player);
		Do("wait 7");
		Assert.True(player.die);
		Do("wait 1.5");
		Assert.False(Find("Main Camera").GetComponent<SmoothFollow2D>().enabled);
		// Distance is half the z reached, truncated. For example z 601 gives 300: the total
		// becomes 1000 + 5 coins + 300/5 = 1065, and the best becomes 50 points + 60 = 110, which
		// is submitted to LB_1.
		int distance = (int)(player.transform.position.z * .5f);
		Assert.Equal(distance.ToString(), Text("dist"));
		Assert.Equal("5", Text("levelscore"));
		Assert.Equal((1005 + distance / 5).ToString(), Text("totalscore"));
		Assert.Equal(1005 + distance / 5, PlayerPrefs.GetInt("score"));
		Assert.Equal((50 + distance / 5).ToString(), Text("highscoretext"));
		Assert.Contains("score " + (50 + distance / 5) + " submitted to LB_1", Log);
		Do("wait 2", "tap share", "tap moregames", "tap replay");
		Assert.Contains("ad on levelcomplete page", Log);
		Assert.Contains("achievements checked", Log);
		Assert.Contains("share sheet", Log);
		Assert.Contains("more games", Log);
		// Two load markers: the load in Run and the final replay.
		Assert.Equal(2, Log.Split("== scene level1").Length - 1);
	}

	[Fact]
	public void BestScoreIsKeptWhenNotBeaten()
	{
		// A best of 100000 is not beaten in this run, so it is shown unchanged and nothing is
		// submitted.
		PlayerPrefs.SetInt("Highscore", 100000);
		Run();
		Do("wait 9");
		Assert.Equal("100000", Text("highscoretext"));
		Assert.DoesNotContain("submitted", Log);
		Do("tap lhome");
		Assert.Equal("menu", Scene);
	}

	[Fact]
	public void BackgroundRunnerRunsAndRecyclesItsPieces()
	{
		Load("level1");
		var runner = Find("bgmove");
		var background = runner.GetComponent<bgmove>();
		// Within three seconds the background runner passes z -150, and its pieces are expected to
		// have been moved to z -405 for theme1 and -540 for theme2.
		Do("wait 3");
		Assert.True(runner.transform.position.z < -150);
		Assert.Equal(-405, background.theme1[0].transform.position.z);
		Assert.Contains(background.theme2, piece => piece.transform.position.z == -540);
	}
}
