/*
 * Each frame, moves the cursor object to the hovered node or to the mouse position snapped to a
 * 4-unit grid, and shows that position in a text label. Pending links and node creation read their
 * position from this cursor object.
 */
using UnityEngine;
using UnityEngine.UI;

public class CursorBehaviour : MonoBehaviour 
{

	GameObject cursor;
	Text cursorPositionText;
	NodeFactory nodeFactory;

	public string cursorPosition ;

	private void Start()
	{
		cursor = GameObject.Find ("cursor"); 
		nodeFactory = GameObject.Find("Nodes").GetComponent<NodeFactory>();
		cursorPositionText = GameObject.Find("CursorPositionText").GetComponent<Text>(); 
	}
	
	private void Update()
	{
		Vector3 newCursorPosition = _SnapMousePosition();

		cursor.transform.position = newCursorPosition;
		cursorPosition = "Cursor Position: " + newCursorPosition.ToString();
		cursorPositionText.text = cursorPosition; 

	}

	private Vector3 _SnapMousePosition()
	{
		Vector3 newPosition;

		float snapMin = 4;

		GameObject node = nodeFactory.CheckTouchingNode();

		if(node == null)
		{
			Vector3 thisPosition = CaucauCommon.GetMousePosition();
			
			newPosition = thisPosition;
			newPosition.z = 1;

			// Rounds to the nearest multiple of 4: an x of 5.9 gives 4 and an x of 6.1 gives 8.
			newPosition.y = Mathf.Round(newPosition.y / snapMin) * snapMin;
			newPosition.x = Mathf.Round(newPosition.x / snapMin) * snapMin;

		}else
		{
			newPosition = node.transform.position;

		}

		return newPosition;

	}

}
