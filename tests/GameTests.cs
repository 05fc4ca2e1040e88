// Plays the game through the start, as a player does: typed lines in, what "show" prints out.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The stand-in's world is one: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
	/// <summary>
	/// These match what Color.ToString prints for white and for yellow.
	/// </summary>
	const string White = "RGBA(1.000, 1.000, 1.000, 1.000)";
	const string Yellow = "RGBA(1.000, 0.920, 0.016, 1.000)";

	// Plays the lines from a new start, then prints the screen once and returns its lines.
	private static string[] _Screen(params string[] lines)
	{
		StringWriter output = new StringWriter();
		// Appending "show" makes each call print the screen exactly once, after all the given
		// lines have run.
		Program.Run(new StringReader(string.Join("\n", lines.Append("show"))), output);
		return output.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries);
	}

	// The jobs

	[Fact]
	public void StartShowsTheTwoSupports()
	{
		// With the mouse at the origin, the cursor sits at (0, 0) with z 1.0. The next test shows
		// z 0.0 when the cursor is on a node.
		Assert.Equal(new[] { "Cursor Position: (0.0, 0.0, 1.0)", "node_0 (-32.0, -4.0, 0.0) " + White + " 1.0",
			"node_1 (32.0, -4.0, 0.0) " + White + " 1.0" }, _Screen());
	}

	[Fact]
	public void CursorSnapsToTheGridOrSitsOnTheNode()
	{
		// The first point is off every node, so it snaps to (-24, -4). The second is near node_0,
		// so the cursor takes the node's place with z 0.
		Assert.Equal("Cursor Position: (-24.0, -4.0, 1.0)", _Screen("mouse -23 -5.9")[0]);
		Assert.Equal("Cursor Position: (-32.0, -4.0, 0.0)", _Screen("mouse -32.3 -4.2")[0]);
	}

	[Fact]
	public void HoveredNodeGrowsAndShrinksBack()
	{
		// Hovering grows a node's scale from 1.0 to 1.2. Moving the mouse away restores it.
		Assert.Contains("node_0 (-32.0, -4.0, 0.0) " + White + " 1.2", _Screen("mouse -32 -4"));
		Assert.Contains("node_0 (-32.0, -4.0, 0.0) " + White + " 1.0", _Screen("mouse -32 -4", "mouse 0 0"));
	}

	[Fact]
	public void LeftClickPlacesSelectsAndLinksButNotTooFarNorInTheButtonsCorner()
	{
		// The first click selects node_0. The second places node_2, linked from node_0 by link_0,
		// and leaves node_2 selected in yellow. The third, 16 units from node_2, places nothing.
		Assert.Equal(new[] { "Cursor Position: (-8.0, -4.0, 1.0)", "node_0 (-32.0, -4.0, 0.0) " + White + " 1.0",
			"node_1 (32.0, -4.0, 0.0) " + White + " 1.0", "node_2 (-24.0, -4.0, 0.0) " + Yellow + " 1.0",
			"link_0 (-32.0, -4.0, 0.0) (-24.0, -4.0, 0.0) " + White },
			_Screen("mouse -32 -4", "left", "mouse -24 -4", "left", "mouse -8 -4", "left"));
		// As the test's name states, the click at (28, 8) falls in the buttons corner, so no node
		// is placed.
		Assert.DoesNotContain(_Screen("mouse 32 -4", "left", "mouse 28 8", "left"), l => l.StartsWith("node_2"));
	}

	[Fact]
	public void RightClickDeletesAPlacedNodeWithItsLinksKeepsSupportsAndDropsThePendingLink()
	{
		string[] play = { "mouse -32 -4", "left", "mouse -24 -4", "left", "mouse -24 4", "left", "mouse -24 -4", "right",
			"mouse -32 -4", "right" };
		string[] screen = _Screen(play);
		// Names are read after the cursor line. Deleting node_2 removes link_0 and link_1.
		// Right-clicking support node_0 keeps it, and link_2 remains until the click away from
		// nodes in the next assertion.
		Assert.Equal(new[] { "node_0", "node_1", "node_3", "link_2" }, screen.Skip(1).Select(l => l.Split(' ')[0]));
		Assert.DoesNotContain(_Screen(play.Concat(new[] { "mouse 0 0", "right" }).ToArray()), l => l.StartsWith("link_"));
	}

	[Fact]
	public void LoadExampleBuildsTheBaseBridge()
	{
		string[] screen = _Screen("example");
		Assert.Equal(16, screen.Count(l => l.StartsWith("node_")));
		Assert.Equal(29, screen.Count(l => l.StartsWith("link_")));
	}

	[Fact]
	public void TestBridgeFreesPlacedNodesAndPaintsLinksByForce()
	{
		// The same size of force paints link_0 blue-ish and link_1 red-ish, because the two forces
		// have opposite signs.
		string[] screen = _Screen("example", "test", "force node_0 node_2 -500 0", "force node_2 node_3 500 0");
		Assert.Contains("link_0 (-32.0, -4.0, 0.0) (-24.0, -4.0, 0.0) RGBA(0.500, 0.500, 1.000, 1.000)", screen);
		Assert.Contains("link_1 (-24.0, -4.0, 0.0) (-16.0, -4.0, 0.0) RGBA(1.000, 0.500, 0.500, 1.000)", screen);
		// The scene is still live after Run returns, which is why these lookups work and why the
		// tests must run one at a time.
		Assert.Equal(RigidbodyConstraints2D.None, GameObject.Find("node_2").GetComponent<Rigidbody2D>().constraints);
		Assert.Equal(RigidbodyConstraints2D.FreezeAll, GameObject.Find("node_0").GetComponent<Rigidbody2D>().constraints);
	}

	[Fact]
	public void RestartLeavesTheTwoSupportsAlone()
	{
		Assert.Equal(new[] { "Cursor Position: (32.0, 8.0, 1.0)", "node_0 (-32.0, -4.0, 0.0) " + White + " 1.0",
			"node_1 (32.0, -4.0, 0.0) " + White + " 1.0" }, _Screen("example", "restart"));
	}

	// The rules that the jobs rest on

	[Theory]
	[InlineData("-32 -4", "-24 -4", "node_0 node_2", "-500 0", "RGBA(0.500, 0.500, 1.000, 1.000)")]
	[InlineData("-24 -4", "-32 -4", "node_2 node_0", "-500 0", "RGBA(1.000, 0.500, 0.500, 1.000)")]
	[InlineData("-32 -4", "-32 4", "node_0 node_2", "0 -500", "RGBA(0.500, 0.500, 1.000, 1.000)")]
	[InlineData("-32 4", "-32 -4", "node_2 node_0", "0 -500", "RGBA(1.000, 0.500, 0.500, 1.000)")]
	[InlineData("-32 -4", "-24 -4", "node_0 node_2", "-2000 0", "RGBA(0.000, 0.000, 1.000, 1.000)")]
	public void LinkForceSignFollowsTheLinksDirectionAndSaturatesAt1000(string from, string to, string joint, string force, string color)
	{
		// Reversing the order of the clicks reverses the link, so the same force gives the
		// opposite colour. A force of -2000 gives pure blue, the same end colour that saturation
		// at 1000 would give.
		string[] screen = _Screen("mouse " + from, "left", "mouse " + to, "left", "test", "force " + joint + " " + force);
		Assert.EndsWith(color, screen.Single(l => l.StartsWith("link_0")));
	}

	[Fact]
	public void ExistingLinkIsNotDrawnTwice()
	{
		// Clicking node_0 again while node_2 is selected must not add a second link between them,
		// in either direction.
		string[] screen = _Screen("mouse -32 -4", "left", "mouse -24 -4", "left", "mouse -32 -4", "left");
		Assert.Single(screen, l => l.Contains("(-32.0, -4.0, 0.0) (-24.0, -4.0, 0.0)") || l.Contains("(-24.0, -4.0, 0.0) (-32.0, -4.0, 0.0)"));
	}

	[Fact]
	public void IsTooFarRefusesAPositionArrayThatIsNotTwoLong()
	{
		Assert.Throws<ApplicationException>(() => CaucauCommon.IsTooFar(new Vector3[3]));
	}

	[Fact]
	public void RestartLeavesNothingSelected()
	{
		// After the restart, node_0 is white again. The next click then places node_2 at (-16, -4)
		// rather than being refused as too far from a selected node.
		string[] screen = _Screen("mouse -32 -4", "left", "restart", "mouse -16 -4", "left");
		Assert.Contains("node_0 (-32.0, -4.0, 0.0) " + White + " 1.0", screen);
		Assert.Contains(screen, l => l.StartsWith("node_2 (-16.0, -4.0, 0.0)"));
	}

	[Fact]
	public void ClickingTheSelectedNodeAgainKeepsOnePendingLink()
	{
		// Clicking node_2 twice, then node_0, still lets the last click create link_1 from node_0
		// to the new node at (-32, 4).
		string[] screen = _Screen("mouse -32 -4", "left", "mouse -24 -4", "left", "left", "mouse -32 -4", "left", "mouse -32 4", "left");
		Assert.Contains(screen, l => l.StartsWith("link_1 (-32.0, -4.0, 0.0) (-32.0, 4.0, 0.0)"));
	}
}
