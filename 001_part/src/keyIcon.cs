using UnityEngine;
using System;

[Serializable]
public class keyIcon : MonoBehaviour{
	Transform tr_start;
	Transform tr_end;
	Transform tr_pull;
	Transform tr_arrow;
	public Color c_from = Color.white;
	public Color c_to = Color.green;
	public virtual void SetStart ( Transform tr){
		tr_start = tr;
	}
	public virtual void SetEnd ( Transform tr){
		tr_end = tr;
	}
	public virtual void StartColoring ( Transform tr){
		tr_pull = tr;
		foreach (Transform trChild in transform) tr_arrow = trChild;
	}
	// The arrow goes from c_from to c_to as the pull object moves from the start marker's depth to
	// the end marker's.
	public virtual void Update (){
		if (tr_pull == null) return;
		float f = Mathf.InverseLerp (tr_start.position.z, tr_end.position.z, tr_pull.position.z);
		tr_arrow.renderer.material.color = Color.Lerp (c_from, c_to, f);
	}
}
