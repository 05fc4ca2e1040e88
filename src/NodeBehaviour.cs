/*
 * Per-node component: it flags mouse hover and enlarges the node, switches the sprite between the
 * selected and original colors, and manages the node's DistanceJoint2D components. A joint with no
 * connected body is the one waiting to become the start of the next link.
 */
using System;
using UnityEngine;

public class NodeBehaviour : MonoBehaviour 
{
	private float originalScale;
	private float selectedScale;
	private Color thisNodeColor;

	private float scaleNodeOnSelect = CauCauConfiguration.scaleNodeOnSelect;

	private Color selectedColor = CauCauConfiguration.selectedColor;
	private Color originalColor = CauCauConfiguration.originalColor;

	public bool isTouchingThisNode { get; set; }
	 

	/// <summary>
	/// Unity calls these on hover over the node's collider; NodeFactory reads the flag to find the
	/// hovered node.
	/// </summary>
	private void OnMouseEnter()
	{
		isTouchingThisNode = true;
		gameObject.transform.localScale = new Vector3 (selectedScale, selectedScale, 1);
	}

	private void OnMouseExit()
	{
		isTouchingThisNode = false;
		gameObject.transform.localScale = new Vector3 (originalScale, originalScale, 1);
	}

	public void InitialiseNode()
	{
		GameObject cursor = GameObject.Find ("cursor");

		// The base scale comes from the cursor object, not from this node; a cursor scale of 0.5
		// gives a hover scale of 0.6.
		originalScale = cursor.transform.localScale.x;

		isTouchingThisNode = false;

		selectedScale = originalScale * scaleNodeOnSelect ;
		thisNodeColor = originalColor;
	}

	private void Start () 
	{
		InitialiseNode();
	}

	private void _changeNodeColor(Color newColor)
	{
		SpriteRenderer spriteRenderer = gameObject.GetComponent<SpriteRenderer> ();
		spriteRenderer.color = newColor;
	}

	public DistanceJoint2D AddRigidJoint()
	{
		// Reuses a waiting joint, so selecting the same node again doesn't pile up unconnected
		// joints.
		DistanceJoint2D thisRigidJoint = _GetDisconnectedJoint ();

		if (thisRigidJoint == null) 
		{
		 	thisRigidJoint = BridgeJoint.CreateBridgeJoint(gameObject);
		}

		return thisRigidJoint;
	}
		
	public void AssignAnchor(GameObject anchor, DistanceJoint2D joint)
	{
		Rigidbody2D nodeAnchorRigidBody = anchor.GetComponent<Rigidbody2D>();
		joint.connectedBody = nodeAnchorRigidBody;
	}
	
	public DistanceJoint2D[] FindDistanceJoints()
	{
		DistanceJoint2D[] thisRigidJoints = gameObject.GetComponents<DistanceJoint2D>();
		
		return thisRigidJoints;
	}
	
	private DistanceJoint2D _GetDisconnectedJoint()
	{
		DistanceJoint2D[] thisRigidJoints = FindDistanceJoints ();
		
		foreach (var thisRigidJoint in thisRigidJoints) {
			if(thisRigidJoint.connectedBody == null)
			{
				return thisRigidJoint;
			}
		}
		
		return null;
	}
	
	public void RemoveRigidJoint(DistanceJoint2D joint)
	{
		if (joint == null) 
		{
			throw new System.ApplicationException("No empty joint in RemoveRigidJoint");
		}

		// Object.Destroy removes the joint at the end of the frame, not at once.
		UnityEngine.Object.Destroy (joint);
	}
	
	public void RemoveDisconnectedJoint()
	{
		// With no waiting joint, this passes null and RemoveRigidJoint throws.
		DistanceJoint2D emptyJoint = _GetDisconnectedJoint ();
		
		RemoveRigidJoint (emptyJoint);
	}

	public void ReturnToOriginalColor()
	{
		_changeNodeColor (thisNodeColor);
	}

	public void ChangeColorToSelected()
	{
		_changeNodeColor (selectedColor);
	}
}
