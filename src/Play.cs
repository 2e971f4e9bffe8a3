using UnityEngine;

public class Play : MonoBehaviour {

	// Update is called once per frame
	void Update () 
	{		
		if(Input.GetButtonDown("Fire1"))
		{
			// Any Fire1 press, including a mouse click, loads the Demo scene.
			Application.LoadLevel ("Demo");
		}
	}
}
