using UnityEngine;
using System;

[Serializable]
public class mouseCursor : MonoBehaviour{
	public static bool b_tooltip;
	public static string s_tooltip = String.Empty;
	public static string s_cursor = "DefaultCursor_icon";
	public GUISkin gui_skin;
	public static void SetTooltip ( bool ab_show, string as_text){
		b_tooltip = ab_show;
		s_tooltip = as_text;
	}
	public static void SetCursor ( string as_name){
		s_cursor = as_name;
	}
	public virtual void OnGUI (){
		if (!b_tooltip) return;
		GUI.depth = -10;
		GUI.skin = gui_skin;
		// The mouse position counts from the bottom of the screen, the GUI from the top.
		Vector3 v_mouse = Input.mousePosition;
		GUI.Label (new Rect(v_mouse.x + 24, Screen.height - v_mouse.y, 300, 40), s_tooltip, "tooltip");
	}
}
