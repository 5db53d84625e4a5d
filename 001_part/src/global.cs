using UnityEngine;
using System;

[Serializable]
public class global : MonoBehaviour{
	public static bool b_panelOpen;
	public static bool b_autoSaveEnabled;
	// The menus are laid out for 1024x768; a screen at least twice that draws them at double size.
	public static bool b_retina{
		get { return Screen.width >= 2048 && Screen.height >= 1536; }
	}
	// The 4:3 background is width * 0.75 high; it is shifted up by half of what overhangs the screen.
	public static float f_bgOffsetY{
		get {
			int i_scale = b_retina ? 2 : 1;
			return (Screen.width / i_scale * 0.75f - Screen.height / i_scale) / 2;
		}
	}
}
