using UnityEngine;

public class GUIUtils {
	/// <summary>
	/// Finds the active GUI texture of that name and sizes it to its texture, scaled from the 720-pixel-wide
	/// layout to the screen width and centred on its anchor.
	/// </summary>
	public static GUITexture FindAndFit(string name) {
		GUITexture gui = GameObject.Find(name).guiTexture;
		float scale = Screen.width / 720f;
		float width = gui.texture.width * scale;
		float height = gui.texture.height * scale;
		gui.pixelInset = new Rect(-width / 2, -height / 2, width, height);
		return gui;
	}
}
