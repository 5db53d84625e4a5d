/*
 * Draws a four-button language picker over a background while profile.b_hiRes is set, and fades
 * the GUI alpha in. Choosing a language plays the button sound and waits for it to finish. It then
 * stores the choice in profile.language, activates the menu and profile objects, deactivates
 * itself, and sends Init with the language to the dictionary object.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

[Serializable]
public class languageMenu : MonoBehaviour{
	profile properties;
	public GameObject go_menu;
	public GameObject prof;
	int i_width;
	int i_height;
	int i_groupWidth;
	float f_alpha;
	public Texture t_background;
	public GUISkin gui_skin;
	public virtual void Start (){
		properties = (profile)prof.GetComponent (typeof(profile));
		i_groupWidth = 896;
		i_width = Screen.width;
		i_height = Screen.height;
		// On retina screens OnGUI scales drawing by 2, so layout works in half the pixel size.
		if (global.b_retina){
			i_width = Screen.width / 2;
			i_height = Screen.height / 2;
		}
	}
	public virtual void OnGUI (){
		GUI.skin = gui_skin;
		if (profile.b_hiRes){
			if(global.b_retina) GUIUtility.ScaleAroundPivot(new Vector2(2, 2),new Vector2(0, 0));
			guiGlobal.SetAlpha(f_alpha);
			f_alpha = guiGlobal.Fade (1, 1, f_alpha, 2);
			GUI.DrawTexture(new Rect(0, -global.f_bgOffsetY, i_width, i_width * 0.75f), t_background);
			// Buttons are 128 wide and placed 256 apart, so the last ends at 768 + 128 = 896, the
			// group width; on a 1024-wide layout the group starts at x = 64.
			GUI.BeginGroup(new Rect((i_width - i_groupWidth) / 2, i_height * 0.65f, i_groupWidth, 158));
			if (GUI.Button (new Rect(0, 0, 128, 128), String.Empty, "english")){
				StartCoroutine (SelectLanguage ("english"));
			}
			GUI.Label (new Rect(0, 128, 128, 30), "English", "label");
			if (GUI.Button (new Rect(256, 0, 128, 128), String.Empty, "french")){
				StartCoroutine (SelectLanguage ("french"));
			}
			GUI.Label (new Rect(256, 128, 128, 30), "Française", "label");
			if (GUI.Button (new Rect(512, 0, 128, 128), String.Empty, "espanol")){
				StartCoroutine (SelectLanguage ("spanish"));
			}
			GUI.Label (new Rect(512, 128, 128, 30), "Español", "label");
			if (GUI.Button (new Rect(768, 0, 128, 128), String.Empty, "german")){
				StartCoroutine (SelectLanguage ("german"));
			}
			GUI.Label (new Rect(768, 128, 128, 30), "Deutsch", "label");
			GUI.EndGroup();
		}
	}
	public virtual void OnEnable (){
		go_musicCenter.SetActive (true);
	}
	public GameObject go_dictionary;
	public GameObject go_musicCenter;
	public virtual IEnumerator SelectLanguage ( string as_language){
		float f_length = profile.PlayAudioClip ("Button", transform.position, profile.f_soundVolume);
		yield return new WaitForSeconds (f_length);
		profile.language = as_language;
		go_menu.SetActive (true);
		prof.SetActive (true);
		gameObject.SetActive (false);
		go_dictionary.SendMessage ("Init", as_language);
	}
}
