/*
 * Shows one tutorial message in a GUI window until OK is pressed, then sends TutorialClose to the
 * object that registered itself.
 */
using UnityEngine;
using System;

[Serializable]
public class tutorial : MonoBehaviour{
	string s_title;
	string s_body;
	bool b_show;
	GameObject go_caller;
	public GUISkin gui_skin;
	public tutorial (){
		s_title = String.Empty;
		s_body = String.Empty;
	}
	// The text is the title, a "*", then the body.
	public virtual void InitTutorialPages ( string as_text){
		// With no "*" the whole text becomes the title, and any text after a second "*" is
		// dropped.
		string[] s_parts = as_text.Split ('*');
		s_title = s_parts [0];
		s_body = s_parts.Length > 1 ? s_parts [1] : String.Empty;
		b_show = true;
	}
	public virtual void RegisterCaller ( GameObject go){
		go_caller = go;
	}
	public virtual void OnGUI (){
		if (!b_show) return;
		if(global.b_retina) GUIUtility.ScaleAroundPivot(new Vector2(2, 2),new Vector2(0, 0));
		GUI.skin = gui_skin;
		GUI.Window (11, new Rect(212, 134, 600, 500), new GUI.WindowFunction(this.WindowFunction), s_title);
	}
	public virtual void WindowFunction ( int windowID){
		GUI.Label (new Rect(25, 60, 550, 340), s_body);
		if (GUI.Button (new Rect(225, 420, 150, 60), "OK")){
			b_show = false;
			if (go_caller != null) go_caller.SendMessage ("TutorialClose");
			// The caller is cleared, so a later message notifies nobody unless RegisterCaller is
			// called again.
			go_caller = null;
		}
	}
}
