/*
 * Starts Google Play Game Services authentication 1.5 seconds after Start and records whether it
 * succeeded, listening for the result events while the component is enabled. Achievement unlocks
 * and the achievements screen are requested only after a success event; before that, and after a
 * failure, both calls do nothing. A fixed lookup translates game achievement ids to service ids.
 */
using UnityEngine;

public class GPGHandler : MonoBehaviour {
	
	private bool b_authenticated;
	
	void Start () 
	{
		b_authenticated = false;
		
		// initialize
		Invoke("Authenticate", 1.5f);
	}
	
	void Authenticate()
	{
		PlayGameServices.init("YOUR_CLIENT_ID.apps.googleusercontent.com", true, true, true);
		PlayGameServices.authenticate();
	}
	
	void OnEnable()
	{
		GPGManager.authenticationSucceededEvent += authenticationSucceededEvent;
		GPGManager.authenticationFailedEvent += authenticationFailedEvent;
	}


	void OnDisable()
	{
		// Remove all event handlers since OnDisable is called and we have a chance to do it.
		GPGManager.authenticationSucceededEvent -= authenticationSucceededEvent;
		GPGManager.authenticationFailedEvent -= authenticationFailedEvent;
	}


	void authenticationSucceededEvent( string param )
	{
		b_authenticated = true;
		Debug.Log("GPG -- authenticationSucceededEvent: " + param);
	}
	
	/// <summary>
	/// Leaves b_authenticated false, so achievement calls stay disabled; no retry is scheduled
	/// here.
	/// </summary>
	void authenticationFailedEvent( string error )
	{
		Debug.Log("GPG -- authenticationFailedEvent: " + error);
	}
	
	/// <summary>
	/// Unlocks the service achievement mapped from a game id. Requests made before authentication
	/// succeeds are dropped, not queued.
	/// </summary>
	void ReportAchievement(string s_id)
	{
		if(b_authenticated)
		{
			PlayGameServices.unlockAchievement(GetGoogleAchievementID(s_id), true);
		}
	}
	
	void OpenAchievements()
	{
		if(b_authenticated)
		{
			PlayGameServices.showAchievements();
		}
	}
	
	// Game achievement ID : Google ID
	string GetGoogleAchievementID(string id)
	{
		// Ids without a case below return str as it was initialised.
		string str = string.Empty;
		
		switch(id)
		{
		case "artery_smc_ac_01":
			str = "YOUR_ACHIEVEMENT_ID_01";
			break;
		case "artery_smc_ac_02":
			str = "YOUR_ACHIEVEMENT_ID_02";
			break;
		case "artery_smc_ac_03":
			str = "YOUR_ACHIEVEMENT_ID_03";
			break;
		case "artery_smc_ac_04":
			str = "YOUR_ACHIEVEMENT_ID_04";
			break;
		case "artery_smc_ac_05":
			str = "YOUR_ACHIEVEMENT_ID_05";
			break;
		case "artery_smc_ac_06":
			str = "YOUR_ACHIEVEMENT_ID_06";
			break;
		case "artery_smc_ac_07":
			str = "YOUR_ACHIEVEMENT_ID_07";
			break;
		case "artery_smc_ac_08":
			str = "YOUR_ACHIEVEMENT_ID_08";
			break;
		case "artery_smc_ac_09":
			str = "YOUR_ACHIEVEMENT_ID_09";
			break;
		case "artery_smc_ac_10":
			str = "YOUR_ACHIEVEMENT_ID_10";
			break;
		case "artery_smc_ac_11":
			str = "YOUR_ACHIEVEMENT_ID_11";
			break;
		case "artery_smc_ac_12":
			str = "YOUR_ACHIEVEMENT_ID_12";
			break;
		case "artery_smc_ac_13":
			str = "YOUR_ACHIEVEMENT_ID_13";
			break;
		}
		return str;
	}
}
