/*
 * Removes itself when the GameObject has no ChrController.
 */
using UnityEngine;

public class ChrAIInput : MonoBehaviour
{
	private ChrController cc;
	
	private void Start()
	{
		cc = GetComponent<ChrController>();
		if ( cc == null )
		{
			Destroy(this);
		}
	}
	
	private void Update()
	{
		
	}
}
