using UnityEngine;

public class TelladorCO : MonoBehaviour {
	public bool IsVisible = true;

	// Update is called once per frame
	void Update () 
	{
		// True while any camera, including the Scene view camera, renders this renderer.
		IsVisible = GetComponent<Renderer>().isVisible;
	}
}
