/*
 * On start, sets this object's Light intensity to 0.2.
 */
using UnityEngine;

public class StableLightShadow : MonoBehaviour {

	void Start () 
	{
		light.intensity = 0.2f;
		
	}
}
