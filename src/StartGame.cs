/*
 * Intro screen. It shows the story text in the loaded language and offers a Play button that
 * starts level 1.
 */
using UnityEngine;

public class StartGame : MonoBehaviour {
	private string msg;
	public GUISkin guiSkin;
	public Vector2 PlayOffset;
	public Vector2 PlayScale;
	Rect PlayRect;
	
	void Start () {
	GameManager.LoadLanguage();
	// Language 1 chooses the Portuguese text; any other value shows English.
	if (GameManager.language == 1)
	{
		msg = "Os macacos roubaram todo nosso estoque de\novos da páscoa, você foi o escolhido para\nrecuperá-los. Corra floresta adentro e tente\nrecuperar o máximo de ovos possíveis.\nMas se lembre: atire cenouras nos macacos\nladrões e cuidado com as bananas.";
	}
	else
	{
		msg = "The monkeys stole all our stock of Easter eggs,\nyou have been chosen to retrieve them.\nRun into the forest and try to recover as much\npossible eggs.\nBut remember: shoot carrots on the thieves\nmonkeys and care with bananas.";
	}
	// Needs a scene object named Text with a TextMesh.
	GameObject.Find("Text").GetComponent<TextMesh>().text = msg;
	}

	void OnGUI ()
	{	
		// Uses the same sixth-of-screen offsets and height-based sizing as the level-select
		// buttons.
		PlayRect = new Rect((Screen.width/3)/2*PlayOffset.x, (Screen.height/3)/2*PlayOffset.y, 
							Screen.height/PlayScale.x, Screen.height/PlayScale.y);
		if (GUI.Button(PlayRect, string.Empty, guiSkin.FindStyle("Play")))
		{
			// Play clears the pause flag and selects level 1 before GameManager.Reset.
			GameManager.isPaused = false;
			GameManager.SetCurrentLevel(1);
			GameManager.Reset();
		}
	}
}
