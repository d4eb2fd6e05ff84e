/*
 * Shows the end-of-run screen. Start finds and sizes the GUI elements and registers the static
 * instance. ShowResults slides the panel in, turns the player's z position into distance and bonus
 * points, and updates the stored score total and high score. Taps on replay, home, share and more
 * games are handled only after ShowResults sets lc.
 */
using UnityEngine;

public class Results : MonoBehaviour {

	GUITexture yourscore, scorebg, lhome, replay, moregames, share;
	public AudioClip bgsound;
	public AudioClip lcsound;
	
	public bool lc = false;
	
	public static Results instance;
	
	GUIText totalscore, levelscore, dist, highscoretext;
	
	public int highscore;
	
	// Use this for initialization
	void Start () {
		
		audio.clip = bgsound;
		audio.Play();	
		yourscore = GUIUtils.FindAndFit("yourscore");
		totalscore = GameObject.Find("totalscore").guiText;
		levelscore = GameObject.Find("levelscore").guiText;
		dist = GameObject.Find("dist").guiText;
		highscoretext = GameObject.Find("highscoretext").guiText;
		
		instance = this;

		lc = false;
		scorebg = GameObject.Find("lcbg").guiTexture;
		// Stretches the lcbg background over the whole screen, centered on its position.
		scorebg.guiTexture.pixelInset = new Rect(-Screen.width/2,-Screen.height/2,Screen.width,Screen.height);
		lhome = GUIUtils.FindAndFit("lhome");
		replay = GUIUtils.FindAndFit("replay");
		moregames = GUIUtils.FindAndFit("moregames");
		share = GUIUtils.FindAndFit("share");
		// Font size is 7 percent of screen width, e.g. 75 on a 1080-pixel screen.
		totalscore.fontSize = (int)(Screen.width * 0.07f);
		levelscore.fontSize = (int)(Screen.width * 0.07f);
		dist.fontSize = (int)(Screen.width * 0.07f);
		highscoretext.fontSize = (int)(Screen.width * 0.07f);
	}
	
	// Update is called once per frame
	void Update () {
		
		if(Input.GetMouseButtonDown(0) && lc == true){
		
			if(replay.GetScreenRect().Contains(Input.mousePosition)){
				
			Application.LoadLevel(Application.loadedLevel);
				
			}
			
			if(lhome.GetScreenRect().Contains(Input.mousePosition)){
				
				Application.LoadLevel("menu");
				
			}
			
			if(share.GetScreenRect().Contains(Input.mousePosition)){
				
				GameConfigs2015.shareNew();
				Debug.Log("share");
			}
			
			if(moregames.GetScreenRect().Contains(Input.mousePosition)){
				gameConfigs.moreGames();
			}
		}
	
	}
	
		
	public void ShowResults () {		
		GameObject p  = GameObject.FindWithTag("Player");		
		lc = true;
		iTween.MoveTo(replay.transform.parent.gameObject, iTween.Hash("y", 0, "time", 0.1f, "easeType", iTween.EaseType.easeInBounce));
		iTween.MoveTo(yourscore.gameObject, iTween.Hash("x", 0.2f, "delay", 0.2f, "time", 0.5f, "easeType", iTween.EaseType.easeOutBack)) ;
		iTween.MoveTo(replay.gameObject, iTween.Hash("x", 0.32f, "delay", 0.2f, "time", 0.5f, "easeType", iTween.EaseType.easeOutBack)) ;		
		iTween.MoveTo(share.gameObject, iTween.Hash("y", 0.04f, "delay", 0.2f, "time", 0.5f, "easeType", iTween.EaseType.easeOutBack)) ;
		iTween.MoveTo(lhome.gameObject, iTween.Hash("y", 0.03f, "delay", 0.35f, "time", 0.5f, "easeType", iTween.EaseType.easeOutBack)) ;		
		iTween.MoveTo(moregames.gameObject, iTween.Hash("y", 0.04f, "delay", 0.5f, "time", 0.5f, "easeType", iTween.EaseType.easeOutBack)) ;
		// Distance is z times 0.5, truncated, and the bonus is that divided by 5 in integers. For
		// example, z of 1000 gives a distance of 500 and a bonus of 100, added to the stored score
		// total.
		totalscore.guiText.text = (PlayerPrefs.GetInt("score") + (int)(p.transform.position.z * 0.5f) / 5).ToString();
		PlayerPrefs.SetInt("score",( PlayerPrefs.GetInt("score") + (int)(p.transform.position.z * 0.5f) / 5));
		levelscore.guiText.text = Player.tcoins.ToString();
		dist.guiText.text = ((int)(p.transform.position.z * 0.5f)).ToString();		
		// Player.score plus the bonus is compared with the stored high score. Only on a new record
		// is the bonus added to Player.score, saved and submitted to the leaderboard.
		if(PlayerPrefs.GetInt("Highscore") < (Player.score + (int)(p.transform.position.z * 0.5f) / 5))
		{
			Player.score += (int)(p.transform.position.z * 0.5f) / 5;				
			PlayerPrefs.SetInt("Highscore",Player.score);		
			PlayGameServices.submitScore(GSConfig.LB_1, PlayerPrefs.GetInt("Highscore"));
		}
		// The level-complete actions run after 1 second and the achievement check after 2.
		Invoke("LevelComAd", 1.0f);
		Invoke("CheckAchievements", 2.0f);
		
		highscoretext.guiText.text = PlayerPrefs.GetInt("Highscore").ToString();

		audio.clip = lcsound;
		audio.Play();
		
	}
	void LevelComAd()
	{
		print(" add in Level complete");		
		gameConfigs.mee.runActions (gameConfigs.LEVELCOMPLETE_page);
	}
	void CheckAchievements()
	{
		GSConfig.checkAchievments();
	}
}
