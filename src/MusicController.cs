/*
 * Keeps one music player alive across scene loads and drives its AudioSource from
 * GameManager.musicOn, with a GUI toggle that mutes or unmutes and saves the choice. Scenes whose
 * name contains "Level" get gameMusic and all others get homeMusic, and this choice is reapplied
 * after each scene load.
 */
using UnityEngine;

public class MusicController : MonoBehaviour {
	
	public GUISkin guiSkin;
	
	public Vector2 musicButtonScale;
	public Vector2 musicButtonOffset;
	
	public AudioClip gameMusic;
	public AudioClip homeMusic;
	
	private Rect musicButtonRect;
	
	static MusicController instance;
	
	void Awake () 
	{
	  // A copy that arrives with a reloaded scene destroys itself and returns before touching the
	  // music, so only the first instance survives.
	  if (instance != null && instance != this) {
		Destroy (gameObject);
		return;
	  } else {
		instance = this;
	  }
		
		GameManager.LoadMusicState();
		
		if(GameManager.musicOn)
			Demute ();
		else
			Mute ();
		
		DontDestroyOnLoad (gameObject);
	}
	
	void OnGUI () {
		//calculates button rects 
        musicButtonRect = new Rect(Screen.width/3 / 2 * musicButtonOffset.x, Screen.height/3 / 2 * musicButtonOffset.y, Screen.height / musicButtonScale.x, Screen.height / musicButtonScale.y);
        
        if(GameManager.musicOn)
		{
			if (GUI.Button(musicButtonRect, string.Empty, guiSkin.FindStyle("MusicButtonOn")))
			{
				Mute ();
				GameManager.musicOn = false;
				GameManager.SaveMusicState();
			}
		}
		else
		{
			if (GUI.Button(musicButtonRect, string.Empty, guiSkin.FindStyle("MusicButtonOff")))
			{
				Demute ();
				GameManager.musicOn = true;
				GameManager.SaveMusicState();
			}
		}
	}
	
	void OnApplicationQuit ()
	{
		instance = null;
	}
	
	void OnLevelWasLoaded (int level) {
		if(GameManager.musicOn)
			Demute ();
		else
			Mute ();
	}
	
	bool IsLevel() {
		// A scene such as "Level3" matches, while "SelectLv" and "Home" do not.
		if(Application.loadedLevelName.Contains("Level")) 
			return true;
		return false;
	}
	
	void Mute() {
		// Muting only silences the source; it does not stop playback.
		instance.GetComponent<AudioSource>().mute = true;
	}
	
	void Demute() {
		if(IsLevel() ) {
			instance.GetComponent<AudioSource>().clip = gameMusic;
			instance.GetComponent<AudioSource>().mute = false;
		}
		else {
			instance.GetComponent<AudioSource>().clip = homeMusic;
			instance.GetComponent<AudioSource>().mute = false;
		}
		
		// repes audio if don't is playing
		if(!instance.audio.isPlaying)
			instance.audio.Play ();
	}
}
