/*
 * On load, forces landscape-left unless the device already reports either landscape orientation.
 */
using UnityEngine;

public class OrientationSwitch  : MonoBehaviour{ 

    void Awake () {
  
    	if ((Input.deviceOrientation != DeviceOrientation.LandscapeLeft) &&
        	(Input.deviceOrientation != DeviceOrientation.LandscapeRight)) {
            Screen.orientation = ScreenOrientation.LandscapeLeft;
       		}
      
    }

}
