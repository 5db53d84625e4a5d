/*
 * Forwards its arguments unchanged to GUI.Window, returning the rectangle that call gives.
 */
using UnityEngine;
using System;

[Serializable]
public class GUI2 : MonoBehaviour{
	public static Rect Window ( int ai_id, Rect ar_rect, GUI.WindowFunction af_function, string as_text, GUIStyle gs_style){
		return GUI.Window (ai_id, ar_rect, af_function, as_text, gs_style);
	}
}
