/*
 * Each instance registers itself as the start or end point with an arrow object found under a
 * sibling named "Icon", using "Start" as its own name to decide which. It then polls every 0.03 s
 * until its z position falls below that of the "NowObject" marker. At that point it sends the
 * block name, the key and, if last, a combo end upward, starts coloring from the start key, and
 * switches from polling to spinning the arrow.
 */
using UnityEngine;
using System;

[Serializable]
public class keyTick : MonoBehaviour{
	Transform tr_pull;
	Transform tr_this;
	Transform tr_childArrow;
	bool b_rotate;
	float f_rotateValue;
	public bool b_last;
	bool b_start;
	public virtual void Start (){
		tr_pull = GameObject.Find ("NowObject").transform;
		tr_this = transform;
		f_rotateValue = 360;
		foreach (Transform tr in tr_this.parent){
			if (tr.name == "Icon"){
				foreach (Transform trChild in tr){
					tr_childArrow = trChild;
				}
			}
		}
		b_start = name == "Start";
		if (b_start) tr_childArrow.parent.gameObject.SendMessage ("SetStart", transform);
		else tr_childArrow.parent.gameObject.SendMessage ("SetEnd", transform);
		InvokeRepeating ("Update_", 0.03f, 0.03f);
	}
	public virtual void Update_ (){
		if (tr_this.position.z >= tr_pull.position.z) return;
		SendMessageUpwards ("WriteBlockName", gameObject.transform.parent.parent.name, SendMessageOptions.DontRequireReceiver);
		SendMessageUpwards ("ShowKey", gameObject, SendMessageOptions.DontRequireReceiver);
		if (b_last) SendMessageUpwards ("ComboEnd", SendMessageOptions.DontRequireReceiver);
		if (b_start) tr_childArrow.parent.gameObject.SendMessage ("StartColoring", tr_pull, SendMessageOptions.DontRequireReceiver);
		CancelInvoke ("Update_");
		InvokeRepeating ("Rotate", 0.03f, 0.03f);
		return;
	}
	public virtual void Rotate(){
		// The 0.03 factor matches the repeat interval, so the arrow turns about 360 degrees per
		// second.
		tr_childArrow.Rotate (Vector3.up * f_rotateValue * 0.03f);
		return;
	}
	public virtual void OnDisable (){
		CancelInvoke ("Rotate");
		return;
	}
	public virtual void OnDrawGizmos (){
		if (name == "Start") Gizmos.DrawIcon (transform.position, "KeyStart.tif");
		else Gizmos.DrawIcon (transform.position, "KeyEnd.tif");
		return;
	}
	public virtual void Disable (){
		if (!b_last) gameObject.SetActive(false);
		return;
	}
}
