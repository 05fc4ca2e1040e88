/*
 * Drives the editor. A left click selects the hovered node or creates one at the cursor, linking
 * it to the previously selected node; a right click deletes the hovered node or cancels the
 * pending link. Every node is a copy of the first child and is kept in nodes; scenario nodes are
 * also listed in baseNodes and are never deleted. firstNodeSelected and firstNodeJoint hold the
 * start of the pending link between clicks, and LoadBridge replays coordinates through that same
 * selection path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class NodeFactory : MonoBehaviour 
{

	private GameObject node;
	private int nodeId;
	private GameObject cursor;

	private GameObject firstNodeSelected = null;
	private DistanceJoint2D firstNodeJoint = null; 

	private List<GameObject> nodes = new List<GameObject>();
	private LinkFactory.Links links = new LinkFactory.Links();

	private List<GameObject> baseNodes = new List<GameObject>();

	private void Start()
	{
		node = transform.GetChild (0).gameObject;
		if (node == null) 
		{
			throw new System.ApplicationException("no base node object");
		}
		
		cursor = GameObject.Find ("cursor");
		if (cursor == null) 
		{
			throw new System.ApplicationException("no cursor object");
		}
	
		_LoadScenario ();
	}
	
	private void Update()
	{
		if (Input.GetMouseButtonDown (0)) {
			_PressLeftClick ();
		}

		if (Input.GetMouseButtonDown (1)) {
			_PressRightClick();
		}
		
		// Redrawn every frame so the pending line follows the cursor.
		if(links != null)
		{
			links.UpdateLinks ();
		}
	}

	public GameObject CheckTouchingNode()
	{
		foreach( GameObject node in nodes )
		{
			NodeBehaviour nodeBehaviour = node.GetComponent<NodeBehaviour> ();
			
			if(nodeBehaviour.isTouchingThisNode)
			{
				return node;
			}
		}
		
		return null;
	}
	
	private void _CreateNodeInPosition(Vector3 cursorPosition )
	{
		
		// Clicks in the GUI corner, or farther than the maximum link length from the selected
		// node, are ignored.
		if (!CaucauCommon.IsTouchingGUI (cursorPosition)) 
		{
			bool isWithinReach;
			
			if (firstNodeSelected == null) 
			{
				isWithinReach = true;
			} else {
				Vector3[] positions = { cursorPosition, firstNodeSelected.transform.position };
				isWithinReach = !CaucauCommon.IsTooFar(positions);
			}
			
			if(isWithinReach)
			{
				
				GameObject newNode = CheckTouchingNode();
				
				if(newNode == null)
				{
					newNode = _CopyNode(new Vector3(cursorPosition.x, cursorPosition.y, 0));
				}
				
				_SelectNode(newNode);
				
			}
		}
		
	}
	
	private void _PressLeftClick()
	{
		Vector3 cursorPosition = cursor.transform.position;

		_CreateNodeInPosition (cursorPosition);

	}

	private void _DeleteNodeOrLink(GameObject touchedNode)
	{
		if (touchedNode != null) 
		{
			this._DeleteNode(touchedNode);
		}else if(firstNodeSelected)
		{
			links.RemoveNonFixedLines();
			firstNodeSelected.GetComponent<NodeBehaviour>().RemoveDisconnectedJoint();
			firstNodeSelected = null;
		}
		
		_UnpaintAllNodes();
	}
	
	private void _PressRightClick()
	{
		
		GameObject touchedNode = CheckTouchingNode();

		_DeleteNodeOrLink (touchedNode);
	}

	private void _UnpaintAllNodes()
	{
		// Base nodes are also in nodes, because _CopyNode adds every copy there, so they are
		// visited twice; resetting the color can safely repeat.
		foreach(GameObject node in nodes.Concat(baseNodes))
		{
			NodeBehaviour thisNodeBehaviour = node.GetComponent<NodeBehaviour> ();
			
			thisNodeBehaviour.ReturnToOriginalColor();
		}
	}
	
	private void _PaintSelectedNode(NodeBehaviour thisNodeBehaviour)
	{
		
		if(firstNodeSelected != null)
		{
			firstNodeSelected.GetComponent<NodeBehaviour> ().ReturnToOriginalColor ();
		}
		
		thisNodeBehaviour.ChangeColorToSelected ();
	}
	
	private void _SelectNode(GameObject thisNode)
	{
		NodeBehaviour thisNodeBehaviour = thisNode.GetComponent<NodeBehaviour> ();
		
		_PaintSelectedNode (thisNodeBehaviour);
		
		// When the same node is clicked again, the anchor and FixLine steps are skipped and
		// CreateLink returns the existing pending link.
		DistanceJoint2D newJoint = thisNodeBehaviour.AddRigidJoint ();
		
		// The order matters: the previous node's waiting joint is connected to this node and the
		// pending link is fixed here before a new pending link starts from this node.
		if (firstNodeSelected != null && thisNode != firstNodeSelected) {
			firstNodeSelected.GetComponent<NodeBehaviour> ().AssignAnchor (thisNode, firstNodeJoint);
			links.FixLine(thisNode);
			
		}
		
		links.CreateLink (newJoint, thisNode);
		
		firstNodeSelected = thisNode;
		firstNodeJoint = newJoint;
	}

	private void _LoadScenario()
	{
		List<List<float>> node_coords = Scenarios.getBaseScenario ();
		
		foreach(var coords in node_coords)
		{
			if(coords.Count != 2)
			{
				throw new System.ApplicationException("Error loading scenario. Node has more than two coordinates");
			}
			
			GameObject node = _CopyNode(new Vector3(coords[0], coords[1], 0));
			
			baseNodes.Add(node);
			
		}
	}

	private GameObject _CopyNode(Vector3 location)
	{
		// Each copy is activated and named node_0, node_1 and so on, from a counter that only goes
		// up.
		GameObject newNode = Instantiate (node, location, Quaternion.identity);
		
		newNode.SetActive (true);
		
		string name = "node_"+ nodeId.ToString();
		newNode.name = name;
		NodeBehaviour thisNodeBehaviour = newNode.GetComponent<NodeBehaviour> ();
		thisNodeBehaviour.InitialiseNode ();
		
		nodes.Add (newNode);
		
		nodeId++;

		return newNode;
	}
	
	private void _DeleteNode(GameObject touchedNode)
	{
		
		// Base nodes are skipped, so deletion and Restart leave the scenario in place.
		if (!baseNodes.Contains(touchedNode)) {
			links.RemoveRelatedLinks(touchedNode);
			
			DestroyImmediate (touchedNode);
			nodes.Remove (touchedNode);
			
		}
	}

	public void Restart()
	{
		// Cancels any pending link first, then clears all links, then deletes every non-base node.
		_DeleteNodeOrLink (null);
		links.RemoveAllLinks();
		
		_RemoveAllNodes();
	}
	
	private void _RemoveAllNodes()
	{
		
		// _DeleteNode removes from nodes, so the loop runs over a copy.
		List<GameObject> deletedNodes = new List<GameObject> ();
		
		foreach (var node in nodes) {
			deletedNodes.Add(node);
		}
		
		foreach (GameObject node in deletedNodes) {
			_DeleteNode (node);
			
		}
	}
	
	public List<Link.LinkObject> ProduceBridge()
	{
		
		foreach (GameObject node in nodes) 
		{
			if(!baseNodes.Contains (node))
			{
				Rigidbody2D rigidbody = node.GetComponent<Rigidbody2D>();
				// Releasing the constraints lets physics move the added nodes; base nodes keep
				// theirs.
				rigidbody.constraints = RigidbodyConstraints2D.None;
			}
		}
		
		// The pending link is dropped so only fixed links are tested; the returned list is the
		// live one held by links.
		this.links.RemoveNonFixedLines ();

		List<Link.LinkObject> links = this.links.GetLinks ();

		return links;
		
	}

	private GameObject _FindExistingNode(List<float> nodeLocation)
	{
		foreach(GameObject node in nodes)
		{
			if(nodeLocation[0] == node.transform.position.x)
			{
				if(nodeLocation[1] == node.transform.position.y)
				{
					return node;
				}
			}
		}

		return null;
	}

	public void LoadBridge()
	{
		List<List<float>> nodeCoords = Scenarios.getBaseBridge();
		
		foreach(List<float> node in nodeCoords)
		{
			if(node.Count != 2)
			{
				throw new System.ApplicationException("Error loading bridge. Node has more than two coordinates");
			}

			// Points are selected in turn, so consecutive points get linked; a point with an exact
			// match on x and y reuses that node.
			GameObject existingNode = _FindExistingNode(node);
			
			if(existingNode != null)
			{
				_SelectNode(existingNode);
			}else
			{
				Vector3 nodeLocation = new Vector3(node[0], node[1], 1);
				_CreateNodeInPosition(nodeLocation);
			}
		}
		
		// Cancels the pending link left after the last point.
		_DeleteNodeOrLink (null);
	}

}
