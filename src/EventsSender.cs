/*
 * Stays alive across scene loads and passes Unity's OnLevelWasLoaded message, with the loaded
 * level index, on to subscribers of OnLevelWasLoadedEvent.
 */
using UnityEngine;

public class EventsSender:MonoBehaviour
{
	public delegate void OnLevelWasLoadedDelegate(int level) ;
	public event OnLevelWasLoadedDelegate OnLevelWasLoadedEvent ;

	void Start()
	{
		DontDestroyOnLoad(gameObject);
	}

	void OnLevelWasLoaded(int level)
	{
		// Raising an event with no subscribers would throw, hence the null check.
		if(OnLevelWasLoadedEvent != null)
		{
			OnLevelWasLoadedEvent(level);
		}
	}


}
