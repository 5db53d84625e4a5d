/*
 * Counts calls to ShowReviewDialog in PlayerPrefs and opens the EtceteraAndroid review prompt on
 * every i_checks-th call, unless the current bundle version is already flagged as rated or
 * declined. The plugin's event handlers, subscribed while the component is enabled, write that
 * per-version flag, so a new s_bundleVersion starts prompting again.
 */
using UnityEngine;

public class AppReviewHandler : MonoBehaviour
{
	/// <summary>
	/// Holds the current PlayerPrefs key name; each method reassigns it before use.
	/// </summary>
	private string key;
	
	public string s_bundleVersion = "1.0";
	public int i_checks = 3;
	private string s_title = string.Empty;
	private string s_message = string.Empty;
	
	void Start ()
	{
		key = "TrainingRateCount";
		if(!PlayerPrefs.HasKey(key))
		{
			PlayerPrefs.SetInt(key, 0);
		}
		
		key = "VersionRated_"+s_bundleVersion;
		if(!PlayerPrefs.HasKey(key))
		{
			PlayerPrefs.SetInt(key, 0);
		}
	}
	
	public void ShowReviewDialog()                                                           
	{
		key = "VersionRated_" + s_bundleVersion;
		// A nonzero flag means the market was opened (1) or the user chose not to be asked again
		// (2) for this version.
		if(PlayerPrefs.GetInt(key) != 0)
		{
			return;
		}
		
		key = "TrainingRateCount";
		int i_count = PlayerPrefs.GetInt(key)+1;
		PlayerPrefs.SetInt(key, i_count);
		
		// With i_checks = 3 the counter reads 1, 2, 3 over three calls, and the third call resets
		// it to 0 and shows the dialog. An i_checks of 1 or less shows it on every call.
		if(i_count >= i_checks)
		{
			PlayerPrefs.SetInt(key, 0);
		}
		else
		{
			// not yet
			return;
		}
		
		ShowDialog();
	}
	
	/** //////////////////////// METHODS \\\\\\\\\\\\\\\\\\\\\\ **/
	
	/** Listens to events from the native plugin. They are added/removed in OnEnable/OnDisable. */
	void OnEnable()
	{
		EtceteraAndroidManager.askForReviewWillOpenMarketEvent += askForReviewWillOpenMarketEvent;
		EtceteraAndroidManager.askForReviewRemindMeLaterEvent += askForReviewRemindMeLaterEvent;
		EtceteraAndroidManager.askForReviewDontAskAgainEvent += askForReviewDontAskAgainEvent;
	}


	void OnDisable()
	{
		// Remove all event handlers since OnDisable is called and we have a chance to do it.
		EtceteraAndroidManager.askForReviewWillOpenMarketEvent -= askForReviewWillOpenMarketEvent;
		EtceteraAndroidManager.askForReviewRemindMeLaterEvent -= askForReviewRemindMeLaterEvent;
		EtceteraAndroidManager.askForReviewDontAskAgainEvent -= askForReviewDontAskAgainEvent;
	}

	public void ShowDialog()                                                           
	{
		s_title = "Rate App";
		s_message = "If you like Secret of the Magic Crystals, please rate it in the Store";
		EtceteraAndroid.askForReviewNow( s_title, s_message, false );
	}
	
	void askForReviewWillOpenMarketEvent()
	{
		key = "VersionRated_"+s_bundleVersion;
		PlayerPrefs.SetInt(key, 1);
	}
	
	/// <summary>
	/// The flag stays 0, so the count keeps running and the prompt returns after another i_checks
	/// calls.
	/// </summary>
	void askForReviewRemindMeLaterEvent()
	{
		// do nothing
	}
	
	void askForReviewDontAskAgainEvent()
	{
		key = "VersionRated_"+s_bundleVersion;
		PlayerPrefs.SetInt(key, 2);
	}
}
