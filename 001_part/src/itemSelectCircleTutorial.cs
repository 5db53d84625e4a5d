/*
 * Shows a tutorial tooltip at the cursor each time the object is re-enabled in tutorial mode,
 * skipping its first enable, and hides the tooltip on disable.
 */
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
		if (b_show && profile.b_tutorial) {
			// The text is looked up from the parent's name with a "T_" prefix only while nothing
			// is cached, so a value passed to SetTooltip is kept.
			if (s_tooltip == String.Empty) {
				SetTooltip (dictionary.GetWord ("T_" + transform.parent.name, profile.language, 2));
			}
			mouseCursor.SetTooltip (true, s_tooltip);
		}
		b_show = true;
	}
	public virtual void OnDisable (){
		if (profile.b_tutorial) {
			b_show = true;
			DisableTooltip ();
			if (s_tooltip == String.Empty) {
				SetTooltip (dictionary.GetWord ("T_" + transform.parent.name, profile.language, 2));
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
