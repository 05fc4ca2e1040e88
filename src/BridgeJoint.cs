/*
 * Adds a DistanceJoint2D that holds its connected body at the separation measured when linked,
 * like a rigid bar whose two ends don't collide.
 */
using UnityEngine;

public class BridgeJoint : MonoBehaviour {

	public static DistanceJoint2D CreateBridgeJoint(GameObject thisGameObject)
	{
		DistanceJoint2D thisRigidJoint = thisGameObject.AddComponent<DistanceJoint2D> ();
		thisRigidJoint.enableCollision = false;
		thisRigidJoint.autoConfigureDistance = true;
		thisRigidJoint.maxDistanceOnly = false;
		
		return thisRigidJoint;
	}

}
