/*
 * Runs the main menu and its settings panel, two GameObjects that are swapped so one shows at a
 * time. Start fits the GUI textures, matches the sound button image to the static sound flag, and
 * schedules the menu ads call. Update routes each tap to the active panel. Leaderboard and
 * achievement taps sign the player in first if needed, and play waits half a second before loading
 * the next scene.
 */
using System;
using UnityEngine;
using System.Collections;

public class Menu : MonoBehaviour {
	public AudioClip playsound;
	GUITexture title;
	GUITexture leaderboard;
	GUITexture achievement;
	GUITexture play;
	GUITexture moregames;
	GUITexture settings;
	GUITexture store;
	public GameObject menu;
	public GameObject settingsobj;
	GUITexture bg_board;
	
	GUITexture settingsbg;
	GUITexture soundbutton;
	public Texture soundon;
	public Texture soundoff;
	GUITexture smoregames;
	GUITexture sclose;
	/// <summary>
	/// Static, so the count survives scene loads; each Start adds one.
	/// </summary>
	public static int showedtimes=0;
	/// <summary>
	/// Static setting kept across scene loads. Only the toggle in Update changes
	/// AudioListener.volume; Start just matches the button image.
	/// </summary>
	public static bool sound=true;
	void Start () {
		showedtimes+=1;
		menu.gameObject.SetActive(true);
		title = GUIUtils.FindAndFit("title");
		leaderboard = GUIUtils.FindAndFit("leaderboard");
		achievement = GUIUtils.FindAndFit("achievement");
		play = GUIUtils.FindAndFit("play");
		moregames = GUIUtils.FindAndFit("moregames");
		settings = GUIUtils.FindAndFit("settings");
		store=GUIUtils.FindAndFit("store");
		bg_board = GUIUtils.FindAndFit("bg_board");
		settingsbg = GUIUtils.FindAndFit("settingsbg");
		soundbutton = GUIUtils.FindAndFit("soundbutton");
		if(sound==false)
			soundbutton.guiTexture.texture=soundoff;
		smoregames = GUIUtils.FindAndFit("smoregames");
		sclose = GUIUtils.FindAndFit("sclose");
		blackbg=GameObject.Find("black").guiTexture;
		// Sizes the black overlay to cover the whole screen, centred on its position.
		blackbg.guiTexture.pixelInset= new Rect(-Screen.width/2,-Screen.height/2,Screen.width,Screen.height);
		
		settingsobj.gameObject.SetActive(false);
		// Sets the close button's height from the camera aspect ratio, so its place follows the
		// screen shape.
		sclose.transform.position=new Vector3(sclose.transform.position.x,(camera.aspect*1.24499f),sclose.transform.position.z);
		Invoke("MenuAds",0.4f);
	}
	GUITexture blackbg;

	void MenuAds(){
		gameConfigs.mee.runActions(gameConfigs.MENU_page);	
	}


	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButtonDown(0)){
			
			// The menu panel is tested first. A tap on settings activates settingsobj, so the
			// settings branch below also tests that same tap in this frame.
			if(menu.gameObject.active){
				if (leaderboard.GetScreenRect().Contains(Input.mousePosition)) {
					Debug.Log("At Leadboard");
					// The first tap only signs in; the board or list opens on a later tap once the
					// player is signed in.
					if(!PlayGameServices.isSignedIn()){
						PlayGameServices.authenticate();
					}else{	
						PlayGameServices.showLeaderboard(GSConfig.LB_1);
					}
					Debug.Log("leaderboard");PlayButtonSound();}
				if (achievement.GetScreenRect().Contains(Input.mousePosition)) {			
					Debug.Log("At Ach");
					if(!PlayGameServices.isSignedIn()){
						PlayGameServices.authenticate();
					}else{	
						PlayGameServices.showAchievements();
					}
					Debug.Log("achievement");
					PlayButtonSound();}
				if (play.GetScreenRect().Contains(Input.mousePosition)) {
						Debug.Log("play");
						PlayButtonSound();
						StartCoroutine("LoadCharacterSelection");
						}
				if (moregames.GetScreenRect().Contains(Input.mousePosition)) {
					PlayButtonSound();	
					gameConfigs.moreGames();Debug.Log("moregames");}
				if (settings.GetScreenRect().Contains(Input.mousePosition)) {
					PlayButtonSound();
					menu.gameObject.SetActive(false);
					settingsobj.gameObject.SetActive(true);
					Debug.Log("settings");}
				if (store.GetScreenRect().Contains(Input.mousePosition)) {
					PlayButtonSound();
					Application.LoadLevel("store");}
			}
			if(settingsobj.gameObject.active){
				if(soundbutton.GetScreenRect().Contains(Input.mousePosition)){
					// Flips the flag, then sets the global listener volume to 1 or 0, muting or
					// restoring all audio, and shows the matching button image.
					sound =!sound;
					if(sound==true){
						
						AudioListener.volume = 1f;
						soundbutton.guiTexture.texture=soundon;
					}
					
					if(sound==false){
						AudioListener.volume = 0f;
						soundbutton.guiTexture.texture=soundoff;
					}
					
				}

				if (smoregames.GetScreenRect().Contains(Input.mousePosition)) {
					gameConfigs.moreGames();	
					PlayButtonSound();
					Debug.Log("smoregames");
					
				}
				
				if (sclose.GetScreenRect().Contains(Input.mousePosition)) {
					PlayButtonSound();
					settingsobj.gameObject.SetActive(false);
					menu.gameObject.SetActive(true);
					
				}	
			}

		}


	}
	void PlayButtonSound () {
		audio.clip=playsound;
		audio.Play();
	}

	/// <summary>
	/// The half-second wait lets the button sound start before the scene changes. Update starts
	/// this coroutine by name.
	/// </summary>
	IEnumerator LoadCharacterSelection () {
		yield return new WaitForSeconds(0.5f);
				Application.LoadLevel("characterselection");
	}
}
