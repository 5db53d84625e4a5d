/*
 * Shows five save slots as a load or save screen, with the mode chosen by the object's name,
 * LoadMenu or SaveMenu. There are two layouts, picked by whether the scaled height is at least
 * 768. Each slot reads i_seconds and s_character from profile.h_saveData to show play time as
 * hours:minutes with a girl or boy icon, or shows an empty label. Clicking a slot runs the Button
 * coroutine, which locks the back button and plays a sound; from CharacterMenu it also starts a
 * new game. OnGUI then does the pending load or save on a later frame.
 */
using UnityEngine;
using UnityScript.Lang;
using System;
using System.Collections;
using System.Collections.Generic;

[Serializable]
public class loadSaveMenu : MonoBehaviour{
	GameObject prof;
	profile properties;
	bool b_loadSave;
	string s_headerLabel;
	int i_loadSaveIdx;
	bool b_newGame;
	bool b_buttonsEnabled;
	bool b_backEnabled;
	Texture t_headerIcon;
	public GUISkin skin;
	public GameObject go_parent;
	public Texture t_background;
	public Texture t_headerHiRes;
	public Texture t_loadHeaderIconHiRes;
	public Texture t_saveHeaderIconHiRes;
	public Texture t_girl;
	public Texture t_boy;
	bool b_clicked;
	string s_menuLabel;
	int i_width;
	int i_height;
	public loadSaveMenu (){
		b_buttonsEnabled = true;
	}
	public virtual void Start (){
		i_width = Screen.width;
		i_height = Screen.height;
		if (global.b_retina){
			i_width = Screen.width / 2;
			i_height = Screen.height / 2;
		}
		prof = GameObject.Find ("profile");
		properties = (profile)prof.GetComponent (typeof(profile));
		// 5 is one past the last slot (0 to 4) and means nothing is pending; OnGUI acts only on an
		// index below 5.
		i_loadSaveIdx = 5;
		if (name == "LoadMenu"){
			b_loadSave = true;
			s_headerLabel = dictionary.GetWord ("M_LoadGame", profile.language, 2);
		}
		if (name == "SaveMenu"){
			b_loadSave =  false;
			s_headerLabel = dictionary.GetWord ("M_SaveGame", profile.language, 2);
		}
		t_headerIcon = !b_loadSave ? t_saveHeaderIconHiRes : t_loadHeaderIconHiRes;
		s_menuLabel = dictionary.GetWord ("M_Back", profile.language, 2);
	}
	public virtual void OnGUI (){
		if(global.b_retina) GUIUtility.ScaleAroundPivot(new Vector2(2, 2),new Vector2(0, 0));
		GUI.skin = skin;
		// The full-screen window with id 10 is brought to the front on every GUI pass.
		GUI2.Window (10, new Rect(0, 0, i_width, i_height), new GUI.WindowFunction(this.WindowFunction), String.Empty, "windowEmpty");
		GUI.BringWindowToFront (10);
		// After Button sets b_clicked and an index, the load or save runs on the next OnGUI call
		// and the index goes back to 5 so it does not repeat; a new game (b_newGame) skips this
		// step.
		if (b_clicked){
			if (i_loadSaveIdx < 5 && !b_newGame){
				if (b_loadSave){
					properties.LoadGame (i_loadSaveIdx);
					i_loadSaveIdx = 5;
				}else{
					properties.SaveGame (i_loadSaveIdx);
					i_loadSaveIdx = 5;
					go_parent.SetActive (true);
					gameObject.SetActive (false);
				}
			}
		}
	}
	public virtual void OnEnable (){
		b_buttonsEnabled = true;
		b_backEnabled = true;
	}
	public virtual void DisableBackBtn (){
		b_backEnabled = false;
	}
	public virtual void WindowFunction ( int windowID){
		int i_hours;
		int i_minutes;
		int i_seconds;
		string s_label;
		string s_minutes;
		Texture t_icon;
		string s_character;
		int i_slot;
		if (profile.b_hiRes){
			if (profile.currentBuilding == String.Empty) GUI.DrawTexture(new Rect(0, -global.f_bgOffsetY, i_width, i_width * 0.75f), t_background);
			if (i_height >= 768){
				GUI.BeginGroup (new Rect(i_width / 2 - 275, i_height / 2 - 400, 550, 800));
				GUI.Box (new Rect(0, 200, 550, 525), String.Empty, "boxGreen");
				Graphics.DrawTexture (new Rect(19, 16, 512, 256), t_headerHiRes);
				Graphics.DrawTexture (new Rect(151, -20, 248, 230), t_headerIcon);
				GUI.Label (new Rect(0, 200, 550, 65), s_headerLabel);
				i_slot = 0;
				for (; i_slot <= 4 ; i_slot++){
					// Prefixing "0" keeps the number unchanged, so "7500" still reads as 7500, and
					// an empty stored value reads as 0.
					if (profile.h_saveData.ContainsKey ("i_seconds" + i_slot)) i_seconds = UnityBuiltins.parseInt ("0" + profile.h_saveData ["i_seconds" + i_slot]);
					else i_seconds = 0;
					// For example 7500 s gives 2 hours with 300 s left, so 5 minutes, and the slot
					// shows "02:05".
					i_hours = i_seconds / 3600;
					i_seconds = i_seconds - i_hours * 3600;
					i_minutes = i_seconds / 60;
					// A slot is empty only when it holds no play time at all.
					if (i_hours == 0 && i_seconds == 0) s_label = dictionary.GetWord ("M_Empty", profile.language, 2);
					else{
						s_label = "0" + i_hours;
						// Keeping the last two characters pads to two digits: "0" + 5 gives "05",
						// and "0" + 12 gives "012", which becomes "12".
						s_label = s_label.Substring (s_label.Length - 2, 2) + ":";
						s_minutes = "0" + i_minutes;
						s_minutes = s_minutes.Substring (s_minutes.Length - 2, 2);
						s_label += s_minutes;
						s_character = (string)profile.h_saveData ["s_character" + i_slot];
						t_icon = s_character == "Girl" ? t_girl : t_boy;
						GUI.Label (new Rect(94, 290 + i_slot * 80, 64, 64), t_icon, "buttonEmpty");
					}
					// In save mode every slot can be clicked; in load mode only slots with stored
					// time can.
					GUI.enabled = !b_loadSave || (b_loadSave && (i_hours != 0 || i_seconds != 0));
					if (GUI.Button (new Rect(10, 290 + i_slot * 80, 530, 70), s_label, "buttonEmpty")){
						StartCoroutine(Button (i_slot));
					}
					GUI.enabled = true;
				}
				GUI.EndGroup ();
			}else{
				// Shorter screens use a compact layout: a smaller header and 70-pixel slot spacing
				// from y = 240 instead of 80 from y = 290.
				GUI.BeginGroup (new Rect(i_width / 2 - 275, i_height / 2 - 335, 550, 680));
				GUI.Box (new Rect(0, 160, 550, 470), String.Empty, "boxGreen");
				Graphics.DrawTexture (new Rect(65, 12, 410, 205), t_headerHiRes);
				Graphics.DrawTexture (new Rect(176, -20, 198, 184), t_headerIcon);
				GUI.Label (new Rect(0, 150, 550, 65), s_headerLabel);
				i_slot = 0;
				for (; i_slot <= 4 ; i_slot++){
					if (profile.h_saveData.ContainsKey ("i_seconds" + i_slot)) i_seconds = UnityBuiltins.parseInt ("0" + profile.h_saveData ["i_seconds" + i_slot]);
					else i_seconds = 0;
					i_hours = i_seconds / 3600;
					i_seconds = i_seconds - i_hours * 3600;
					i_minutes = i_seconds / 60;
					if (i_hours == 0 && i_seconds == 0) s_label = dictionary.GetWord ("M_Empty", profile.language, 2);
					else{
						s_label = "0" + i_hours;
						s_label = s_label.Substring (s_label.Length - 2, 2) + ":";
						s_minutes = "0" + i_minutes;
						s_minutes = s_minutes.Substring (s_minutes.Length - 2, 2);
						s_label += s_minutes;
						s_character = (string)profile.h_saveData ["s_character" + i_slot];
						t_icon = s_character == "Girl" ? t_girl : t_boy;
						GUI.Label (new Rect(94, 240 + i_slot * 70, 64, 64), t_icon, "buttonEmpty");
					}
					GUI.enabled = !b_loadSave || (b_loadSave && (i_hours != 0 || i_seconds != 0));
					if (GUI.Button (new Rect(10, 240 + i_slot * 70, 530, 70), s_label, "buttonEmpty")){
						StartCoroutine(Button (i_slot));
					}
					GUI.enabled = true;
				}
				GUI.EndGroup ();
			}
			if (b_backEnabled){
				GUI.enabled = b_buttonsEnabled;
				if (i_height > 640){
					GUI.BeginGroup (new Rect(7, i_height - 87, 150, 100));
					GUI.Box (new Rect(0, 0, 150, 80), String.Empty, "boxRedLite02");
					if (GUI.Button (new Rect(0, 0, 150, 80), s_menuLabel, "label40YellowCenter")) SendMessage ("BtnEsc");
					GUI.EndGroup ();
				}else{
					GUI.BeginGroup (new Rect(7, i_height - 77, 150, 70));
					GUI.Box (new Rect(0, 0, 150, 70), String.Empty, "boxRedLite02");
					if (GUI.Button (new Rect(0, 0, 150, 70), s_menuLabel, "label40YellowCenter")) SendMessage ("BtnEsc");
					GUI.EndGroup ();
				}
				// This full-screen button is drawn after the other controls, so a click that no
				// earlier control takes also calls BtnEsc and leaves the menu.
				if (GUI.Button (new Rect(0, 0, i_width, i_height), String.Empty, "buttonEmpty")) SendMessage ("BtnEsc");
				GUI.enabled = true;
			}
		}
	}
	public virtual void BtnEsc (){
		go_parent.SetActive (true);
		gameObject.SetActive (false);
	}
	public virtual IEnumerator Button ( int ai_idx){
		b_buttonsEnabled = false;
		// SetEscape goes only to this object's own components and needs no receiver.
		gameObject.SendMessage ("SetEscape", false, SendMessageOptions.DontRequireReceiver);
		float f_length = profile.PlayAudioClip ("Button", transform.position, profile.f_soundVolume);
		yield return new WaitForSeconds (f_length);
		// From CharacterMenu the chosen slot becomes the current save index and a new game starts;
		// b_newGame then keeps OnGUI from loading or saving that slot.
		if (go_parent.name == "CharacterMenu"){
			Debug.Log ("New Game.");
			properties.i_currentSaveIdx = ai_idx;
			b_newGame = true;
			properties.NewGame ();
		}
		i_loadSaveIdx = ai_idx;
		b_clicked = true;
	}
}
