/*
 * The loader persists across scene loads and runs the fade-to-load sequence. LoadLevelName picks a
 * random loading tip and adds "_ios" to every level name except TitleMenu; it also saves the
 * tutorial flag, clears it for anything but Training, and starts fading in a full-screen texture.
 * When Update sees the alpha reach 1, it loads the level, records the building name and may
 * schedule the tutorial. OnLevelWasLoaded then waits, fades back out and restores the flag.
 * ShowTutorial and TutorialClose pass tutorial pages on and then trigger the horse counter or
 * training.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

[Serializable]
public class levelLoader : MonoBehaviour{
	bool b_fade;
	float f_fade;
	float f_fadeRate;
	string s_levelName;
	bool b_guiTexture;
	float f_alpha;
	bool b_loading;
	GameObject go_tutorial;
	bool b_farmTutorial;
	bool b_tutorialSave;
	public Texture t_texture;
	public Texture t_loading;
	public GUIStyle gs_demoWatermark;
	public GUIStyle gs_loadingTip;
	string s_loadingTip;
	GameObject prof;
	profile properties;
	int i_width;
	int i_height;
	public levelLoader () {
		b_farmTutorial = true;
		s_loadingTip = String.Empty;
	}
	public virtual void Start (){
		// Staying alive through Application.LoadLevel is what lets Update finish the fade and
		// OnLevelWasLoaded fade out in the new scene.
		DontDestroyOnLoad (this);
		i_width = Screen.width;
		i_height = Screen.height;
		if (global.b_retina){
			i_width = Screen.width / 2;
			i_height = Screen.height / 2;
		}
		prof = GameObject.Find ("profile");
		properties = (profile)prof.GetComponent (typeof(profile));
		f_fadeRate = 1;
		s_levelName = String.Empty;
		go_tutorial = GameObject.Find ("Tutorial");
	}
	public virtual void OnGUI (){
		if(global.b_retina) GUIUtility.ScaleAroundPivot(new Vector2(2, 2),new Vector2(0, 0));
		if (b_guiTexture){
			GUI.depth = -9;
			Color color_ = GUI.color;
			color_.a = f_alpha;
			GUI.color = color_;
			GUI.DrawTexture(new Rect(0, 0, i_width, i_height), t_texture);
			color_ = GUI.color;
			color_.a = 1;
			GUI.color = color_;
		}
		if (b_loading){
			GUI.DrawTexture(new Rect((i_width - 960) / 2, (i_height - 640) / 2, 960, 640), t_loading);
			GUI.Label (new Rect(i_width / 2 - 450, i_height - 102, 900, 95), s_loadingTip, gs_loadingTip);
		}
		GUI.depth = -9;
		if (profile.b_demo){
			GUI.Label (new Rect(20, i_height - 120, 440, 40), "DEMO Version", gs_demoWatermark);
		}
	}
	public virtual void Update (){
		if (b_fade){
			// f_fade is +f_fadeRate while fading in and -f_fadeRate while fading out; with a rate
			// of 1, each direction takes about one second.
			f_alpha += f_fade * Time.deltaTime;
			if (f_alpha <= 0 && f_fade < 0){
				b_fade = false;
				b_guiTexture = false;
			}
			if (f_alpha >= 1 && f_fade > 0){
				b_fade = false;
				b_loading = true;
				mouseCursor.SetTooltip (false, String.Empty);
				Application.LoadLevel (s_levelName);
				// Stripping the suffix stores the plain name, so "Farm_ios" becomes "Farm".
				profile.currentBuilding = s_levelName.Replace ("_ios", String.Empty);
				s_levelName = String.Empty;
				profile.b_ready = true;
				if (b_tutorialSave){
					if (profile.currentBuilding == "Farm"){
						// The farm tutorial is shown only on the first farm visit during this
						// loader's lifetime; other buildings show it every time the saved flag is
						// set.
						if (b_farmTutorial){
						 	b_farmTutorial = false;
							Invoke ("ShowTutorial", 2);
						}
					}else Invoke ("ShowTutorial", 2);
				}else{
					if (profile.currentBuilding == "Stable")
						profile.b_newGame = false;
				}
			}
		}
		return;
	}
	public virtual IEnumerator OnLevelWasLoaded ( int ai_level){
		global.b_panelOpen = false;
		if (profile.currentBuilding != "Training") yield return new WaitForSeconds (1);
		else yield return new WaitForSeconds (2);
		f_fade = -f_fadeRate;
		b_fade = true;
		b_loading = false;
		yield return new WaitForSeconds (2);
		profile.b_tutorial = b_tutorialSave;
		if (Application.loadedLevelName != "TitleMenu" && !Application.loadedLevelName.Contains ("Training"))global.b_autoSaveEnabled = true;
	}
	public virtual void LoadLevelName ( string as_levelName){
		// With int arguments the upper bound is excluded, so tips 1 to 11 are chosen and formatted
		// as "LoadingTip_01" to "LoadingTip_11".
		int i_tip = UnityEngine.Random.Range (1, 12);
		s_loadingTip = dictionary.GetWord ("LoadingTip_" + i_tip.ToString ("00"), profile.language, 2);
		b_guiTexture = true;
		profile.b_ready = false;
		f_fade = f_fadeRate; 
		b_fade = true;
		f_alpha = 0;
		s_levelName = as_levelName;
		if (!s_levelName.StartsWith ("TitleMenu")) s_levelName += "_ios";
		b_tutorialSave = profile.b_tutorial;
		// OnLevelWasLoaded puts the saved value back two seconds after the fade-out starts.
		if (!as_levelName.StartsWith ("Training")) profile.b_tutorial = false;
		mouseCursor.SetCursor ("DefaultCursor_icon");
		global.b_autoSaveEnabled = false;
		return;
	}
	public virtual void ShowTutorial (){
		string s = dictionary.GetWord ("M_" + profile.currentBuilding, profile.language, 2) + "*";
		if (profile.currentBuilding != "Training") s += dictionary.GetWord ("M_" + profile.currentBuilding + "InsideTutorial", profile.language, 3);
		else s += dictionary.GetWord ("M_" + profile.currentBuilding + "InsideTutorial_iOS", profile.language, 3);
		go_tutorial.SendMessage ("InitTutorialPages", s);
		if (profile.currentBuilding == "Stable" || profile.currentBuilding == "Training"){
			go_tutorial.SendMessage ("RegisterCaller", gameObject);
		}
		return;
	}
	public virtual void TutorialClose (){
		GameObject go_count;
		GameObject go_training;
		go_count = GameObject.Find ("HorseSelect");
		go_training = GameObject.Find ("Training");
		if (go_count != null){
			if (profile.b_newGame){
				profile.b_newGame = false;
				go_count.SendMessage ("ShowCounter");
			}
		}
		if (go_training != null)go_training.SendMessage ("StartTraining");
		return;
	}
}
