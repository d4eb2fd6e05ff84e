using UnityEngine;

public class Coin : MonoBehaviour {
	/// <summary>
	/// Set while the magnet power-up lasts; coins near the player then fly to it.
	/// </summary>
	public static bool magnet = false;
	public float range = 30f;

	void Update () {
		if(magnet){
			GameObject player = GameObject.FindWithTag("Player");
			if(player != null && (player.transform.position - transform.position).magnitude < range){
				transform.position += (player.transform.position - transform.position) * 0.5f;
			}
		}
	}
}
