// Stand-in for Unity's engine (UnityEngine): 2D bodies and joints as plain data. There is no physics
// solver: nothing moves, and a joint's reactionForce is what the start reports, zero until then.
namespace UnityEngine;

public enum RigidbodyConstraints2D
{
	None = 0,
	FreezeAll = 7
}

public class Rigidbody2D : Component
{
	public RigidbodyConstraints2D constraints;
}

public class DistanceJoint2D : Component
{
	public Rigidbody2D connectedBody;
	public bool enableCollision;
	public bool autoConfigureDistance;
	public bool maxDistanceOnly;
	/// <summary>
	/// A writable field here; in Unity the solver computes it and it is read-only.
	/// </summary>
	public Vector2 reactionForce;
}
