/*
 * Turns its object about the X axis at 30 degrees per second, independent of frame rate.
 */
using UnityEngine;

public class Samoflange : MonoBehaviour
{
	private void Update ()
	{
		transform.Rotate(new Vector3(30, 0, 0) * Time.deltaTime);
		
	}
}
