/*
 * Saves the chosen route index in PlayerPrefs and on Awake activates only that route's GameObject;
 * the static instance is the last one to awake.
 */
using UnityEngine;

public class RouteSelector : MonoBehaviour
{
	internal static RouteSelector instance;
	
	public GameObject[] go_routes;
	
	private string key;
	
	private int i_selected;
	public int SelectedRoute
	{
		set
		{
			i_selected = value;
			// Out-of-range values wrap, so with 3 routes setting 3 gives 0 and setting -1 gives 2.
			if(i_selected > go_routes.Length-1)
			{
				i_selected = 0;
			}
			if(i_selected < 0)
			{
				i_selected = go_routes.Length-1;
			}
			
			key = "SelectedRoute";
			PlayerPrefs.SetInt(key, i_selected);
		}
		get{ return i_selected; }
	}
	
	void Awake()
	{
		instance = this;
		
		key = "SelectedRoute";
		if(!PlayerPrefs.HasKey(key))
		{
			PlayerPrefs.SetInt(key, 0);
		}
		i_selected = PlayerPrefs.GetInt(key);
		
		for(int i = 0; i < go_routes.Length; i++)
		{
			if(i == i_selected)
			{
				go_routes[i].SetActive(true);
			}
			else
			{
				go_routes[i].SetActive(false);
			}
		}
	}
}
