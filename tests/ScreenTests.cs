/*
 * Checks the screens before a run by loading each scene, tapping buttons by name through typed
 * commands, and then reading the loaded scene, shown texture names, texts, PlayerPrefs and log
 * lines. Purchases are measured on the saved score coins: a board costs 5000 (8000 becomes 3000,
 * and 4999 is refused) and a level costs 20000 (25000 becomes 5000, and 19999 is refused). The
 * store's paid answers are switched on through GoogleIAB.testAnswersPaid.
 */
using UnityEngine;
using Xunit;

/// <summary>The screens before a run: loading, menu, character, board and level selection, store.</summary>
public class ScreenTests : GameTest
{
	[Fact]
	public void LoadingGrowsItsBarCountsTo100AndOpensTheMenu()
	{
		Load("loading");
		// After one second the count reads 100% and the bar is wider than 0.7, but the menu opens
		// only a quarter second later.
		Do("wait 1");
		Assert.Equal("100%", Find("count").GetComponent<TextMesh>().text);
		Assert.True(Find("bar").transform.localScale.x > .7f);
		Assert.Equal("loading", Scene);
		Do("wait 0.25");
		Assert.Equal("menu", Scene);
	}

	/// <summary>
	/// Each row gives the scene loaded, the button tapped and the scene expected afterwards.
	/// </summary>
	[Theory]
	[InlineData("menu", "store", "store")]
	[InlineData("characterselection", "back", "menu")]
	[InlineData("boardselection", "plus", "store")]
	[InlineData("boardselection", "back", "characterselection")]
	[InlineData("levelselection", "plus", "store")]
	[InlineData("levelselection", "play_btn", "menu")]
	[InlineData("levelselection", "level1", "level1")]
	[InlineData("store", "home", "menu")]
	public void ButtonOpensItsScene(string scene, string button, string opened)
	{
		Load(scene);
		Do("tap " + button);
		Assert.Equal(opened, Scene);
	}

	[Fact]
	public void MenuPlayOpensCharacterSelectionAfterItsSoundAndTheAdFollowsTheLoad()
	{
		Load("menu");
		// Play waits for its sound, so at 0.3 s the menu is still loaded and moregames still
		// answers; the menu ad appears in the log only by 0.5 s, together with the switch to
		// character selection.
		Do("tap play", "tap moregames", "wait 0.3");
		Assert.Equal("menu", Scene);
		Assert.Contains("more games", Log);
		Assert.DoesNotContain("ad on menu page", Log);
		Do("wait 0.2");
		Assert.Contains("ads: ad on menu page", Log);
		Assert.Equal("characterselection", Scene);
	}

	[Fact]
	public void MenuSettingsPanelTogglesSoundAndCloses()
	{
		Load("menu");
		// While the settings panel is open the play button is gone; soundbutton flips
		// AudioListener.volume between 0 and 1 and its texture to soundoff and back, and sclose
		// brings play back and removes the panel.
		Do("tap settings", "tap soundbutton");
		Assert.Null(Find("play"));
		Assert.Equal(0, AudioListener.volume);
		Assert.Equal("soundoff", Shown("soundbutton"));
		Do("tap soundbutton", "tap smoregames", "tap sclose");
		Assert.Equal(1, AudioListener.volume);
		Assert.Contains("smoregames", Log);
		Assert.NotNull(Find("play"));
		Assert.Null(Find("soundbutton"));
	}

	[Fact]
	public void MenuLeaderboardSignsInOnTheFirstTapAndShowsLater()
	{
		Load("menu");
		// The first leaderboard tap only signs in; LB_1 is shown from the second tap on.
		Do("tap leaderboard");
		Assert.Contains("signed in", Log);
		Assert.DoesNotContain("leaderboard LB_1", Log);
		Do("tap leaderboard", "tap achievement");
		Assert.Contains("leaderboard LB_1", Log);
		Assert.Contains("game services: achievements", Log);
	}

	[Fact]
	public void ChosenCharacterIsTheOneInTheLevel()
	{
		Load("characterselection");
		// These five taps are expected to end on player2, and the level then spawns that character
		// as the object tagged Player.
		Do("tap left", "tap right", "tap right", "tap right", "tap left");
		Assert.Equal("skater 2", Find("player2").GetComponent<TextMesh>().text);
		Assert.Null(Find("player1"));
		Do("tap play_btn");
		Assert.Equal("boardselection", Scene);
		Load("level1");
		Assert.Equal("player2", GameObject.FindWithTag("Player").name);
		Assert.Null(Find("player1"));
	}

	[Fact]
	public void BoardBoughtWithEnoughCoinsStaysBoughtAndPlays()
	{
		PlayerPrefs.SetInt("score", 8000);
		Load("boardselection");
		// The wait lets the board turn finish, because taps made during a turn are ignored.
		Do("tap right", "wait 0.3");
		Assert.Equal("buy", Shown("play_btn"));
		Do("tap play_btn");
		Assert.Equal(3000, PlayerPrefs.GetInt("score"));
		Assert.Equal("boardselection", Scene);
		// The static is cleared, so showing play after the reload proves that the purchase
		// outlives it.
		BoardSelection.board2buyed = 0;
		Load("boardselection");
		Do("tap right", "wait 0.3");
		Assert.Equal("play", Shown("play_btn"));
		Assert.Equal("3000", Text("coinstext"));
		Do("tap play_btn");
		Assert.Equal("levelselection", Scene);
		Assert.Equal(2, BoardSelection.board);
	}

