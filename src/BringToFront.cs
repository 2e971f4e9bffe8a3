/*
 * Each time the object is enabled, it moves to the end of its parent's child list, which places it
 * above its siblings in Unity UI.
 */
using UnityEngine;

public class BringToFront : MonoBehaviour
{
	private void OnEnable()
	{
		transform.SetAsLastSibling();
	}
}
