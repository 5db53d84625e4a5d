using UnityEngine;
using System;
using System.Collections;

[Serializable]
public class dictionary : MonoBehaviour{
	static Hashtable h_words = new Hashtable();
	public static string s_language = String.Empty;
	public virtual void Init ( string as_language){
		Load (as_language);
	}
	// The words file holds a header line naming the languages, then a line for each key with its
	// words separated by tabs; "\n" in a word stands for a line break.
	static void Load ( string as_language){
		TextAsset ta_words = (TextAsset)Resources.Load ("dictionary");
		string[] s_lines = ta_words.text.Split ('\n');
		int i_column = Array.IndexOf (s_lines [0].TrimEnd ('\r').Split ('\t'), as_language);
		h_words = new Hashtable();
		for (int l = 1; l < s_lines.Length; l++){
			string[] s_cells = s_lines [l].TrimEnd ('\r').Split ('\t');
			if (s_cells.Length > i_column) h_words [s_cells [0]] = s_cells [i_column].Replace ("\\n", "\n");
		}
		s_language = as_language;
	}
	// Callers pass 2 for a word and 3 for a text; both read the same entry. A missing key gives the key.
	public static string GetWord ( string as_key, string as_language, int ai_type){
		if (as_language != s_language) Load (as_language);
		return h_words.ContainsKey (as_key) ? (string)h_words [as_key] : as_key;
	}
}
