using UnityEngine;
using UnityEngine.UI;

public class temp : MonoBehaviour {

	public bool isButtonEnabled = true;

	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Mirrors the Button's enabled flag every frame, so it is visible in the Inspector.
		isButtonEnabled = GetComponent<Button>().enabled;
	}
}
