/*
 * Runs a board shop screen where the player steps through ten boards with arrow taps. A play
 * button either opens level selection for an owned board or buys the shown one with coins.
 * Ownership and the coin balance are kept in PlayerPrefs under the keys "boardNbuyed" and "score",
 * and the static board index ties together what is shown, what is priced and what is checked.
 * Start finds the GUI elements and runs CheckLocks, and Update reads taps each frame. The Left and
 * Right coroutines move the index, then call CheckLocks so the lock overlay and the play button
 * texture match the new board.
 */
using UnityEngine;
using System.Collections;

public class BoardSelection : MonoBehaviour {
/// <summary>
/// Indexed by board number minus one: board 2 costs boardprice[1] = 5000 and board 10 costs
/// boardprice[9] = 25000, while entry 0 belongs to board 1, which is never bought.
/// </summary>
public static int[] boardprice=new int[]{0,5000,7500,10000,12500,15000,17500,20000,22500,25000};
public static int board1buyed=1;
/// <summary>
/// Flags 2 to 10 are the defaults CheckLocks passes to PlayerPrefs.GetInt for each board's key, so
/// they decide lock state only until that key is saved; a purchase sets the flag to 1 and saves it.
/// </summary>
public static int board2buyed=0;
public static int board3buyed=0;
public static int board4buyed=0;
public static int board5buyed=0;
public static int board6buyed=0;
public static int board7buyed=0;
public static int board8buyed=0;
public static int board9buyed=0;
public static int board10buyed=0;
/// <summary>
/// One-based index of the shown board, from 1 to 10, while Boards and names are read at board-1. It
/// is static, so it keeps its value across scene loads, which is why Start sets it back to 1.
/// </summary>
public static int board=1;
 GUITexture plus;
public Texture play;
public Texture buy;
public GameObject[] names;
 GUITexture back;
 GUITexture left;
 GUITexture right;
public GameObject dboard;
/// <summary>
/// Boards and names hold one object per board in board order; Left and Right toggle the entries at
/// board-1 and its neighbour, so each needs ten entries.
/// </summary>
public GameObject[] Boards;
 GUITexture coins;
 GUITexture play_btn;
 GUIText coinstext;
 GUITexture buy1;
 GUITexture buy2;
 GUITexture buy3;
 GUITexture buy4;
 GUITexture buy5;
 GUITexture buy6;
 GUITexture buy7;
 GUITexture buy8;
 GUITexture buy9;
 GUITexture buy10;
/// <summary>
/// Working copy of the coin balance, read in Start and written back to the "score" key after each
/// purchase.
/// </summary>
public int tcoins;
public bool pressed;
private float xdiff;
private float initx;
/// <summary>
/// Set while a Left or Right move is waiting, so taps that overlap a move do nothing.
/// </summary>
private bool turning;
public AudioClip swipesound;



// Use this for initialization
	void Start () {
	board=1;
	print("Playerselected:"+CharacterSelection.player);
		plus=GUIUtils.FindAndFit("plus");
		left=GUIUtils.FindAndFit("left");
		right=GUIUtils.FindAndFit("right");
		back=GUIUtils.FindAndFit("back");
		buy1=GUIUtils.FindAndFit("buy1");
		buy2=GUIUtils.FindAndFit("buy2");
		buy3=GUIUtils.FindAndFit("buy3");
		buy4=GUIUtils.FindAndFit("buy4");
		buy5=GUIUtils.FindAndFit("buy5");
		buy6=GUIUtils.FindAndFit("buy6");
		buy7=GUIUtils.FindAndFit("buy7");
		buy8=GUIUtils.FindAndFit("buy8");
		buy9=GUIUtils.FindAndFit("buy9");
		buy10=GUIUtils.FindAndFit("buy10");
		coins=GUIUtils.FindAndFit("coins");
		play_btn=GUIUtils.FindAndFit("play_btn");
		
		coinstext=GameObject.Find("coinstext").guiText;
		coinstext.guiText.text=PlayerPrefs.GetInt("score").ToString();
		// Font size scales with screen width: a 1280-pixel-wide screen gives 64.
		coinstext.guiText.fontSize=(int) (Screen.width*0.05f);
		
		// With board set to 1, this hides every buy overlay and shows the play texture.
		CheckLocks();
		
		tcoins=PlayerPrefs.GetInt("score");
		
	}
	
