using UnityEngine;
using System;

[Serializable]
public class guiGlobal : MonoBehaviour{
	public static void SetAlpha ( float af_alpha){
		Color color_ = GUI.color;
		color_.a = af_alpha;
		GUI.color = color_;
	}
	// Moves the alpha one frame on in the given direction (1 in, -1 out) at af_speed per second,
	// stopping at af_target.
	public static float Fade ( float af_direction, float af_target, float af_alpha, float af_speed){
		af_alpha += af_direction * af_speed * Time.deltaTime;
		return af_direction > 0 ? Mathf.Min (af_alpha, af_target) : Mathf.Max (af_alpha, af_target);
	}
}
