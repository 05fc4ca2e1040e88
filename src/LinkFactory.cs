/*
 * Keeps the list of links and never adds a second unfixed one: a new link is built only when no
 * pending link exists. FixLine either pins that pending link to an end node or drops it as a
 * duplicate. The removal methods destroy each line object before taking it out of the list, and
 * UpdateLinks redraws every link each frame.
 */
using System.Collections.Generic;
using UnityEngine;

public class LinkFactory : MonoBehaviour 
{

	public class Links 
	{
		private bool removingLinks;
		private int nameIndex;
		private List<Link.LinkObject> links = new List<Link.LinkObject>();

		public void CreateLink(DistanceJoint2D thisRigidJoint, GameObject thisNode)
		{
			Link.LinkObject newLink = _CreateNewLink(thisRigidJoint, thisNode);

			// When a pending link already exists, it is returned unchanged and the given joint and
			// node go unused; Contains then keeps it from being listed twice.
			if(!links.Contains(newLink)) links.Add(newLink);
		}

		public List<Link.LinkObject> GetLinks()
		{
			return links;
		}
		
		private Link.LinkObject _CreateNewLink(DistanceJoint2D thisRigidJoint, GameObject thisNode)
		{
			
			foreach(Link.LinkObject link in links)
			{
				if(!link.isFixed)
				{
					return link;
				}
			}
			
			// Names run link_0, link_1 and so on; FixLine steps the counter back when it drops a
			// duplicate, so that name is used again.
			Link.LinkObject newLink = new Link.LinkObject(thisRigidJoint, thisNode, "link_" + nameIndex.ToString());
			nameIndex++;
			return newLink;
		}

		/// <summary>
		/// Treats A–B and B–A as the same link, and compares only against fixed links.
		/// </summary>
		private bool _LinkExists(GameObject proposedLastNode, Link.LinkObject thisLink)
		{
			GameObject firstNode = thisLink.GetFirstNode();

			foreach(Link.LinkObject link in links)
			{
				if(link.isFixed)
				{
					GameObject firstNodeAux =  link.GetFirstNode();
					GameObject lastNodeAux =  link.GetLastNode();
					
					if(firstNode == firstNodeAux && proposedLastNode == lastNodeAux)
					{
						return true;
					}
					
					if(proposedLastNode == firstNodeAux && firstNode == lastNodeAux)
					{
						return true;
					}
				}
			}
			
			return false;
		}
		
		public void FixLine(GameObject lastNode)
		{
			List<Link.LinkObject> removedLinks = new List<Link.LinkObject>();

			foreach(Link.LinkObject link in links)
			{
				if(!link.isFixed)
				{
						if(_LinkExists(lastNode, link))
						{
							removedLinks.Add(link);
							// The pending link would repeat a fixed link between the same two
							// nodes, so it is discarded instead of fixed.
							nameIndex--;
						}else
						{
							link.FixLink(lastNode);
						}
						
						// Only the first pending link is considered.
						break;

				}
			}
			
			if(removedLinks != null && removedLinks.Count != 0 )
			{
				this._RemoveLinks(removedLinks);
			}
		}
		
		public void RemoveNonFixedLines()
		{
			List<Link.LinkObject> removedLinks = new List<Link.LinkObject>();
			
			foreach(Link.LinkObject link in links)
			{
				if(!link.isFixed)
				{
					removedLinks.Add(link);
				}
			}
			this._RemoveLinks(removedLinks);
		}

		/// <summary>
		/// Callers collect links into a separate list first, because removing from links while
		/// enumerating it would throw.
		/// </summary>
		private void _RemoveLinks(List<Link.LinkObject> removedLinks)
		{
			foreach (Link.LinkObject link in removedLinks) 
			{
				link.DestroyLine();
				links.Remove(link);
			}
		}

		public void RemoveRelatedLinks(GameObject node)
		{
			List<Link.LinkObject> removedLinks = new List<Link.LinkObject>();

			foreach(Link.LinkObject link in links)
			{
				if(link.IsNodeInLink(node))
				{
					removedLinks.Add(link);
				}
			}

			_RemoveLinks(removedLinks);
		}

		public void RemoveAllLinks()
		{
			removingLinks = true;

			List<Link.LinkObject> removedLinks = new List<Link.LinkObject>();

			foreach(Link.LinkObject link in links)
			{
				removedLinks.Add(link);
			}

			_RemoveLinks(removedLinks);

			removingLinks = false;
		}
		
		public void UpdateLinks()
		{
			// Drawing is skipped while RemoveAllLinks is running.
			if(!removingLinks)
			{
				foreach(Link.LinkObject link in links)
				{
					link.DrawLine();
				}
			}
		}
	}
}
