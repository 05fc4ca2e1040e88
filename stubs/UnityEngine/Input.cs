// Stand-in for Unity's engine (UnityEngine): the mouse as the start sets it for each frame,
// and a camera whose screen and world are one to one.
namespace UnityEngine;

public static class Input
{
	public static Vector3 mousePosition;
	public static bool[] mouseButtonsDown = new bool[3];

	public static bool GetMouseButtonDown(int button)
	{
		return mouseButtonsDown[button];
	}
}

public class Camera
{
	public static Camera main { get; } = new Camera();

	public Vector3 ScreenToWorldPoint(Vector3 position)
	{
		// Returns the point unchanged, unlike Unity's camera, which maps screen pixels through its
		// projection.
		return position;
	}
}
