/*
 * Runs the level-select screen. Start finds and fits the GUI textures, shows each level as locked
 * or unlocked from saved flags, and reads the saved coin total. Update then acts on each tap: it
 * pans a strip of level pages, opens the store or menu scene, starts an unlocked level, or buys a
 * locked one. A purchase writes both the level flag and the new "score" to PlayerPrefs, so the
 * unlock and the balance persist. The page index i drives both the arrow visibility in
 * CheckLeftRight and the pan target in Right and Left.
 */
using UnityEngine;

public class LevelSelection : MonoBehaviour {
	public GUITexture plus;
	/// <summary>
	/// Price per level, indexed by level number minus one: level 2 uses levelprice[1] = 20000 and
	/// level 10 uses levelprice[9] = 100000. Entry 0 goes with level 1, which Update never charges
	/// for.
	/// </summary>
	public static int[] levelprice=new int[]{0,20000,30000,40000,50000,60000,70000,80000,90000,100000};
	/// <summary>
	/// A flag holds 1 once its level is bought. Update sets it on purchase, and CheckLocks uses it
	/// as the fallback when the matching PlayerPrefs key has not been saved yet.
	/// </summary>
	public static int level1buyed=1;
	public static int level2buyed=0;
	public static int level3buyed=0;
	public static int level4buyed=0;
	public static int level5buyed=0;
	public static int level6buyed=0;
	public static int level7buyed=0;
	public static int level8buyed=0;
	public static int level9buyed=0;
	public static int level10buyed=0;

	/// <summary>
	/// These lookups must run before CheckLocks and CheckLeftRight, which set textures and
	/// visibility on these objects. The coin text is sized to 7% of screen width, so a 1000 px wide
	/// screen gets 70.
	/// </summary>
	void Start () {
		plus = GUIUtils.FindAndFit("plus");
		left = GUIUtils.FindAndFit("left");
		right = GUIUtils.FindAndFit("right");
		level1 = GUIUtils.FindAndFit("level1");
		level2 = GUIUtils.FindAndFit("level2");
		level3 = GUIUtils.FindAndFit("level3");
		level4 = GUIUtils.FindAndFit("level4");
		level5 = GUIUtils.FindAndFit("level5");
		level6 = GUIUtils.FindAndFit("level6");
		level7 = GUIUtils.FindAndFit("level7");
		level8 = GUIUtils.FindAndFit("level8");
		level9 = GUIUtils.FindAndFit("level9");
		level10 = GUIUtils.FindAndFit("level10");
		print("Boardselected:"+BoardSelection.board);
		coins=GUIUtils.FindAndFit("coins");
		play_btn=GUIUtils.FindAndFit("play_btn");
		coinstext=GameObject.Find("coinstext").guiText;
		coinstext.guiText.text=PlayerPrefs.GetInt("score").ToString();
		coinstext.guiText.fontSize=(int)(Screen.width*0.07f);
		CheckLocks();
		// tcoins is the balance that purchases are checked against and deducted from. It is read
		// once here and then kept in step with PlayerPrefs by each purchase.
		tcoins=PlayerPrefs.GetInt("score");
		CheckLeftRight();
		// Runs one second after the screen appears.
		Invoke("ShowAd",1f);
	}
	
