// Replacement of the on-screen joystick script. It sits on "VJR-Joystick Back": a touch inside that
// object's GUITexture gives the stick's deflection, -1 to 1 on each axis from the texture's centre.
using UnityEngine;

public class VirtualJoystickRegion : MonoBehaviour
{
	public static Vector2 VJRnormals;

	void Update()
	{
		Rect region = GetComponent<GUITexture>().pixelInset;
		VJRnormals = new Vector2();
		foreach (Touch touch in Input.touches)
		{
			if (region.Contains(touch.position))
			{
				VJRnormals = new Vector2((touch.position.x - region.x) / region.width * 2 - 1,
					(touch.position.y - region.y) / region.height * 2 - 1);
			}
		}
	}
}
