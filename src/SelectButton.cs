/*
 * Draws one level-select entry in immediate-mode GUI: a score image for the level's stored egg
 * count, then a numbered button if the level is unlocked or a locked image if not. All rectangles
 * are rebuilt each OnGUI from the screen size, so the layout follows the resolution.
 */
using UnityEngine;

public class SelectButton : MonoBehaviour
{
	public int level = 0;
	public Texture2D score0Texture;
	public Texture2D score1Texture;
	public Texture2D score2Texture;
	public Texture2D score3Texture;
	
	public Vector2 buttonOffset;
	public Vector2 buttonScale;
	
	public Vector2 scoreOffset;
	public Vector2 scoreScale;
	
	public Vector2 groupScale;
	public Vector2 groupOffset;
	
	GameObject scoreOBJ1;
	
	Rect buttonRect;
	Rect scoreRect;
	Rect groupRect;
	public GUISkin guiSkin;
	
	void OnGUI()
	{
		// Offsets step in sixths of the screen using integer division (1920/3/2 = 320). Sizes
		// divide the screen height on both axes, so a height of 1080 with scale (4,4) gives
		// 270×270.
		groupRect = new Rect((Screen.width/3)/2*groupOffset.x, (Screen.height/3)/2*groupOffset.y, 
							 Screen.height/groupScale.x, Screen.height/groupScale.y);
		
		buttonRect = new Rect((Screen.width/3)/2*buttonOffset.x, (Screen.height/3)/2*buttonOffset.y, 
							  Screen.height/buttonScale.x, Screen.height/buttonScale.y);
		
		scoreRect = new Rect((Screen.width/3)/2*scoreOffset.x, (Screen.height/3)/2*scoreOffset.y, 
							  Screen.height/scoreScale.x, Screen.height/scoreScale.y);
		
		// The button and score rectangles are placed relative to the group's origin.
		GUI.BeginGroup(groupRect);
		// An egg count outside 0–3 draws no score image.
		switch (GameManager.GetLevelEggsNumber(level))
			{
			case 0:
					GUI.DrawTexture(scoreRect, score0Texture);									
					break;
			case 1:
					GUI.DrawTexture(scoreRect, score1Texture);
					break;
			case 2:				
					GUI.DrawTexture(scoreRect, score2Texture);
					break;
			case 3:
					GUI.DrawTexture(scoreRect, score3Texture);										
					break;
			}
		if (GameManager.isUnlocked(level))
		{
			if (GUI.Button(buttonRect, level.ToString(), guiSkin.FindStyle("SelectLevel")))
			{	
				// Level 1 opens the StartLevel intro scene; other levels set the current level and
				// call GameManager.Reset.
				if (level == 1)
				{
					Application.LoadLevel("StartLevel");
				}
				else
				{
					GameManager.SetCurrentLevel(level);
					GameManager.Reset();
				}	
			}
		}
		else
		{
			GUI.DrawTexture(buttonRect, guiSkin.FindStyle("SelectLevelBlocked").normal.background);			
		}
		GUI.EndGroup();
	}
}