	// Update is called once per frame
	void Update () {
		// Spins the display board about its Y axis at 90 degrees per second, independent of frame
		// rate.
		dboard.transform.Rotate(0,-90*Time.deltaTime,0);
		// Refreshed every frame so the shown balance follows the saved score right after a
		// purchase.
		coinstext.guiText.text=PlayerPrefs.GetInt("score").ToString();
		
		if(Input.GetMouseButtonDown(0))
		{
			// Each button is tested with its own if rather than else, so one tap is checked
			// against every rectangle.
			if(plus.GetScreenRect().Contains(Input.mousePosition))
			{
				Application.LoadLevel("store");
			}
			
			if(left.GetScreenRect().Contains(Input.mousePosition))
			{
				StartCoroutine("Left");
			}
			if(right.GetScreenRect().Contains(Input.mousePosition))
			{
				StartCoroutine("Right");
			}
			if(back.GetScreenRect().Contains(Input.mousePosition))
			{
				Application.LoadLevel("characterselection");
			}
			// The buy overlay's active state stands for ownership here: inactive means owned and
			// leads to level selection, while active makes the tap a purchase attempt.
			if(play_btn.GetScreenRect().Contains(Input.mousePosition))
			{
				if(board==1)
				{
					Debug.Log("Board1Selected");
					Application.LoadLevel("levelselection");
				}
				if(board==2)
				{

					// The three checks run in order on one tap. With 6000 coins, the first sees
					// the overlay active and skips, and the second buys for 5000, leaving 1000,
					// and hides the overlay. The third then sees the overlay inactive, so the same
					// tap neither opens the store nor starts play; the next tap plays.
					if (!buy2.gameObject.active){
					Debug.Log("Board2Selected");
					Application.LoadLevel("levelselection");}
					if(buy2.gameObject.active && tcoins>=boardprice[1])
					{
						play_btn.guiTexture.texture=play;
						buy2.gameObject.SetActive(false);
						board2buyed=1;
						PlayerPrefs.SetInt("board2buyed", board2buyed);
						// The deduction and the ownership flag are both saved to PlayerPrefs, so a
						// restart keeps the purchase and the new balance.
						tcoins-=boardprice[1];
						PlayerPrefs.SetInt("score",tcoins);
						print("reduce second price value");
					}
					// Reached with the overlay still active only when coins fall short: 4999 coins
					// against a price of 5000 opens the store.
					if(buy2.gameObject.active && tcoins<boardprice[1])
					{
						Application.LoadLevel("store");
						print ("No money");
					}
				}
				
				// Boards 3 to 10 repeat the board 2 steps, using buyN and boardprice[N-1].
				if(board==3)
				{
					if (!buy3.gameObject.active){
					Application.LoadLevel("levelselection");
					Debug.Log("Board3Selected");}
					if(buy3.gameObject.active && tcoins>=boardprice[2])
					{
						play_btn.guiTexture.texture=play;
						buy3.gameObject.SetActive(false);
						board3buyed=1;
						PlayerPrefs.SetInt("board3buyed", board3buyed);
						tcoins-=boardprice[2];
						PlayerPrefs.SetInt("score",tcoins);
						print("reduce third price value");
					}
					if(buy3.gameObject.active && tcoins<boardprice[2])
					{
						Application.LoadLevel("store");
						print ("No money");
					}
				}
				if(board==4)
				{
					if (!buy4.gameObject.active){
					Application.LoadLevel("levelselection");
					Debug.Log("Board4Selected");}
					if(buy4.gameObject.active && tcoins>=boardprice[3])
					{
						play_btn.guiTexture.texture=play;
						buy4.gameObject.SetActive(false);
						board4buyed=1;
						PlayerPrefs.SetInt("board4buyed", board4buyed);
						tcoins-=boardprice[3];
						PlayerPrefs.SetInt("score",tcoins);
						print("reduce fourth price value");
					}
					if(buy4.gameObject.active && tcoins<boardprice[3])
					{
						Application.LoadLevel("store");
						print ("No money");
					}
				}
				if(board==5)
				{
					if (!buy5.gameObject.active){
					Application.LoadLevel("levelselection");
					Debug.Log("Board5Selected");}
					if(buy5.gameObject.active && tcoins>=boardprice[4])
					{
						play_btn.guiTexture.texture=play;
						buy5.gameObject.SetActive(false);
						board5buyed=1;
						PlayerPrefs.SetInt("board5buyed", board5buyed);
						tcoins-=boardprice[4];
						PlayerPrefs.SetInt("score",tcoins);
						print("reduce fifth price value");
					}
					if(buy5.gameObject.active && tcoins<boardprice[4])
					{
						Application.LoadLevel("store");
						print ("No money");
					}
				}
				if(board==6)
				{
					if (!buy6.gameObject.active){
					Application.LoadLevel("levelselection");
					Debug.Log("Board6Selected");}
					if(buy6.gameObject.active && tcoins>=boardprice[5])
					{
						play_btn.guiTexture.texture=play;
						buy6.gameObject.SetActive(false);
						board6buyed=1;
						PlayerPrefs.SetInt("board6buyed", board6buyed);
						tcoins-=boardprice[5];
						PlayerPrefs.SetInt("score",tcoins);
						print("reduce second price value");
					}
					if(buy6.gameObject.active && tcoins<boardprice[5])
					{
						Application.LoadLevel("store");
						print ("No money");
					}
				}
				if(board==7)
				{
					if (!buy7.gameObject.active){Application.LoadLevel("levelselection");
					Debug.Log("Board7Selected");}
					if(buy7.gameObject.active && tcoins>=boardprice[6])
					{
						play_btn.guiTexture.texture=play;
						buy7.gameObject.SetActive(false);
						board7buyed=1;
						PlayerPrefs.SetInt("board7buyed", board7buyed);
						tcoins-=boardprice[6];
						PlayerPrefs.SetInt("score",tcoins);
						print("reduce second price value");
					}
					if(buy7.gameObject.active && tcoins<boardprice[6])
					{
						Application.LoadLevel("store");
						print ("No money");
					}
				}
				if(board==8)
				{
					if (!buy8.gameObject.active){
					Application.LoadLevel("levelselection");
					Debug.Log("Board8Selected");}
					if(buy8.gameObject.active && tcoins>=boardprice[7])
					{
						play_btn.guiTexture.texture=play;
						buy8.gameObject.SetActive(false);
						board8buyed=1;
						PlayerPrefs.SetInt("board8buyed", board8buyed);
						tcoins-=boardprice[7];
						PlayerPrefs.SetInt("score",tcoins);
						print("reduce second price value");
					}
					if(buy8.gameObject.active && tcoins<boardprice[7])
					{
						Application.LoadLevel("store");
						print ("No money");
					}
				}
				if(board==9)
				{
					if (!buy9.gameObject.active){Application.LoadLevel("levelselection");
					Debug.Log("Board9Selected");}
					if(buy9.gameObject.active && tcoins>=boardprice[8])
					{
						play_btn.guiTexture.texture=play;
						buy9.gameObject.SetActive(false);
						board9buyed=1;
						PlayerPrefs.SetInt("board9buyed", board9buyed);
						tcoins-=boardprice[8];
						PlayerPrefs.SetInt("score",tcoins);
						print("reduce second price value");
					}
					if(buy9.gameObject.active && tcoins<boardprice[8])
					{
						Application.LoadLevel("store");
						print ("No money");
					}
				}
				if(board==10)
				{
					if (!buy10.gameObject.active){Application.LoadLevel("levelselection");
					Debug.Log("Board10Selected");}
					if(buy10.gameObject.active && tcoins>=boardprice[9])
					{
						play_btn.guiTexture.texture=play;
						buy10.gameObject.SetActive(false);
						board10buyed=1;
						PlayerPrefs.SetInt("board10buyed", board10buyed);
						tcoins-=boardprice[9];
						PlayerPrefs.SetInt("score",tcoins);
						print("reduce second price value");
					}
					if(buy10.gameObject.active && tcoins<boardprice[9])
					{
						Application.LoadLevel("store");
						print ("No money");
					}
				}
			}
		}
	
		

	}
	

	
	
	
	
/// <summary>
/// Hides the current board and name, waits, then shows the next ones. From board 3, the objects at
/// index 2 are hidden, index 3 is shown after 0.2 seconds, and board becomes 4.
/// </summary>
IEnumerator Right()
{
// At board 10 or during a move nothing changes, but CheckLocks below still runs.
if(board<10 && !turning)
{
	turning=true;
	names[board-1].gameObject.SetActive(false);
	Boards[board-1].gameObject.SetActive(false);
	// The board index changes only after this wait, so a tap during the 0.2 seconds, on either
	// arrow, is ignored rather than starting another move from the old index.
	yield return new WaitForSeconds(0.2f);
	Boards[board].gameObject.SetActive(true);
	names[board].gameObject.SetActive(true);
	board++;
	turning=false;
	PlaySwipeSound();
}
	// The coroutine reaches this point only after the wait, so the lock state is checked against
	// the updated index.
	CheckLocks();
}

/// <summary>
/// Mirrors Right. From board 3, index 2 is hidden, index 1 is shown, and board becomes 2; board 1
/// is the lower bound.
/// </summary>
IEnumerator Left()
{
	if(board>1 && !turning)
	{
		turning=true;
		names[board-1].gameObject.SetActive(false);
		Boards[board-1].gameObject.SetActive(false);
		yield return new WaitForSeconds(0.2f);
		Boards[board-2].gameObject.SetActive(true);
		names[board-2].gameObject.SetActive(true);
		board--;
		turning=false;
		PlaySwipeSound();
	}
	CheckLocks();
}

/// <summary>
/// Hides every buy overlay; CheckLocks calls this first, then shows again only the current board's
/// overlay when that board is not owned.
/// </summary>
void UnlockAll()
{
	buy1.gameObject.SetActive(false);
	buy2.gameObject.SetActive(false);
	buy3.gameObject.SetActive(false);
	buy4.gameObject.SetActive(false);
	buy5.gameObject.SetActive(false);
	buy6.gameObject.SetActive(false);				
	buy7.gameObject.SetActive(false);
	buy8.gameObject.SetActive(false);
	buy9.gameObject.SetActive(false);
	buy10.gameObject.SetActive(false);
}

/// <summary>
/// Only the branch for the current board runs. Board 1 always counts as owned. For boards 2 to 10
/// the saved flag decides, falling back to the static flag when the key is missing; the play button
/// gets the play texture when owned and the buy texture when not.
/// </summary>
void CheckLocks()
{
	if(board==1)
	{
		UnlockAll();
		play_btn.guiTexture.texture=play;
	}
	if(board==2)
	{
		// Any saved value other than 1 counts as locked.
		if(PlayerPrefs.GetInt("board2buyed", board2buyed)==1)
		{
			UnlockAll();
			play_btn.guiTexture.texture=play;
			buy2.gameObject.SetActive(false);
			print ("Player2Unlocked");
		}
		else
		{
			UnlockAll();
			play_btn.guiTexture.texture=buy;
			buy2.gameObject.SetActive(true);
			print ("Player2Locked");
		}
	}
	if(board==3)
	{
		if(PlayerPrefs.GetInt("board3buyed", board3buyed)==1)
		{
			UnlockAll();
			play_btn.guiTexture.texture=play;
			buy3.gameObject.SetActive(false);
			print ("Player3Unlocked");
		}
		else
		{
			UnlockAll();
			play_btn.guiTexture.texture=buy;
			buy3.gameObject.SetActive(true);
			print ("Player3Locked");
		}
	}
	if(board==4)
	{
		if(PlayerPrefs.GetInt("board4buyed", board4buyed)==1)
		{
			UnlockAll();
			play_btn.guiTexture.texture=play;
			buy4.gameObject.SetActive(false);
			print ("Player4Unlocked");
		}
		else
		{
			UnlockAll();
			play_btn.guiTexture.texture=buy;
			buy4.gameObject.SetActive(true);
			print ("Player4Locked");
		}
	}
	if(board==5)
	{
		if(PlayerPrefs.GetInt("board5buyed", board5buyed)==1)
		{
			UnlockAll();
			play_btn.guiTexture.texture=play;
			buy5.gameObject.SetActive(false);
			print ("Player5Unlocked");
		}
		else
		{
			UnlockAll();
			play_btn.guiTexture.texture=buy;
			buy5.gameObject.SetActive(true);
			print ("Player5Locked");
		}
	}
	if(board==6)
	{
		if(PlayerPrefs.GetInt("board6buyed", board6buyed)==1)
		{
			UnlockAll();
			play_btn.guiTexture.texture=play;
			buy6.gameObject.SetActive(false);
			print ("Player6Unlocked");
		}
		else
		{
			UnlockAll();
			play_btn.guiTexture.texture=buy;
			buy6.gameObject.SetActive(true);
			print ("Player6Locked");
		}
	}
	if(board==7)
	{
		if(PlayerPrefs.GetInt("board7buyed", board7buyed)==1)
		{
			UnlockAll();
			play_btn.guiTexture.texture=play;
			buy7.gameObject.SetActive(false);
			print ("Player7Unlocked");
		}
		else
		{
			UnlockAll();
			play_btn.guiTexture.texture=buy;
			buy7.gameObject.SetActive(true);
			print ("Player7Locked");
		}
	}
	if(board==8)
	{
		if(PlayerPrefs.GetInt("board8buyed", board8buyed)==1)
		{
			UnlockAll();
			play_btn.guiTexture.texture=play;
			buy8.gameObject.SetActive(false);
			print ("Player8Unlocked");
		}
		else
		{
			UnlockAll();
			play_btn.guiTexture.texture=buy;
			buy8.gameObject.SetActive(true);
			print ("Player8Locked");
		}
	}
	if(board==9)
	{
		if(PlayerPrefs.GetInt("board9buyed", board9buyed)==1)
		{
			UnlockAll();
			play_btn.guiTexture.texture=play;
			buy9.gameObject.SetActive(false);
			print ("Player9Unlocked");
		}
		else
		{
			UnlockAll();
			play_btn.guiTexture.texture=buy;
			buy9.gameObject.SetActive(true);
			print ("Player9Locked");
		}
	}
	if(board==10)
	{
		if(PlayerPrefs.GetInt("board10buyed", board10buyed)==1)
		{
			UnlockAll();
			play_btn.guiTexture.texture=play;
			buy10.gameObject.SetActive(false);
			print ("Player10Unlocked");
		}
		else
		{
			UnlockAll();
			play_btn.guiTexture.texture=buy;
			buy10.gameObject.SetActive(true);
			print ("Player10Locked");
		}
	}
}

/// <summary>
/// Plays through the AudioSource on this object, replacing whatever clip it held.
/// </summary>
void PlaySwipeSound()
{
	audio.clip=swipesound;
	audio.Play();
}
}
