/*
 * Static helpers for the cursor's world position, link length limits, the GUI corner test and
 * joint checks between two nodes.
 */
using System;
using UnityEngine;

public static class CaucauCommon
{
	public static void ChangeSpriteLocation(float x, float y, Transform transform)
	{
		Vector3 newPosition = new Vector3 (x, y, 0);
		transform.position = newPosition;
	}

	private static bool _CheckJointConnection(NodeBehaviour nodeBehaviour, GameObject node)
	{
		DistanceJoint2D[] thisRigidJoints = nodeBehaviour.FindDistanceJoints ();
		
		foreach (var thisRigidJoint in thisRigidJoints) 
		{
			if(thisRigidJoint.connectedBody != null && thisRigidJoint.connectedBody.gameObject == node)
			{
				return true;
			}
		}
		
		return false;
	}

	/// <summary>
	/// Returns false only when each node holds a joint connected to the other; a one-way connection
	/// or no connection gives true.
	/// </summary>
	public static bool NoJointExists(NodeBehaviour nodeABehaviour, NodeBehaviour nodeBBehaviour, GameObject nodeA, GameObject nodeB)
	{
		bool aConnectedToB = _CheckJointConnection(nodeABehaviour, nodeB);
		bool bConnectedToA = _CheckJointConnection(nodeBBehaviour, nodeA);
		
		bool aConnectedToBAndViceVersa = aConnectedToB && bConnectedToA;
		
		return !aConnectedToBAndViceVersa;
	}

	public static Vector3 GetMousePosition()
	{
		// The result sits at the camera's depth, so z is reset to put the point on the 2D plane.
		Vector3 thisPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		thisPosition.z = 0;
		return thisPosition;
	}

	public static bool IsTooFar(Vector3[] positions)
	{
		if (positions.Length != 2) {
			throw new System.ApplicationException(string.Format("wrong position vector length {0}",positions.Length));
		}
		
		
		// Plain Euclidean distance: (0,0) and (9,12) give 15, which is not too far because the
		// test is strictly greater than 15.
		float distance = Mathf.Sqrt(
			(float)Math.Pow((positions[0].x - positions[positions.Length-1].x),2)
			+ (float)Math.Pow((positions[0].y - positions[positions.Length-1].y),2)
			);
		
		bool tooFar = distance > CauCauConfiguration.maxLinkLength;
		
		return tooFar;
	}

	public static bool IsTouchingGUI(Vector3 cursorPosition)
	{
		// True only where x is above 25 and y is above 4; node creation ignores clicks there.
		return cursorPosition.x > CauCauConfiguration.uiX && cursorPosition.y > CauCauConfiguration.uiY; 
	}

		
}
