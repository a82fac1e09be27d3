/*
 * Fills in the level-complete screen from the results GameManager holds for the last level. It
 * reveals one egg sprite per collected egg and shows the cookie count, a two-digit level number
 * and localized captions. Its buttons advance to the next level, return to level select or replay
 * the current level.
 */
using UnityEngine;

public class LevelFeedback : MonoBehaviour {
	//skin
    public GUISkin guiSkin;
	
	//buttons
	public Vector2 nextButtonOffset;
	public Vector2 nextButtonScale;	
    
	public Vector2 SelectLvButtonOffset;
	public Vector2 SelectLvButtonScale;
	
	public Vector2 RefreshButtonOffset;
	public Vector2 RefreshButtonScale;	
	
	//rects
    Rect nextRect;
    Rect selectLvRect;
    Rect refreshRect;

	private void Awake () {
		// Eggs count from 1, so 2 eggs enable egg1 and egg2 and 0 enables none. Every egg object
		// up to that count must exist in the scene, since Find returns null otherwise.
		for (int i = 1; i <= GameManager.lastLevelEggs; ++i)
        {
            GameObject.Find("egg" + i.ToString()).GetComponent<SpriteRenderer>().enabled = true;
        }
		
        GameObject.Find("cookiesNumberText").GetComponent<TextMesh>().text = GameManager.lastLevelCookies.ToString();
        
        string levelNumberString;
        // Pads single digits, so level 7 shows "07" and level 12 shows "12".
        if (GameManager.GetCurrentLevel() < 10)
        {
            levelNumberString = "0" + GameManager.GetCurrentLevel().ToString();
        }
        else
        {
            levelNumberString = GameManager.GetCurrentLevel().ToString();
        }
        GameObject.Find("LevelNumberText").GetComponent<TextMesh>().text = levelNumberString;
		
		if(GameManager.language == 1)
		{
			GameObject.Find ("LevelText").GetComponent<TextMesh>().text = "Nível";
			GameObject.Find ("CompletedText").GetComponent<TextMesh>().text = "Completo";
		}
		else
		{
			GameObject.Find ("LevelText").GetComponent<TextMesh>().text = "Level";
			GameObject.Find ("CompletedText").GetComponent<TextMesh>().text = "Completed";
		}
	}
	
	private void OnGUI () {
		//calculates button rects 
        nextRect = new Rect(Screen.width/3 / 2 * nextButtonOffset.x, Screen.height/3 / 2 * nextButtonOffset.y, Screen.height / nextButtonScale.x, Screen.height / nextButtonScale.y);
        selectLvRect = new Rect(Screen.width/3 / 2 * SelectLvButtonOffset.x, Screen.height/3 / 2 * SelectLvButtonOffset.y, Screen.height/ SelectLvButtonScale.x, Screen.height/ SelectLvButtonScale.y);
        refreshRect = new Rect(Screen.width/3 / 2 * RefreshButtonOffset.x, Screen.height/3 / 2 * RefreshButtonOffset.y, Screen.height/ RefreshButtonScale.x, Screen.height/ RefreshButtonScale.y);
        
		//when clicked, go to respective screen
		if (GUI.Button(nextRect, string.Empty, guiSkin.FindStyle("Next")))
        {
            // The level is raised before Reset because Reset loads the scene named from the
            // current level: level 4 becomes 5 and "Level5" loads.
            GameManager.SetCurrentLevel(GameManager.GetCurrentLevel() + 1);
            GameManager.Reset();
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
