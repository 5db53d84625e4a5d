/*
 * Holds the player's game state in static fields that other scripts read and set, counts play
 * seconds once b_ready is true, and keeps save slots. Awake loads whatever slots 0 to 4 hold in
 * PlayerPrefs into h_saveData. SaveGame copies the current statics into that table and writes the
 * slot out. LoadGame reads a slot from the table back into the statics and goes to the Farm level,
 * while NewGame resets them and goes to Stable. Both level changes go through the levelLoader
 * found in the scene.
 */
using UnityEngine;
using System;
using System.Collections;

[Serializable]
public class profile : MonoBehaviour{
	public static bool b_tutorial;
	public static string language = "english";
	public static bool b_hiRes = true;
	public static float f_soundVolume = 1;
	public static string currentBuilding = String.Empty;
	public static bool b_ready;
	public static bool b_newGame;
	public static bool b_demo;
	public static Hashtable h_saveData = new Hashtable();
	public static string s_season = "Spring";
	public static string s_weather = "Sunny";
	public static int i_seconds;
	public static string s_character = "Girl";
	// The values a slot keeps, each stored under its name followed by the slot index.
	static string[] s_slotKeys = {"i_seconds", "s_character", "s_season", "s_weather"};
	public int i_currentSaveIdx;
	float f_time;
	public virtual void Awake (){
		// The profile lives across levels, since it counts the play time.
		DontDestroyOnLoad (gameObject);
		h_saveData = new Hashtable();
		for (int i_slot = 0; i_slot <= 4; i_slot++){
			foreach (string s_key in s_slotKeys){
				// Only keys present in PlayerPrefs enter the table, so LoadGame needs the slot
				// saved: int.Parse throws on a missing entry.
				if (PlayerPrefs.HasKey (s_key + i_slot)) h_saveData [s_key + i_slot] = PlayerPrefs.GetString (s_key + i_slot);
			}
		}
	}
	public virtual void Update (){
		if (!b_ready) return;
		f_time += Time.deltaTime;
		// The remainder carries over, so a 1.3 s frame adds one second and keeps 0.3 s.
		if (f_time >= 1){
			f_time -= 1;
			i_seconds++;
		}
	}
	public virtual void SaveGame ( int ai_slot){
		h_saveData ["i_seconds" + ai_slot] = i_seconds.ToString ();
		h_saveData ["s_character" + ai_slot] = s_character;
		h_saveData ["s_season" + ai_slot] = s_season;
		h_saveData ["s_weather" + ai_slot] = s_weather;
		foreach (string s_key in s_slotKeys) PlayerPrefs.SetString (s_key + ai_slot, (string)h_saveData [s_key + ai_slot]);
		PlayerPrefs.Save ();
	}
	public virtual void LoadGame ( int ai_slot){
		i_currentSaveIdx = ai_slot;
		i_seconds = int.Parse ((string)h_saveData ["i_seconds" + ai_slot]);
		s_character = (string)h_saveData ["s_character" + ai_slot];
		s_season = (string)h_saveData ["s_season" + ai_slot];
		s_weather = (string)h_saveData ["s_weather" + ai_slot];
		GoTo ("Farm");
	}
	public virtual void NewGame (){
		i_seconds = 0;
		s_season = "Spring";
		s_weather = "Sunny";
		b_tutorial = true;
		b_newGame = true;
		GoTo ("Stable");
	}
	public virtual void GoTo ( string as_level){
		levelLoader loader = (levelLoader)FindObjectOfType (typeof(levelLoader));
		loader.LoadLevelName (as_level);
	}
	// Plays the clip from Resources/Sounds at the given place and returns its length, so callers can
	// wait for it to finish.
	public static float PlayAudioClip ( string as_name, Vector3 av_position, float af_volume){
		AudioClip ac_clip = (AudioClip)Resources.Load ("Sounds/" + as_name);
		if (ac_clip == null) return 0;
		AudioSource.PlayClipAtPoint (ac_clip, av_position, af_volume);
		return ac_clip.length;
	}
}
