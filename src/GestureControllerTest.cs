using UnityEngine;

public class GestureControllerTest : MonoBehaviour {
	public GestureControllerTest()
	{
	}


	/// <summary>
	/// Invoked by name, so the On_PinchIn signature must stay as it is for the sender to find it.
	/// </summary>
	void On_PinchIn (Gesture geasure) 
	{
		Debug.Log ("pinch");
	}

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
