/*
 * Applies the saved music setting as a global mute through AudioListener.volume and keeps the
 * sound button sprites on the options and pause screens in step with it. It also plays the correct
 * and wrong selection clips through one shared AudioSource. ToggleSound flips the saved setting,
 * reapplies volume and sprites, and logs analytics events.
 */
using UnityEngine;
using System.Collections.Generic;

public class SoundManager : MonoBehaviour 
{

	public static SoundManager instance;

	/// <summary>
	/// Static, so every SoundManager shares the source created by the first one to run Start.
	/// </summary>
	static AudioSource audioSource;

	public AudioClip correctObjectSound;
	public AudioClip wrongObjectSound;
  
	public UISprite soundButtonSprite_OptionScene;
	public UISprite soundButtonSprite_PauseScene;

	void Awake()
	{
	
	}

	// Use this for initialization
	void Start () 
	{
		// Only the first instance creates the AudioSource; later ones still apply the volume and
		// update their own sprite fields.
		if(instance == null)
		{
			instance = this;

			audioSource = gameObject.AddComponent<AudioSource>();
			audioSource.playOnAwake = false;
		}

		AudioListener.volume = (PlayerPrefsManager.GetMusicStatus() ? 1 : 0);

		soundButtonSprite_OptionScene.spriteName = (AudioListener.volume == 0f ? "Button_soundoff" : "Button_soundon");
		soundButtonSprite_PauseScene.spriteName = (AudioListener.volume == 0f ? "Button_soundoff" : "Button_soundon");
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}


    public void ToggleSound()
    {
        if (PlayerPrefsManager.GetMusicStatus())
        {
            FlurryManager.LogEvent("Sound Off");
            PlayerPrefsManager.SetMusicStatus(false);
        }
        else
        {
            Dictionary<string, string> eventParams = new Dictionary<string, string>();
            if (Application.loadedLevelName == "Level Select")
            {
                eventParams.Add("Source", "Settings");
            }
            else
            {
                eventParams.Add("Source", "Game Pause Screen");
            }
            FlurryManager.LogEvent("Sound On", eventParams);
            PlayerPrefsManager.SetMusicStatus(true);
        }

        // Volume here is always exactly 0 or 1, so the equality checks on the sprite lines are
        // exact.
        AudioListener.volume = (PlayerPrefsManager.GetMusicStatus() ? 1 : 0);

        soundButtonSprite_OptionScene.spriteName = (AudioListener.volume == 0f ? "Button_soundoff" : "Button_soundon");
        soundButtonSprite_PauseScene.spriteName = (AudioListener.volume == 0f ? "Button_soundoff" : "Button_soundon");
        // This logs the new state after the branch above has already logged, so each toggle calls
        // LogEvent twice.
        FlurryLogEvent();
    }

	public void OnCorrectObjectSelect()
	{
		audioSource.PlayOneShot(correctObjectSound);
	}

	public void OnWrongObjectSelect()
	{
		audioSource.PlayOneShot(wrongObjectSound);
	}
    
   
    public void FlurryLogEvent()
    {
        string source = (Application.loadedLevelName == "Level Select" ? "Settings" : "Game Pause Screen");
        string value = (AudioListener.volume == 1f ? "On" : "Off");

        Dictionary<string, string> eventParams = new Dictionary<string, string>();
        eventParams.Add("Source", source);
        FlurryManager.LogEvent("Sound " + value, eventParams);
    }
}
