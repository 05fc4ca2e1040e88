/*
 * Draws each link between two nodes and turns its joint's reaction force into a signed number used
 * for coloring. A LinkObject starts out pending, with its far end following the cursor object.
 * FixLink pins it to a second node, and only then does GetForce build a Force from the joint and
 * both node transforms. Force projects the force using the link's angle, picks the axis with the
 * larger projection, and signs the magnitude by comparing the force with the link's direction on
 * that axis.
 */
using System;
using UnityEngine;

	public class Link : MonoBehaviour 
	{
		class Force
		{
			Vector2 force;
			Transform firstNodeTransform;
			Transform lastNodeTransform;

			public Force(Vector2 force, Transform firstNodeTransform, Transform lastNodeTransform)
			{
				this.force = force;
				this.firstNodeTransform = firstNodeTransform;
				this.lastNodeTransform = lastNodeTransform;
			}

			/// <summary>
			/// Ties go to "y", since only a strictly larger x projection picks "x".
			/// </summary>
			private string _GetDominantVector(float xForceProj, float yForceProj)
			{
				string dominantVector = "y";
				
				if(Mathf.Abs(xForceProj) > Mathf.Abs(yForceProj))
				{
					dominantVector = "x";
				}

				return dominantVector;
			}

			private float _CalculateXForceProj(float alphaAngle)
			{
				float xForceProj = Mathf.Cos(alphaAngle) * force.x;
				return xForceProj;
			}
			private float _CalculateYForceProj(float alphaAngle)
			{
				float yForceProj = Mathf.Sin(alphaAngle) * force.y;
				return yForceProj;
			}
			
			/// <summary>
			/// Atan(y/x) keeps the angle between -π/2 and π/2 whichever way the link runs; a
			/// vertical link makes y/x infinite and gives ±π/2.
			/// </summary>
			private float _GetAlphaAngle()
			{
				float x = lastNodeTransform.position.x - firstNodeTransform.position.x;
				float y = lastNodeTransform.position.y - firstNodeTransform.position.y;
				float alphaAngle = Mathf.Atan(y/x);
				
				return alphaAngle;
			}

			private bool _IsLeftToRight()
			{
				return firstNodeTransform.position.x < lastNodeTransform.position.x;
			}

			private bool _IsDownToUp()
			{
				return firstNodeTransform.position.y < lastNodeTransform.position.y;
			}

			/// <summary>
			/// Returns +1 when the force on the dominant axis points against the first-to-last node
			/// direction, and -1 when it points the same way. A zero component counts as positive,
			/// and equal coordinates count as not increasing.
			/// </summary>
			private float _GetCompressionOrTraction(string dominantVector)
			{
				if(dominantVector == "x")
				{
					if(_IsLeftToRight())
					{
						if(force.x < 0)
						{
							return 1;
						}else{
							return -1;
						}
						
					}else
					{
						if(force.x < 0)
						{
							return -1;
						}else
						{
							return 1;
						}
					}
					
				}else
				{
					if(_IsDownToUp())
					{
						if(force.y < 0)
						{
							return 1;
						}else{
							return -1;
						}
						
					}else
					{
						if(force.y < 0)
						{
							return -1;
						}else
						{
							return 1;
						}
					}
				}
			}
			
			/// <summary>
			/// Example: a link from (0,0) to (4,3) gives cos 0.8 and sin 0.6. A force of (10,-5)
			/// projects to 8 and -3, so x dominates. The link runs left to right and force.x is
			/// positive, so the result is |8-3| × -1 = -5.
			/// </summary>
			public float CalculateTotalForce()
			{
				float alphaAngle = _GetAlphaAngle();
				
				float xForceProj = _CalculateXForceProj(alphaAngle);
				float yForceProj = _CalculateYForceProj(alphaAngle);
				string dominantVector = _GetDominantVector(xForceProj, yForceProj);
				float compressionOrTraction = _GetCompressionOrTraction(dominantVector);
				float totalForce = Mathf.Abs(xForceProj + yForceProj) * compressionOrTraction;
				
				return totalForce;
			}
		}

		public class LinkObject 
		{
			public DistanceJoint2D joint;
			public bool isFixed;
			public GameObject lineGameObject;

			private LineRenderer lineRenderer;
			private GameObject firstNode;
			private GameObject lastNode;
			/// <summary>
			/// Looked up by name when the LinkObject is built, so the cursor object must already
			/// exist then.
			/// </summary>
			private GameObject cursor = GameObject.Find ("cursor");

			public LinkObject(DistanceJoint2D thisJoint, GameObject firstNode, string name)
			{
				lineGameObject = new GameObject();
				lineGameObject.name = name;
				joint = thisJoint;
				this.firstNode = firstNode;
				lineRenderer = _InitialiseLine ();
			}
			
			private Vector3 _GetCursorPosition()
			{
				Vector3 cursorPosition = cursor.transform.position;
				return cursorPosition;
			}
			
			private Vector3[] _GetNodesPositions()
			{
				Vector3 firstNodeLocation = firstNode.transform.position;
				Vector3 lastNodeLocation;
				
				// A pending link has no last node yet, so its free end tracks the cursor.
				if (!isFixed) {
					lastNodeLocation = _GetCursorPosition ();
				} else {
					lastNodeLocation = lastNode.transform.position;
				}
				
				Vector3[] positions =  { new Vector3 (firstNodeLocation.x, firstNodeLocation.y, 0),
					new Vector3 (lastNodeLocation.x, lastNodeLocation.y, 0) };

				return positions;
			}
			
			private LineRenderer _InitialiseLine()
			{
				LineRenderer lineRenderer = lineGameObject.AddComponent<LineRenderer>();
				lineRenderer.SetWidth(CauCauConfiguration.lineWidth, CauCauConfiguration.lineWidth);
				return lineRenderer;
			}
			
			public void DestroyLine()
			{
				UnityEngine.Object.Destroy(lineGameObject);
			}
			
			public void DrawLine()
			{
				Vector3[] positions = _GetNodesPositions();
				
				// A pending link longer than the maximum is hidden rather than drawn; a fixed link
				// is always drawn.
				if (!CaucauCommon.IsTooFar(positions) || isFixed) 
				{
					lineRenderer.enabled = true;
					
					lineRenderer.SetPositions(positions);
					
					lineRenderer.material = new Material(Shader.Find ("Sprites/Default"));
					lineRenderer.material.color = Color.white;
				} else 
				{
					lineRenderer.enabled = false;
				}
			}
			
			public void FixLink(GameObject thisNode)
			{
				isFixed = true;
				lastNode = thisNode;
			}

			public void PaintLink(float force)
			{
				LineRenderer thisLineRenderer = lineGameObject.GetComponent<LineRenderer> ();
				// Fades from white toward a full color as |force| nears 1000. A force of -5 gives
				// 0.995 for green and blue with red at 1, a faint red. Positive forces keep blue
				// at 1, and zero stays white. At 1000 or more the color is pure red or pure blue.
				float deltaRGB = 1 - Mathf.Min (1,Mathf.Abs (force) / CauCauConfiguration.maxForce);

				Color paintColor;

				if (force < 0) {
					paintColor = new Color (1, deltaRGB, deltaRGB, 1);
				} else 
				{
					paintColor = new Color (deltaRGB, deltaRGB, 1, 1);
				}

				thisLineRenderer.SetColors (paintColor, paintColor);
			}

			public float GetForce()
			{
				// A pending link has no last node and no connected joint, so it reports zero
				// force.
				if (!isFixed) {
					return 0;
				}

				Force thisForce = new Force (joint.reactionForce, firstNode.transform, lastNode.transform);
				float totalForce = thisForce.CalculateTotalForce ();
				
				return totalForce;
			}

			public bool IsNodeInLink(GameObject thisNode)
			{
				return (thisNode == lastNode || thisNode == firstNode);
			}

			public GameObject GetFirstNode()
			{
				return firstNode;
			}

			public GameObject GetLastNode()
			{
				return lastNode;
			}
		}
	}