	void ShowAd(){
		gameConfigs.mee.runActions(gameConfigs.LEVELFAIL_page);	
		gameConfigs.mee.hideGplusBar();
	}
	GUITexture left;
	GUITexture right;
	public GameObject levels;
	void Update () {
		// This text comes from PlayerPrefs each frame rather than from tcoins, so it shows
		// whatever balance was last saved.
		coinstext.guiText.text=PlayerPrefs.GetInt("score").ToString();
		// Every button rectangle is tested against the same tap, so each one whose area holds the
		// pointer acts in turn.
		if(Input.GetMouseButtonDown(0)){
		if (plus.GetScreenRect().Contains(Input.mousePosition)) {
				Application.LoadLevel("store");
		}
		if (play_btn.GetScreenRect().Contains(Input.mousePosition)) {
				Application.LoadLevel("menu");
		}

			// i is the visible page, 0 to 2. It changes before Right or Left runs, so those
			// methods see the new page.
			if (left.GetScreenRect().Contains(Input.mousePosition)) {
				if(i>0){
					i--;
					CheckLeftRight();
					print("left");
					Left();
				}
			}
			if (right.GetScreenRect().Contains(Input.mousePosition)) {
				if(i<2){
					i++;
					CheckLeftRight();
					print("right");
					Right();
				}
			}
			if (level1.GetScreenRect().Contains(Input.mousePosition)) {
				Application.LoadLevel("level1");
			}
			if (level2.GetScreenRect().Contains(Input.mousePosition)) {
				// A level counts as locked when its texture is the lock texture, so the texture
				// itself is the lock state. Buying only swaps the texture, and a second tap loads
				// the level. Example: with tcoins 25000, tapping locked level 2 leaves 5000, saves
				// that as "score", saves "level2buyed" = 1 and shows unlock2. With 15000, the
				// store scene opens instead.
				if(level2.guiTexture.texture==lock2){
					if(tcoins>=levelprice[1]){
						level2buyed=1;
						PlayerPrefs.SetInt("level2buyed",level2buyed);
						tcoins-=levelprice[1];
						PlayerPrefs.SetInt("score",tcoins);
						print("reduce amount");
						level2.guiTexture.texture=unlock2;
					}else{
						Application.LoadLevel("store");
						print("locked2");}
				}else{
					Application.LoadLevel("level2");
					print("open level2");
				}
			}
			// Same purchase flow as level 2, priced at levelprice[2]. Levels 4 to 10 repeat it
			// with their own index.
			if (level3.GetScreenRect().Contains(Input.mousePosition)) {
				if(level3.guiTexture.texture==lock3){
					if(tcoins>=levelprice[2]){
						level3buyed=1;
						PlayerPrefs.SetInt("level3buyed",level3buyed);
						tcoins-=levelprice[2];
						PlayerPrefs.SetInt("score",tcoins);
						print("reduce amount");
						level3.guiTexture.texture=unlock3;
					}else{
						Application.LoadLevel("store");
						print("locked3");}
				}else{
					Application.LoadLevel("level3");
					print("open level3");
				}
			}
			if (level4.GetScreenRect().Contains(Input.mousePosition)) {
				if(level4.guiTexture.texture==lock4){
					if(tcoins>=levelprice[3]){
						level4buyed=1;
						PlayerPrefs.SetInt("level4buyed",level4buyed);
						tcoins-=levelprice[3];
						PlayerPrefs.SetInt("score",tcoins);
						print("reduce amount");
						level4.guiTexture.texture=unlock4;
					}else{
						Application.LoadLevel("store");
						print("locked4");}
				}else{
					Application.LoadLevel("level4");
					print("open level4");
				}
			}
			if (level5.GetScreenRect().Contains(Input.mousePosition)) {
				if(level5.guiTexture.texture==lock5){
					if(tcoins>=levelprice[4]){
						level5buyed=1;
						PlayerPrefs.SetInt("level5buyed",level5buyed);
						tcoins-=levelprice[4];
						PlayerPrefs.SetInt("score",tcoins);
						print("reduce amount");
						level5.guiTexture.texture=unlock5;
					}else{
						Application.LoadLevel("store");
						print("locked5");}
				}else{
					Application.LoadLevel("level5");
					print("open level5");
				}
			}
			if (level6.GetScreenRect().Contains(Input.mousePosition)) {
				if(level6.guiTexture.texture==lock6){
					if(tcoins>=levelprice[5]){
						level6buyed=1;
						PlayerPrefs.SetInt("level6buyed",level6buyed);
						tcoins-=levelprice[5];
						PlayerPrefs.SetInt("score",tcoins);
						print("reduce amount");
						level6.guiTexture.texture=unlock6;
					}else{
						Application.LoadLevel("store");
						print("locked6");}
				}else{
					Application.LoadLevel("level6");
					print("open level6");
				}
			}
			if (level7.GetScreenRect().Contains(Input.mousePosition)) {
				if(level7.guiTexture.texture==lock7){
					if(tcoins>=levelprice[6]){
						level7buyed=1;
						PlayerPrefs.SetInt("level7buyed",level7buyed);
						tcoins-=levelprice[6];
						PlayerPrefs.SetInt("score",tcoins);
						print("reduce amount");
						level7.guiTexture.texture=unlock7;
					}else{
						Application.LoadLevel("store");
						print("locked7");}
				}else{
					Application.LoadLevel("level7");
					print("open level7");
				}
			}
			if (level8.GetScreenRect().Contains(Input.mousePosition)) {
				if(level8.guiTexture.texture==lock8){
					if(tcoins>=levelprice[7]){
						level8buyed=1;
						PlayerPrefs.SetInt("level8buyed",level8buyed);
						tcoins-=levelprice[7];
						PlayerPrefs.SetInt("score",tcoins);
						print("reduce amount");
						level8.guiTexture.texture=unlock8;
					}else{
						Application.LoadLevel("store");
						print("locked8");}
				}else{
					Application.LoadLevel("level8");
					print("open level8");
				}
			}
			if (level9.GetScreenRect().Contains(Input.mousePosition)) {
				if(level9.guiTexture.texture==lock9){
					if(tcoins>=levelprice[8]){
						level9buyed=1;
						PlayerPrefs.SetInt("level9buyed",level9buyed);
						tcoins-=levelprice[8];
						PlayerPrefs.SetInt("score",tcoins);
						print("reduce amount");
						level9.guiTexture.texture=unlock9;
					}else{
						Application.LoadLevel("store");
						print("locked9");}
				}else{
					Application.LoadLevel("level9");
					print("open level9");
				}
			}
			if (level10.GetScreenRect().Contains(Input.mousePosition)) {
				if(level10.guiTexture.texture==lock10){
					if(tcoins>=levelprice[9]){
						level10buyed=1;
						PlayerPrefs.SetInt("level10buyed",level10buyed);
						tcoins-=levelprice[9];
						PlayerPrefs.SetInt("score",tcoins);
						print("reduce amount");
						level10.guiTexture.texture=unlock10;
					}else{
						Application.LoadLevel("store");
						print("locked10");}
				}else{
					Application.LoadLevel("level10");
					print("open level10");
				}
			}
		}

	}
	/// <summary>
	/// These textures are assigned in the Inspector. CheckLocks and the purchase code choose
	/// between each lock/unlock pair, and Update compares against the lock texture to decide
	/// whether a tap buys or plays.
	/// </summary>
	public Texture unlock2;
	public Texture unlock3;
	public Texture unlock4;
	public Texture unlock5;
	public Texture unlock6;
	public Texture unlock7;
	public Texture unlock8;
	public Texture unlock9;
	public Texture unlock10;

