/*
 * When the scene wakes, it shows only the player object chosen by CharacterSelection.player, then
 * applies the BoardSelection.board material to that player's child named "board". Finally it sends
 * StartGame to that player. Both selections are 1-based, so player 2 maps to players[1].
 */
using UnityEngine;

public class charactersinlevel : MonoBehaviour {

	public GameObject[] players;
	public Material[] boardmaterial;
	
	void Awake()
	{
		print ("Playerselected:"+CharacterSelection.player);
		print ("Boardselected:"+BoardSelection.board);
		CheckPlayer ();
		CheckBoard ();
	}
	
	void CheckPlayer()
	{
		// A selection of 0, or one larger than players.Length, throws an index exception here.
		players [CharacterSelection.player - 1].gameObject.SetActive (true);
		for (int i=0; i<players.Length; i++) {
				if (i != CharacterSelection.player - 1) {
					players [i].SetActive (false);
				}
		}
	}

	void CheckBoard()
	{
		// Only direct children are checked, so a "board" object nested deeper keeps its own
		// material.
		foreach(Transform child in players [CharacterSelection.player - 1].gameObject.transform)
		 {
			if(child.gameObject.name == "board")
			{
				child.gameObject.renderer.material = boardmaterial[BoardSelection.board-1];
			}
		 }

		players [CharacterSelection.player - 1].gameObject.SendMessage ("StartGame");
	}
	
}
