/*
 * Shows the game-over screen. On load it randomly shows an interstitial or a rewarded video ad,
 * then each GUI pass draws Home, Level select and Retry buttons that load scenes or reload the
 * current level through GameManager.Reset.
 */
using UnityEngine;

public class GameOver : MonoBehaviour {
	//skin
    public GUISkin guiSkin;
	
	//buttons
	public Vector2 HomeButtonOffset;
	public Vector2 HomeButtonScale;	
    
	public Vector2 SelectLvButtonOffset;
	public Vector2 SelectLvButtonScale;
	
	public Vector2 RefreshButtonOffset;
	public Vector2 RefreshButtonScale;	
	
	//rects
    Rect homeRect;
    Rect selectLvRect;
    Rect refreshRect;

	private void Awake () {
		System.Random random = new System.Random();
		// Next(1, 100) excludes 100, so values 51 to 99 show the interstitial and 1 to 50 the
		// video.
		long randomNum = random.Next(1, 100);
		Debug.Log(randomNum);
		if(randomNum > 50) ShowAd();
		else ShowAdVideo();
	}
	
	private void ShowAd(){
		AdBuddizBinding.ShowAd();
	}
	
	private void ShowAdVideo(){
		AdBuddizBinding.RewardedVideo.Show();
	}

	private void Update () {
		//back key
        if(Input.GetKey(KeyCode.Escape)) 
            Application.LoadLevel("SelectLv");
	}
	
	private void OnGUI () {
		//calculates button rects 
        homeRect = new Rect(Screen.width/3 / 2 * HomeButtonOffset.x, Screen.height/3 / 2 * HomeButtonOffset.y, Screen.height / HomeButtonScale.x, Screen.height / HomeButtonScale.y);
        selectLvRect = new Rect(Screen.width/3 / 2 * SelectLvButtonOffset.x, Screen.height/3 / 2 * SelectLvButtonOffset.y, Screen.height/ SelectLvButtonScale.x, Screen.height/ SelectLvButtonScale.y);
        refreshRect = new Rect(Screen.width/3 / 2 * RefreshButtonOffset.x, Screen.height/3 / 2 * RefreshButtonOffset.y, Screen.height/ RefreshButtonScale.x, Screen.height/ RefreshButtonScale.y);
        
		//when clicked, go to respective screen
		if (GUI.Button(homeRect, string.Empty, guiSkin.FindStyle("Home")))
        {
            Application.LoadLevel("Home");
        }
        
        if (GUI.Button(selectLvRect, string.Empty, guiSkin.FindStyle("SelectLevel")))
        {
            Application.LoadLevel("SelectLv");
        }
        
        if (GUI.Button(refreshRect, string.Empty, guiSkin.FindStyle("Refresh")))
        {
            GameManager.Reset();
        }	
	}
}