	public Texture lock2;
	public Texture lock3;
	public Texture lock4;
	public Texture lock5;
	public Texture lock6;
	public Texture lock7;
	public Texture lock8;
	public Texture lock9;
	public Texture lock10;

	GUITexture level1;
	GUITexture level2;
	GUITexture level3;
	GUITexture level4;
	GUITexture level5;
	GUITexture level6;
	GUITexture level7;
	GUITexture level8;
	GUITexture level9;
	GUITexture level10;
	/// <summary>
	/// Sets each level's texture from its saved flag: 1 shows the unlocked texture and 0 the locked
	/// one. Any other stored value matches neither test and leaves the texture as placed in the
	/// scene. When no key is saved, the static flag is the fallback. Level 1 is not checked and is
	/// always playable.
	/// </summary>
	void CheckLocks () {
		if(PlayerPrefs.GetInt("level2buyed",level2buyed)==1){
			level2.guiTexture.texture=unlock2;}
		if(PlayerPrefs.GetInt("level2buyed",level2buyed)==0){
			level2.guiTexture.texture=lock2;}
		if(PlayerPrefs.GetInt("level3buyed",level3buyed)==1){
			level3.guiTexture.texture=unlock3;}
		if(PlayerPrefs.GetInt("level3buyed",level3buyed)==0){
			level3.guiTexture.texture=lock3;}
		if(PlayerPrefs.GetInt("level4buyed",level4buyed)==1){
			level4.guiTexture.texture=unlock4;}
		if(PlayerPrefs.GetInt("level4buyed",level4buyed)==0){
			level4.guiTexture.texture=lock4;}
		if(PlayerPrefs.GetInt("level5buyed",level5buyed)==1){
			level5.guiTexture.texture=unlock5;}
		if(PlayerPrefs.GetInt("level5buyed",level5buyed)==0){
			level5.guiTexture.texture=lock5;}
		if(PlayerPrefs.GetInt("level6buyed",level6buyed)==1){
			level6.guiTexture.texture=unlock6;}
		if(PlayerPrefs.GetInt("level6buyed",level6buyed)==0){
			level6.guiTexture.texture=lock6;}
		if(PlayerPrefs.GetInt("level7buyed",level7buyed)==1){
			level7.guiTexture.texture=unlock7;}
		if(PlayerPrefs.GetInt("level7buyed",level7buyed)==0){
			level7.guiTexture.texture=lock7;}
		if(PlayerPrefs.GetInt("level8buyed",level8buyed)==1){
			level8.guiTexture.texture=unlock8;}
		if(PlayerPrefs.GetInt("level8buyed",level8buyed)==0){
			level8.guiTexture.texture=lock8;}
		if(PlayerPrefs.GetInt("level9buyed",level9buyed)==1){
			level9.guiTexture.texture=unlock9;}
		if(PlayerPrefs.GetInt("level9buyed",level9buyed)==0){
			level9.guiTexture.texture=lock9;}
		if(PlayerPrefs.GetInt("level10buyed",level10buyed)==1){
			level10.guiTexture.texture=unlock10;}
		if(PlayerPrefs.GetInt("level10buyed",level10buyed)==0){
			level10.guiTexture.texture=lock10;}
	}

