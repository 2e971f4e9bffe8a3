/*
 * Shows or hides MessageBoxObject; RateMessageBox shows it after a bad rating.
 */
using UnityEngine;

public class ThanksMessageBox : MonoBehaviour {

	public GameObject MessageBoxObject;

	public void Show()
	{
		MessageBoxObject.SetActive (true);
	}
	
	public void Hide()
	{
		MessageBoxObject.SetActive (false);
	}
	
}
