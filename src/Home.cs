/*
 * Runs the title screen: on start it fills GameManager's cookies, prices, hat sprites and language
 * and prepares the ad library's cache, then it draws Play, Shop and settings buttons that load
 * their scenes.
 */
using UnityEngine;

public class Home : MonoBehaviour {
    public GUISkin guiSkin;
	
	public Vector2 playButtonScale;
	public Vector2 playButtonOffset;
	
	public Vector2 shopButtonScale;
	public Vector2 shopButtonOffset;
	
	public Vector2 configScale;
	public Vector2 configOffset;
	
	private string PlayButtonText;
	
	//rects
    Rect playButtonRect;
    Rect shopButtonRect;
    Rect configRect;

    void Start()
    {
        // Loading here fills GameManager.prices and sprites, which stay null until these calls
        // run.
        GameManager.LoadCookies();
        GameManager.LoadSprites();
		GameManager.LoadLanguage();
		
		//AdBuddiz
		AdBuddizBinding.SetAndroidPublisherKey ("YOUR_ADBUDDIZ_PUBLISHER_KEY");
		
		AdBuddizBinding.CacheAds ();
    }
	
	private void OnGUI () {
		//calculates button rects 
        playButtonRect = new Rect(Screen.width/3 / 2 * playButtonOffset.x, Screen.height/3 / 2 * playButtonOffset.y, Screen.height / playButtonScale.x, Screen.height / playButtonScale.y);
        shopButtonRect = new Rect(Screen.width/3 / 2 * shopButtonOffset.x, Screen.height/3 / 2 * shopButtonOffset.y, Screen.height/ shopButtonScale.x, Screen.height/ shopButtonScale.y);
        configRect = new Rect(Screen.width/3 / 2 * configOffset.x, Screen.height/3 / 2 * configOffset.y, Screen.height/ configScale.x, Screen.height/ configScale.y);
        
		// Language 1 selects the Portuguese label; every other value, including the default 2,
		// shows "Play".
		if(GameManager.language == 1)
			PlayButtonText = "Jogar";
		else
			PlayButtonText = "Play";
		//when clicked, go to respective screen
		if (GUI.Button(playButtonRect, PlayButtonText, guiSkin.FindStyle("CustomButton")))
        {
            Application.LoadLevel("SelectLv");
        }
        
        if (GUI.Button(shopButtonRect, string.Empty, guiSkin.FindStyle("Shop")))
        {
            Application.LoadLevel("Shop");
        }
		
		if (GUI.Button(configRect, string.Empty, guiSkin.FindStyle("Configurations")))
        {
            Application.LoadLevel("Language");
        }
	}
}
