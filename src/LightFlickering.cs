using UnityEngine;

public class LightFlickering : MonoBehaviour {
	public float smooth;

	// Use this for initialization
	private void Start () {
	
	}
	
	// Update is called once per frame
	private void Update () {
		if(GetComponent<Light>().enabled)
		{
			// Eases toward a new random target in 0.2 to 1 each frame, giving flicker only while
			// the light is enabled.
			GetComponent<Light>().intensity = Mathf.Lerp(GetComponent<Light>().intensity, Random.Range(0.2f, 1f), Time.deltaTime * smooth);

		}
	}
}