	GUITexture coins;
	GUITexture play_btn;
	GUIText coinstext;
	public int tcoins;


	/// <summary>
	/// Shows only the arrows that lead to another page. Page 0 hides left, page 2 hides right, and
	/// page 1 shows both. Values of i outside 0 to 2 change nothing.
	/// </summary>
	void CheckLeftRight () {
		if(i==0){
			left.gameObject.SetActive(false);
			right.gameObject.SetActive(true);
		}
		if(i==1){
			right.gameObject.SetActive(true);
			left.gameObject.SetActive(true);
		}
		if(i==2){
			right.gameObject.SetActive(false);
			left.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Current page of the level strip. The strip's x position is moved to -i, so page 2 sits at x
	/// = -2.
	/// </summary>
	public int i=0;
	
	/// <summary>
	/// Called after i has been raised, so i is 1 or 2 here. Example: from page 0, a right tap sets
	/// i to 1 and eases the strip to x = -1.
	/// </summary>
	void Right () {
		if(i<3){
			PlaySwipeSound();	
			if(i==1){
				iTween.MoveTo(levels.gameObject, iTween.Hash("x", -1, "easeType", iTween.EaseType.easeOutSine));
			}
			if(i==2){
				iTween.MoveTo(levels.gameObject, iTween.Hash("x", -2, "easeType", iTween.EaseType.easeOutSine));
			}
		}
	}
	
	/// <summary>
	/// Called after i has been lowered, so i is 0 or 1. Page 1 moves the strip back to x = -1 and
	/// page 0 moves it to x = 0.
	/// </summary>
	void Left () {
		if(i>-1){
			PlaySwipeSound();	
			if(i==1){
				iTween.MoveTo(levels.gameObject, iTween.Hash("x", -1, "easeType", iTween.EaseType.easeOutSine));
			}		
			if(i==0){
				iTween.MoveTo(levels.gameObject, iTween.Hash("x", 0, "easeType", iTween.EaseType.easeOutSine));
			}
		}
	}
	public AudioClip swipesound;
	/// <summary>
	/// Plays through this object's AudioSource. Assigning the clip and calling Play restarts the
	/// sound if a swipe is already playing.
	/// </summary>
	void PlaySwipeSound () {
		audio.clip=swipesound;
		audio.Play();
	}
}
