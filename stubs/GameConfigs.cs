// Stand-in for the ad, share and game-services glue (gameConfigs, GameConfigs2015, GSConfig): no ad network
// or share sheet runs here, so each call logs what it would do. No ad is shown once the no-ads purchase set
// PlayerPrefs' NoAdsDone to "true".
using UnityEngine;

public class gameConfigs : MonoBehaviour
{
	public static gameConfigs mee = new gameConfigs();
	public const string MENU_page = "menu", INGAME_page = "ingame", LEVELFAIL_page = "levelfail", LEVELCOMPLETE_page = "levelcomplete";
	public const string NoAdsDone = "NoAdsDone";

	public void runActions(string page) =>
		Debug.Log(PlayerPrefs.GetString(NoAdsDone) == "true" ? "ads: none on " + page + " page, ads removed" : "ads: ad on " + page + " page");

	public void hideGplusBar() => Debug.Log("ads: G+ bar hidden");

	public static void moreGames() => Debug.Log("ads: more games page");
}

public static class GameConfigs2015
{
	public static void shareNew() => Debug.Log("share: share sheet");
}

public static class GSConfig
{
	public const string LB_1 = "LB_1";
	public static void checkAchievments() => Debug.Log("game services: achievements checked");
}