	[Fact]
	public void BoardWithTooFewCoinsOpensTheStore()
	{
		PlayerPrefs.SetInt("score", 4999);
		Load("boardselection");
		// 4999 is one coin short of a board, so the store opens and no coins are taken.
		Do("tap right", "wait 0.3", "tap play_btn");
		Assert.Equal("store", Scene);
		Assert.Equal(4999, PlayerPrefs.GetInt("score"));
	}

	[Fact]
	public void BoardBrowsingStopsAtBothEndsIgnoresTapsWhileTurningAndThePreviewTurns()
	{
		Load("boardselection");
		Do("tap left", "wait 0.3");
		Assert.Equal(1, BoardSelection.board);
		// The second tap of each pair falls inside the turn and is ignored, so each pair moves one
		// board; ten pairs stop at board 10, where the preview's yaw reads below -90.
		for (int i = 0; i < 10; i++)
			Do("tap right", "tap right", "wait 0.3");
		Assert.Equal(10, BoardSelection.board);
		Assert.NotNull(Find("board10"));
		Assert.Null(Find("name9"));
		Assert.NotNull(Find("buy10"));
		Assert.True(Find("dboard").transform.eulerAngles.y < -90);
		for (int i = 0; i < 10; i++)
			Do("tap left", "tap left", "wait 0.3");
		Assert.Equal(1, BoardSelection.board);
		Assert.NotNull(Find("name1"));
		Assert.Null(Find("name2"));
	}

	[Fact]
	public void LevelBoughtWithEnoughCoinsOpensOnTheNextTapAndAfterAReload()
	{
		// The first tap buys level 2 and stays on this screen; after the reload the tap plays it.
		PlayerPrefs.SetInt("score", 25000);
		Load("levelselection");
		Assert.Equal("lock2", Shown("level2"));
		Do("tap level2");
		Assert.Equal(5000, PlayerPrefs.GetInt("score"));
		Assert.Equal("unlock2", Shown("level2"));
		Assert.Equal("levelselection", Scene);
		LevelSelection.level2buyed = 0;
		Load("levelselection");
		Assert.Equal("unlock2", Shown("level2"));
		Do("tap level2");
		Assert.Equal("level2", Scene);
	}

	[Fact]
	public void LevelWithTooFewCoinsOpensTheStore()
	{
		PlayerPrefs.SetInt("score", 19999);
		Load("levelselection");
		Do("tap level2");
		Assert.Equal("store", Scene);
		Assert.Equal(19999, PlayerPrefs.GetInt("score"));
	}

	[Fact]
	public void LevelPagesStopAtTheFirstAndLastAndTheAdShows()
	{
		Load("levelselection");
		Assert.Null(Find("left"));
		// Two pages right slide the levels strip to x -2 (checked to 3 decimals) and remove the
		// right arrow; with no coins, the tap on level10 opens the store and logs the levelfail
		// ad.
		Do("tap right", "wait 1", "tap right", "wait 1");
		Assert.Null(Find("right"));
		Assert.Equal(-2, Find("levels").transform.position.x, 3);
		Do("tap level10");
		Assert.Equal("store", Scene);
		Assert.Contains("ads: ad on levelfail page", Log);
		Assert.Contains("G+ bar hidden", Log);
		Load("levelselection");
		Do("tap right", "wait 1", "tap left", "wait 1");
		Assert.Equal(0, Find("levels").transform.position.x, 3);
		Assert.Null(Find("left"));
	}

	[Fact]
	public void StoreUnpaidAnswerLeavesTheCoinsAndQueriesAgain()
	{
		PlayerPrefs.SetInt("score", 100);
		Load("store");
		// Unpaid answers leave the score at 100 and NoAdsDone empty, and the inventory is queried
		// again after the noads attempt.
		Do("tap buy_btn2", "tap buy_btn1", "tap moregames");
		Assert.Equal(100, PlayerPrefs.GetInt("score"));
		Assert.Equal("", PlayerPrefs.GetString(gameConfigs.NoAdsDone));
		Assert.Contains("50kcoins not paid", Log);
		Assert.Contains("queryInventorySucceededEvent", Log.Substring(Log.IndexOf("noads not paid")));
		Assert.Contains("more games", Log);
	}

	[Fact]
	public void StorePaidAnswerCreditsPacksAndRemovesAdsWhichTheInventoryRestores()
	{
		PlayerPrefs.SetInt("score", 100);
		Load("store");
		GoogleIAB.testAnswersPaid = true;
		// The packs on buy_btn2 and buy_btn6 add 350000 coins between them, and buy_btn1 removes
		// ads. After the wipe, loading the store restores NoAdsDone from the inventory but leaves
		// the coins at 0.
		Do("tap buy_btn2", "tap buy_btn6", "tap buy_btn1");
		Assert.Equal(350100, PlayerPrefs.GetInt("score"));
		PlayerPrefs.DeleteAll();
		Load("store");
		Assert.Equal("true", PlayerPrefs.GetString(gameConfigs.NoAdsDone));
		Assert.Equal(0, PlayerPrefs.GetInt("score"));
		Load("menu");
		Do("wait 0.5");
		Assert.Contains("ads: none on menu page", Log);
		// The wipe did not clear the noads purchase, and GameTest's setup resets only
		// testAnswersPaid on GoogleIAB, so the purchase is consumed here.
		GoogleIAB.consumeProduct("com.daldalor.streetskate3d.noads");
	}
}
