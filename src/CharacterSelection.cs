/*
 * Lets the player step through the skaters with left and right, showing only the chosen one, then
 * go on to board selection or back to the menu.
 */
using UnityEngine;

public class CharacterSelection : MonoBehaviour {
	/// <summary>
	/// The chosen character, 1-based: players[player-1] here and in charactersinlevel.
	/// </summary>
	public static int player = 1;
	public GameObject[] players;
	GUITexture left;
	GUITexture right;
	GUITexture back;
	GUITexture play_btn;

	void Start () {
		// Each time this screen opens, the choice resets to the first skater.
		player = 1;
		left = GUIUtils.FindAndFit("left");
		right = GUIUtils.FindAndFit("right");
		back = GUIUtils.FindAndFit("back");
		play_btn = GUIUtils.FindAndFit("play_btn");
		Show();
	}

	void Update () {
		if(Input.GetMouseButtonDown(0)){
			// These bounds keep player between 1 and players.Length, so players[player-1] stays
			// valid.
			if(left.GetScreenRect().Contains(Input.mousePosition) && player > 1){
				player--;
				Show();
			}
			if(right.GetScreenRect().Contains(Input.mousePosition) && player < players.Length){
				player++;
				Show();
			}
			if(play_btn.GetScreenRect().Contains(Input.mousePosition)){
				Application.LoadLevel("boardselection");
			}
			if(back.GetScreenRect().Contains(Input.mousePosition)){
				Application.LoadLevel("menu");
			}
		}
	}

	void Show () {
		for (int i = 0; i < players.Length; i++) {
			players[i].SetActive(i == player - 1);
		}
		print("Playerselected:" + player);
	}
}
