/*
 * Plays whatever clip is passed in on this object's AudioSource, replacing the clip it had.
 */
using UnityEngine;

public class AudioController : MonoBehaviour
{
	public AudioClip Hit;

	public void PlaySound(AudioClip audioClip)
	{
		GetComponent<AudioSource>().clip = audioClip;
		GetComponent<AudioSource>().Play();
	}
}
