using UnityEngine;
using System;

[Serializable]
public class itemSelectCircleTutorial : MonoBehaviour{
	string s_tooltip;
	bool b_show;
	public itemSelectCircleTutorial () {
		s_tooltip = String.Empty;
	}
	public virtual void OnEnable (){
		string s = null;
		string t = null;
		// The first OnEnable never shows a tooltip because b_show starts false; only later enables
		// show it while the tutorial is on.
		if (b_show && profile.b_tutorial) {
			if (s_tooltip == String.Empty) {
				s = transform.parent.name;
				t = dictionary.GetWord ("T_" + s, profile.language, 2);
				SetTooltip (t);
			}
			mouseCursor.SetTooltip (true, s_tooltip);
		}
		b_show = true;
	}
	public virtual void OnDisable (){
		string s = null;
		string t = null;
		if (profile.b_tutorial) {
			b_show = true;
			DisableTooltip ();
			// The tooltip text is looked up once from the parent's name as "T_" plus that name,
			// then cached.
			if (s_tooltip == String.Empty) {
				s = transform.parent.name;
				t = dictionary.GetWord ("T_" + s, profile.language, 2);
				SetTooltip (t);
			}
		}
	}
	public virtual void DisableTooltip (){
		mouseCursor.SetTooltip (false, String.Empty);
		return;
	}
	public virtual void SetTooltip ( string as_tooltip){
		s_tooltip = as_tooltip;
		return;
	}
}
