// Stand-in for EasyTouch: while the host's finger is down the scene's EasyTouch raises On_TouchDown
// every frame, and On_TouchUp once on release. Press and Lift are the stand-in's own, the host's
// part. Only the members that src/ calls.
using UnityEngine;

public class Gesture
{
	public Vector2 position;
}

public class EasyTouch : MonoBehaviour
{
	public delegate void TouchDownHandler(Gesture gesture);
	public delegate void TouchUpHandler(Gesture gesture);
	public static event TouchDownHandler On_TouchDown;
	public static event TouchUpHandler On_TouchUp;

	static bool down, released;
	static Vector2 position;

	// Puts the finger down at a point on the screen, in pixels.
	public static void Press(Vector2 screenPosition)
	{
		down = true;
		position = screenPosition;
	}

	public static void Lift()
	{
		released = down;
		down = false;
	}

	internal static void Reset()
	{
		down = released = false;
	}

	void Update()
	{
		if (down) On_TouchDown?.Invoke(new Gesture { position = position });
		else if (released)
		{
			released = false;
			On_TouchUp?.Invoke(new Gesture { position = position });
		}
	}
}
