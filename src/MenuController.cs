/*
 * Handles menu buttons: open the link in HF2StoreLink and close its window, close that window
 * only, or show the loading object and load the "Game" scene.
 */
using UnityEngine;

public class MenuController : MonoBehaviour
{
	public GameObject Loading;

	public string HF2StoreLink ;
	
	public GameObject HF2Window;
	
	public void LoadHF2Link()
	{
		Application.OpenURL(HF2StoreLink);
		HF2Window.SetActive(false);
	}
	
	public void CloseHF2Window()
	{
		HF2Window.SetActive(false);
	}

	public void LoadGame()
	{
		// The loading object is activated before the scene load is requested.
		Loading.SetActive(true);
		Application.LoadLevel("Game");
	}
}
