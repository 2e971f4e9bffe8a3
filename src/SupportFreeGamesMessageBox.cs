/*
 * Shows or hides MessageBoxObject; LoadFaceBookPage opens FaceBookURL through Application.OpenURL
 * and then hides the dialog.
 */
using UnityEngine;

public class SupportFreeGamesMessageBox : MonoBehaviour 
{
	public string FaceBookURL;
	public GameObject MessageBoxObject;

	public void Show()
	{
		MessageBoxObject.SetActive (true);
	}
	
	public void Hide()
	{
		MessageBoxObject.SetActive (false);
	}

	public void LoadFaceBookPage()
	{
		Application.OpenURL (FaceBookURL);
		MessageBoxObject.SetActive (false);
	}
}
