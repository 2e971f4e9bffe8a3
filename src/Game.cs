/*
 * Gives static access to the scene's AudioController and GameController, finding each one on first
 * use and caching it.
 */
using UnityEngine;

public static class Game
{
	private static AudioController audioController;
	public static AudioController AudioController
	{
		get
		{
			// Unity's overloaded == treats a destroyed object as null, so a cached object lost in
			// a scene change is searched for again.
			if (audioController == null)
			{
				audioController = Object.FindObjectOfType<AudioController>();
			}
			return audioController;
		}
		private set { audioController = value; }
	}

	private static GameController gameController;
	public static GameController GameController
	{
		get
		{
			if (gameController == null)
			{
				gameController = Object.FindObjectOfType<GameController>();
			}
			return gameController;
		}
		private set { gameController = value; }
	}
}
