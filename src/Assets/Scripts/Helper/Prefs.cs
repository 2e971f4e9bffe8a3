/*
 * Holds the PlayerPrefs key strings that Settings and SettingsController use, so each stored
 * preference is read and written under one shared name.
 */
using UnityEngine;

namespace Assets.Scripts.Helper 
{
    public static class Prefs
    {
		public const string MusicVolume = "MusicVolume";
		public const string SoundVolume = "SoundVolume";
		public const string AimMultiplier = "AimMultiplier";
        public const string AreJoysticksSwitched = "AreJoysticksSwitched";
        public const string MenuSceneCounter = "MenuSceneCounter";
        public const string ScoresSceneCounter = "ScoresSceneCounter";
    }
}
