/*
 * Button handlers switch between editing and testing a bridge. Pressing test asks the NodeFactory
 * to release the added nodes and hand over its links. From then on, Update recolors every link
 * each frame from its force. Restart drops the Bridge holder, so painting stops.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BridgeGamePlay: MonoBehaviour {
	
	NodeFactory nodeFactory;
	Bridge bridge = null;

	public void HandleTestBridgeButton()
	{
		// This is the same List instance that the Links holder keeps, so later link changes also
		// show up in painting.
		List<Link.LinkObject> links = nodeFactory.ProduceBridge();
		_InitiateGamePlay(links);
	}

	public void HandleLoadExampleButton()
	{
		HandleRestartButton();
		nodeFactory.LoadBridge();
	}

	public void HandleRestartButton()
	{
		nodeFactory.Restart();
		bridge = null;
	}

	private void Start()
	{
		GameObject nodesGameObject = GameObject.Find("Nodes");
		 
		nodeFactory = nodesGameObject.GetComponent<NodeFactory>();
	}
		
	private void Update()
	{
		if(bridge != null) {
			bridge.ApplyForce();
		}
	}

	class Bridge
	{
		List<Link.LinkObject> links;

		public Bridge(List<Link.LinkObject> links)
		{
			this.links = links;
		}

		private void _PaintLink(Link.LinkObject thisLink, float thisForce)
		{
			thisLink.PaintLink(thisForce);
		}

		public void ApplyForce()
		{
			foreach(Link.LinkObject link in links) 
			{
				float totalForce = link.GetForce();
				_PaintLink(link, totalForce);
			}
		}
	}

	private void _InitiateGamePlay(List<Link.LinkObject> links)
	{
		bridge = new Bridge(links);
	}
}
