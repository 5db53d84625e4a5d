using UnityEngine;

public class Options : MonoBehaviour
{
	// hier sind nur die Options also nur Autoacceleration On / Off
	
    private string key;
	
	private void Awake()
	{
		key = "AutoAccelerate";
        
		// Writes a default of off so later reads see a stored value.
		if ( !PlayerPrefs.HasKey(key) )
        {
            PlayerPrefs.SetInt(key, 0);
        }
	}
	
	private void OnGUI()
	{
		bool b_autoAccelerate = PlayerPrefs.GetInt("AutoAccelerate") == 1;
		
		// Diese Option kann zu einer Zeitersparnis führen, aber sorgt auch dafür,
        // dass du nicht bremsen kannst, wenn du es willst
		
		if ( GUI.Button(new Rect(20, 20, 150, 50), "Auto accelerate " + ( b_autoAccelerate ? "on" : "off" )) )
		{
			if ( b_autoAccelerate )
			{
				PlayerPrefs.SetInt("AutoAccelerate", 0);
			}
			else
			{
				PlayerPrefs.SetInt("AutoAccelerate", 1);
			}
		}
	}
}
