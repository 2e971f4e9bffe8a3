/*
 * Each frame reads the target intensity that DayNight holds on the sun object. Below 0.1 it starts
 * a coroutine that enables every GameObject named "Point light" one by one, with random delays of
 * 0 to 1 seconds; above 0.2 it starts one that disables them. Between 0.1 and 0.2 nothing starts.
 * DayNight sets this target to 0 at night and 0.5 by day.
 */
using UnityEngine;
using System.Collections;

public class LightControll : MonoBehaviour 
{

	public GameObject sun;
	public float currentSunIntensity;

	// Use this for initialization
	private void Start () {
	}
	
	// Update is called once per frame
	private void Update () 
	{
		// It reads the target newIntensity rather than the light's current intensity, so the lamps
		// react as soon as a trigger switches, before the sun has faded.
		currentSunIntensity = sun.GetComponent<DayNight> ().newIntensity;

		// A new coroutine starts on every frame the condition holds, so many run at once over the
		// same lights.
		if(currentSunIntensity < 0.1f)
		{
			StartCoroutine (turnOnTheLight ());
		}

		if(currentSunIntensity > 0.2f)
		{
			StartCoroutine (turnOffTheLight ());
		}
	}

	private IEnumerator turnOnTheLight (){
		// The list of objects is taken once, when the coroutine starts.
		foreach(GameObject gameObj in FindObjectsOfType(typeof(GameObject)) as GameObject[]) 
		{
			if(gameObj.name == "Point light")
			{
				yield return new WaitForSeconds (UnityEngine.Random.Range (0.0f, 1f));
				gameObj.GetComponent<Light>().enabled = true;

			}		
		}

	}

	private IEnumerator turnOffTheLight ()
	{
		foreach (GameObject gameObj in FindObjectsOfType(typeof(GameObject)) as GameObject[]) 
		{

			if(gameObj.name == "Point light")
			{
				yield return new WaitForSeconds (UnityEngine.Random.Range (0.0f, 1f));
				gameObj.GetComponent<Light>().enabled = false;
			}		
		}
	}

}
