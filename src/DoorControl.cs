using UnityEngine;

/// <summary>
/// Only stores a teleport target and two cameras; nothing here reads them.
/// </summary>
public class DoorControl : MonoBehaviour {

	public Transform teleportTo;
	public Camera camToEnable;
	public Camera camToDisable;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
