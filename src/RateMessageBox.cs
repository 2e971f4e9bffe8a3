/*
 * Runs a rating dialog: Show and Hide toggle MessageBoxObject. A good rating opens the store URL
 * for the current platform and hides this object; a bad rating shows ThanksMessageBox instead.
 */
using UnityEngine;

public class RateMessageBox : MonoBehaviour {

    public string AndroidRateURL;
    public string iOSRateURL;
    public string WP8RateURL;

	public GameObject MessageBoxObject;
	public ThanksMessageBox ThanksMessageBox;

	public void Show()
	{
		MessageBoxObject.SetActive (true);
	}

	public void Hide()
	{
		MessageBoxObject.SetActive (false);
	}

	public void RatedGoodClicked()
	{
        // AndroidRateURL is the default for every platform other than iPhone and the WP8 player.
        string url = AndroidRateURL;
        if (Application.platform == RuntimePlatform.IPhonePlayer) url = iOSRateURL;
        if (Application.platform == RuntimePlatform.WP8Player) url = WP8RateURL;
        Application.OpenURL(url);
		// This deactivates this component's own GameObject, which may be a different object from
		// MessageBoxObject.
		this.gameObject.SetActive (false);
	}

	public void RatedBadClicked()
	{
		ThanksMessageBox.Show ();
		this.gameObject.SetActive (false);
	}


}
