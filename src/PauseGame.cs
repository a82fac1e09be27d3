/*
 * Draws a pause button that toggles the level between play and a pause menu, keeping the state in
 * the static GameManager.isPaused. Pausing hides the children of the "Joypad" object, shows those
 * of "Menu", and disables the joystick background, the rabbit's animator and behaviour, and every
 * cookie animator. Resuming turns them back on. While paused, the menu's Home, Level select and
 * Retry buttons are drawn.
 */
using UnityEngine;

public class PauseGame : MonoBehaviour {
	
	public Texture btnTexture;
	
	public GUISkin guiSkin;
	
	//buttons
	public Vector2 pauseButtonScale;
	public Vector2 pauseButtonOffset;
	
	public Vector2 HomeButtonOffset;
	public Vector2 HomeButtonScale;	
    
	public Vector2 SelectLvButtonOffset;
	public Vector2 SelectLvButtonScale;
	
	public Vector2 RefreshButtonOffset;
	public Vector2 RefreshButtonScale;
	
	private Rect pauseRect;
	
	//rects
    Rect homeRect;
    Rect selectLvRect;
    Rect refreshRect;
	
	void OnGUI()
	{
		pauseRect = new Rect(Screen.width/3 / 2 * pauseButtonOffset.x, Screen.height/3 / 2 * pauseButtonOffset.y, Screen.height / pauseButtonScale.x, Screen.height / pauseButtonScale.y);
		
		homeRect = new Rect(Screen.width/3 / 2 * HomeButtonOffset.x, Screen.height/3 / 2 * HomeButtonOffset.y, Screen.height / HomeButtonScale.x, Screen.height / HomeButtonScale.y);
        selectLvRect = new Rect(Screen.width/3 / 2 * SelectLvButtonOffset.x, Screen.height/3 / 2 * SelectLvButtonOffset.y, Screen.height/ SelectLvButtonScale.x, Screen.height/ SelectLvButtonScale.y);
        refreshRect = new Rect(Screen.width/3 / 2 * RefreshButtonOffset.x, Screen.height/3 / 2 * RefreshButtonOffset.y, Screen.height/ RefreshButtonScale.x, Screen.height/ RefreshButtonScale.y);
        
		//when clicked, go to respective screen
		if(GameManager.isPaused){
			//when clicked, go to respective screen
			if (GUI.Button(homeRect, string.Empty, guiSkin.FindStyle("Home")))
	        {
				GameManager.isPaused = false;
	            Application.LoadLevel("Home");
	        }
	        
	        if (GUI.Button(selectLvRect, string.Empty, guiSkin.FindStyle("SelectLevel")))
	        {
				GameManager.isPaused = false;
	            Application.LoadLevel("SelectLv");
	        }
	        
	        if (GUI.Button(refreshRect, string.Empty, guiSkin.FindStyle("Refresh")))
	        {
				GameManager.isPaused = false;
	            GameManager.Reset();
	        }
		}
		
		
		// The pause button is drawn in both states and acts as the resume button while paused.
		if(GUI.Button(pauseRect, btnTexture)){
			if(GameManager.isPaused){
				ShowChildsOf("Joypad", true);
				ShowChildsOf("Menu", false);
				
				GameObject.Find("VJR-Joystick Back").GetComponent<GUITexture>().enabled = true;
					
				GameObject.Find("Rabbit").GetComponent<Animator>().enabled = true;
				GameObject.Find("Rabbit").GetComponent<RabbitBehaviour>().enabled = true;

				// Only objects tagged "Cookie" that are active at this moment are found, as
				// FindGameObjectsWithTag skips inactive ones.
				foreach(GameObject cookie in GameObject.FindGameObjectsWithTag("Cookie")){
					cookie.GetComponent<Animator>().enabled = true;
				}
				
				GameManager.isPaused = false;
			}else{	
				ShowChildsOf("Joypad", false);
				ShowChildsOf("Menu", true);
				
				GameObject.Find("VJR-Joystick Back").GetComponent<GUITexture>().enabled = false;
					
				GameObject.Find("Rabbit").GetComponent<Animator>().enabled = false;
				GameObject.Find("Rabbit").GetComponent<RabbitBehaviour>().enabled = false;

				foreach(GameObject cookie in GameObject.FindGameObjectsWithTag("Cookie")){
					cookie.GetComponent<Animator>().enabled = false;
				}
				
				GameManager.isPaused = true;
			}
		}
	}
	
	/// <summary>
	/// Only direct children are toggled and the named parent stays active, which lets
	/// GameObject.Find reach it on the next toggle, since Find skips inactive objects.
	/// </summary>
	void ShowChildsOf(string element, bool show){
		//Make everything visible
		Transform childs = GameObject.Find(element).transform;
		foreach (Transform child in childs) {
	     	child.gameObject.SetActive(show);
	    }
	}
}
