/*
 * Binds the settings window's sliders and toggle to stored Settings values. Start writes defaults
 * for missing keys, copies stored values into the controls, and only then sets
 * SliderInitFinnished, so change callbacks raised by that copy do not overwrite stored values.
 * Afterwards each slider callback writes its value back, and the music callback also sets the main
 * camera's audio volume. Hiding the window flushes PlayerPrefs to disk.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.Helper;

public class SettingsController : MonoBehaviour {

	public Slider MusicSlider;
	public Slider SoundSlider;
	public Slider AimSensitivitySlider;
    public Toggle AreJoysticksSwitchedToggle;

	public AudioSource MusicSource;
	public FPSInputController FpsInputController;
	public GameObject Window;
	
    /// <summary>
    /// Stays false until Start has loaded saved values, so slider callbacks before then store
    /// nothing.
    /// </summary>
    public bool SliderInitFinnished = false;
	void Start () 
	{
		SetDefaults();
		MusicSlider.value = Settings.MusicVolume;
		SoundSlider.value = Settings.SoundVolume;
        AimSensitivitySlider.value = Settings.AimMultiplier;
        AreJoysticksSwitchedToggle.isOn = Settings.AreJoysticksSwitched;
        SliderInitFinnished = true;
		MusicSource = Camera.main.GetComponent<AudioSource>();
		// Music volume is set on the source directly, so the AudioListener volume does not scale
		// it.
		MusicSource.ignoreListenerVolume = true;
		// Applies the loaded music value to the source now that the guard is open.
		MusicSliderChanged();
        
	}
	void SetDefaults()
	{
		if (!PlayerPrefs.HasKey(Prefs.AimMultiplier))
		{
			Settings.AimMultiplier = 0.5f;
		}
		if(!PlayerPrefs.HasKey(Prefs.MusicVolume))
		{
			Settings.MusicVolume = 0.5f;
		}
		if(!PlayerPrefs.HasKey(Prefs.SoundVolume))
		{
			Settings.SoundVolume = 0.5f;
		}
		if(!PlayerPrefs.HasKey(Prefs.AreJoysticksSwitched))
		{
			Settings.AreJoysticksSwitched = false;
		}
	}
	
	
	public void UpdateAimSensitivity()
	{
		if(SliderInitFinnished)
		{
            Settings.AimMultiplier = AimSensitivitySlider.value;
		}
	}

	public void SoundSliderChanged()
	{
		if(SliderInitFinnished)
		{
			Settings.SoundVolume = SoundSlider.value;
		}		
	}

	public void MusicSliderChanged()
	{

        if (SliderInitFinnished)
        {
            Settings.MusicVolume = MusicSlider.value;
            if (MusicSource)
            {
                MusicSource.volume = MusicSlider.value;
            }
        }
	}
	
    
    public void SwitchJoysticksPosition(Toggle toggle)
    {
        Settings.AreJoysticksSwitched = toggle.isOn;
    }

    public void ShowWindow()
    {
        Window.SetActive(true);
    }

    public void HideWindow()
    {
       
        Window.SetActive(false);

        PlayerPrefs.Save();
        Debug.Log("Saved" + Settings.MusicVolume);
    }
}
