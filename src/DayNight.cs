/*
 * Rotates this object around _rotationPoint at _sunSpeed degrees per second. Each frame it also
 * eases sun intensity, skybox blend, water horizon colour, ambient light and fog toward either the
 * day or the night target set. Triggers named "sunSet" and "sunRise" choose which set is used.
 * Each value moves by Lerp with factor Time.deltaTime * smooth, so it closes a fixed fraction of
 * the remaining gap each frame and approaches its target gradually.
 */
using UnityEngine;

public class DayNight : MonoBehaviour {

	public Material _skybox;
	public Material _waterMat;

	public GameObject _Sun;

	public GameObject _rotationPoint;

	public Color day;
	public Color night;
	public Color ambientColor;
	public Color riverDay;
	public Color riverNight;
	public Color riverColor;
	public Color dayFog;
	public Color nightFog;
	public Color newFog;

	public float _sunSpeed;

	public float smooth;
	public float newIntensity;
	public float curMaterialBlend;
	public float newMaterialBlend;

	public bool startTheNight;
	public bool startTheDay;



	void Start ()
	{
		newIntensity = 0.5f;
		ambientColor = day;
		newFog = dayFog;
		newMaterialBlend = 0;
		riverColor = riverDay;
	}
	void Update ()
	{
		// Rotating about -Vector3.right moves this object along a vertical circle around the
		// pivot, presumably carrying it through the sunSet and sunRise triggers.
		transform.RotateAround(_rotationPoint.transform.position, -Vector3.right, _sunSpeed * Time.deltaTime);
		ChangeSky ();
	}

	void ChangeSky()
	{
		// OnTriggerEnter always sets these two flags as opposite values; if both were set true by
		// hand, the night block runs second and wins.
		if(startTheDay)
		{
			newIntensity = 0.5f;
			ambientColor = day;
			riverColor = riverDay;
			newFog = dayFog;
			newMaterialBlend = 0f;
		}

		if(startTheNight)
		{
			newIntensity = 0f;
			ambientColor = night;
			newFog = nightFog;
			newMaterialBlend = 1f;
			riverColor = riverNight;
		}
			// For example, with smooth 2 at 60 fps the factor is about 0.033, so each frame closes
			// roughly 3% of the gap to the target intensity.
			_Sun.GetComponent<Light>().intensity = Mathf.Lerp (_Sun.GetComponent<Light>().intensity, newIntensity, Time.deltaTime * smooth);
			

			curMaterialBlend = Mathf.Lerp(curMaterialBlend, newMaterialBlend,Time.deltaTime * smooth);

		_waterMat.SetColor("_horizonColor", Color.Lerp(_waterMat.GetColor("_horizonColor"), riverColor, Time.deltaTime * smooth));

		
			// The code sets 0 for day and 1 for night, and the skybox "_Blend" follows
			// curMaterialBlend as it eases between them.
			_skybox.SetFloat ("_Blend", curMaterialBlend);

			RenderSettings.ambientLight = Color.Lerp (RenderSettings.ambientLight, ambientColor, Time.deltaTime * smooth);
			RenderSettings.fogColor = Color.Lerp (RenderSettings.fogColor, newFog, Time.deltaTime * smooth);

	}

	/// <summary>
	/// Triggers are matched by exact GameObject name, so a renamed trigger object no longer
	/// switches the cycle.
	/// </summary>
	void OnTriggerEnter (Collider trigg)
	{
		if(trigg.gameObject.name == "sunSet")
		{
			startTheNight = true;
			startTheDay = false;
				
		}

		if(trigg.gameObject.name == "sunRise")
		{
			startTheNight = false;
			startTheDay = true;
		}
	}
}
