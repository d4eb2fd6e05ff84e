using UnityEngine;

public class InGameUi : MonoBehaviour {
	public static InGameUi instance;
	GUITexture multiplier;

	void Awake () {
		instance = this;
	}

	void Start () {
		multiplier = GUIUtils.FindAndFit("multiplier");
		multiplier.enabled = false;
	}

	/// <summary>
	/// Adds the coins taken in this run to the saved balance that the store, board and level screens spend.
	/// </summary>
	public void SaveScore () {
		PlayerPrefs.SetInt("score", PlayerPrefs.GetInt("score") + Player.tcoins);
	}

	public void CoinMultiper2X () {
		multiplier.enabled = true;
	}

	public void CoinMultiper1X () {
		multiplier.enabled = false;
	}
}
