using UnityEngine;

public class JoypadButton : MonoBehaviour {
  //value to recover current representation in the screen
  public Color activeColor;
  public Color inactiveColor;
  
  // texture to be selected
  public Texture2D texture;		
  
  // scales x and y
  public Vector2 scale;
  
  // offsets to put the component,
  public Vector2 offset;		
  
  //is left (if false, is right)
  public bool left;
  
  //clicked
  public bool clicked;	
  
  //use absolute scales
  public bool useAbsoluteScales;
  
  private bool gotPosition;
  private GUITexture guiButtonTexture;
  
  //Joypad input
  private int fingerID;
  private Rect joystickRect;	
  /// <summary>
  /// Returns to the idle look and forgets the tracked finger, so a new touch has to begin inside
  /// the rect.
  /// </summary>
  private void ResetJoystick()
  {
      // Release the finger control and set the joystick back to the default position
      guiButtonTexture.color = inactiveColor;
	  clicked = false;
      gotPosition = false;
      fingerID = -1;
  }
  
  //search for the screen touch
  void GetPosition() {
      // Only a touch that begins inside the rect takes the button, and fingerID keeps that touch.
      foreach(Touch touch in Input.touches) {
          fingerID = touch.fingerId;
          // The finger ID is also used as a GetTouch index, so IDs outside 0 to touchCount minus 1
          // are skipped.
          if(fingerID >= 0 && fingerID < Input.touchCount) {
              if(Input.GetTouch(fingerID).position.x > joystickRect.xMin &&
                  Input.GetTouch(fingerID).position.x < joystickRect.xMax &&
                  Input.GetTouch(fingerID).position.y > joystickRect.yMin &&
                  Input.GetTouch(fingerID).position.y < joystickRect.yMax &&
                  Input.GetTouch(fingerID).phase.Equals(TouchPhase.Began))
              {
                  // set texture with some offset to see it on the screen like with two size textures
				  guiButtonTexture.texture = texture;
                  guiButtonTexture.color = activeColor;
                  gotPosition = true;
                  break;
              }
          }
      }
  } 

  void Awake () {
	  //hide, use no scale and put image
      transform.localScale = new Vector3(0, 0, 0);
      transform.position = new Vector3(0, 0, 2);
      guiButtonTexture = gameObject.AddComponent("GUITexture") as GUITexture;

      // set actual texture
      guiButtonTexture.texture = texture;
      guiButtonTexture.color = inactiveColor;
      
      //joyid
      fingerID = -1;
      gotPosition = false;
	  
	  //loads the right scale convertion rates
	  float width;
	  float height;
	  if(useAbsoluteScales) {
		width = scale.x;
		height = scale.y;
	  }
	  else {
		// Without absolute scales the button is a fifth of the screen height square, e.g. 144
		// pixels at height 720.
		width = Screen.height / 5;
		height = Screen.height / 5;
	  }

	  // Left buttons are placed from the left edge; right buttons reflect the same offset from the
	  // right edge.
	  if(left) joystickRect = new Rect((Screen.width/3 / 2 - guiButtonTexture.pixelInset.width / 2) * offset.x, (Screen.height/3 / 2 - guiButtonTexture.pixelInset.height / 2) * offset.y, width, height);
	  else joystickRect = new Rect((Screen.width - (Screen.width/3 / 2 - guiButtonTexture.pixelInset.width / 2) * offset.x), (Screen.height/3 / 2 - guiButtonTexture.pixelInset.height / 2) * offset.y, width, height);
  }
  void Update () {
      // Check if the currently tracked finger (if any) is still down.
      // If not, then release the joystick
      if(fingerID > -1 && fingerID >= Input.touchCount)
      {
          ResetJoystick();
      }
      
      // If we have no position and there is enough fingers to search for the joystick
      if(Input.touchCount > 0 && !gotPosition) GetPosition ();
	  
	  // clicked stays true while the tracked finger is down and is only cleared by ResetJoystick.
	  if(Input.touchCount > 0 && fingerID > -1 && fingerID < Input.touchCount && gotPosition) {
		foreach(Touch touch in Input.touches) {
			if(touch.fingerId.Equals(fingerID)) clicked = true;
		}
      }

      // Update joystick graphic if the finger is still on the screen
      if(gotPosition && Input.touchCount > 0 && fingerID > -1 && 
          fingerID < Input.touchCount)
      {
          if(Input.GetTouch(fingerID).phase.Equals(TouchPhase.Ended) ||
              Input.GetTouch(fingerID).phase.Equals(TouchPhase.Canceled))
          {
              ResetJoystick();
          }
      }
      
	  // Why? because there are two cameras in screen, one normal other GUICamera. So need to
	  // to normalize in a way both stay correct in the screen
	  guiButtonTexture.pixelInset = joystickRect;
  }
}
