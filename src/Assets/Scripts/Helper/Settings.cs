/*
 * Wraps PlayerPrefs so each setting is read and written under its key from Prefs; setters only
 * update the PlayerPrefs store, which reaches disk when PlayerPrefs.Save is called.
 */
using UnityEngine;

namespace Assets.Scripts.Helper 
{
    public static class Settings
    {
        public static float MusicVolume
        {
            // A missing key makes GetFloat return 0, so volumes read as silent unless defaults
            // were written first.
            get { return PlayerPrefs.GetFloat(Prefs.MusicVolume); }
            set { PlayerPrefs.SetFloat(Prefs.MusicVolume, value); }
        }

        public static float SoundVolume
        {
            get { return PlayerPrefs.GetFloat(Prefs.SoundVolume); }
            set { PlayerPrefs.SetFloat(Prefs.SoundVolume, value); }
        }

        public static float AimMultiplier
        {
            get { return PlayerPrefs.GetFloat(Prefs.AimMultiplier); }
            set { PlayerPrefs.SetFloat(Prefs.AimMultiplier, value); }
        }

        public static bool AreJoysticksSwitched
        {
            // The flag is stored as an int, true as 1 and false as 0; any nonzero int reads back
            // as true, and a missing key reads as 0, so false.
            get { return System.Convert.ToBoolean(PlayerPrefs.GetInt(Prefs.AreJoysticksSwitched)); }
            set { PlayerPrefs.SetInt(Prefs.AreJoysticksSwitched, System.Convert.ToInt32(value)); }
        }

        public static int MenuSceneCounter
        {
            get { return PlayerPrefs.GetInt(Prefs.MenuSceneCounter); }
            set { PlayerPrefs.SetInt(Prefs.MenuSceneCounter, value); }
        }
        public static int ScoresSceneCounter
        {
            get { return PlayerPrefs.GetInt(Prefs.ScoresSceneCounter); }
            set { PlayerPrefs.SetInt(Prefs.ScoresSceneCounter, value); }
        }
    }
}
