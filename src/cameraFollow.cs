using UnityEngine;

/// <summary>
/// Chase camera easing toward a point height above and distance behind, or ahead of, the target.
/// </summary>
public class cameraFollow : MonoBehaviour 
{
	public Transform target;
	public float distance = 3.0f;
	public float height = 3.0f;
	public float damping = 5.0f; 
	public bool smoothRotation = true;
	public bool followBehind = true;
	public float rotationDamping = 10.0f; 

	// Update is called once per frame
	private void Update () 
	{ 
		Vector3 wantedPosition;
		
		if(followBehind)
		{
			// TransformPoint uses the target's local axes, so the offset turns with the target.
			wantedPosition = target.TransformPoint(0, height, -distance);
		}
		else
		{  
			wantedPosition = target.TransformPoint(0, height, distance);
		}
		
		// Closes deltaTime * damping of the gap per frame; damping 5 at 60 fps is about 8%.
		transform.position = Vector3.Lerp (transform.position, wantedPosition, Time.deltaTime * damping);
		
		if(smoothRotation) 
		{
			// we want to look at something
			Quaternion wantedRotation = Quaternion.LookRotation(target.position - transform.position,  target.up); 
			//we want it to slerp
			transform.rotation = Quaternion.Slerp (transform.rotation, wantedRotation, Time.deltaTime * rotationDamping);
		}
		else
		{
			transform.LookAt(target, target.up);
		}
	}
}
 
/* Something to remember are the variables Damping and Rotation Damping (http://docs.unity3d.com/ScriptReference/Vector3.Lerp.html). */
