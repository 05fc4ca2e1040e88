// The start: does Unity's part for the scripts in src/. It builds the objects that the scene would hold,
// then runs one frame a line read, until the input ends, and prints what the screen shows (see README.md).
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Program
{
	/// <summary>
	/// Behaviours that have been sent Start. HashSet.Add returns true only the first time, so each
	/// behaviour gets Start once. The set is static, so it carries over between calls to Run.
	/// </summary>
	private static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
	/// <summary>
	/// Behaviours the mouse was over at the end of the last frame. Each frame compares against this
	/// set to choose between OnMouseEnter and OnMouseExit.
	/// </summary>
	private static readonly HashSet<MonoBehaviour> hovered = new HashSet<MonoBehaviour>();
	/// <summary>
	/// Maps a command word to the method that is sent by reflection to the BridgeGamePlay component
	/// during that frame.
	/// </summary>
	private static readonly Dictionary<string, string> buttons = new Dictionary<string, string>
	{
		{ "test", "HandleTestBridgeButton" },
		{ "example", "HandleLoadExampleButton" },
		{ "restart", "HandleRestartButton" }
	};

	public static void Main()
	{
		Run(System.Console.In, System.Console.Out);
	}

	public static void Run(TextReader input, TextWriter output)
	{
		BridgeGamePlay gamePlay = _BuildScene();
		string line;

		while ((line = input.ReadLine()) != null)
		{
			// An empty line gives the command "". That still runs one frame, with no button
			// pressed.
			string[] words = line.Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
			string command = words.FirstOrDefault() ?? "";

			// Every line resets the buttons, so a click lasts one frame only. Only left and right
			// can be down; the third button is never pressed.
			Input.mouseButtonsDown = new bool[] { command == "left", command == "right", false };
			if (command == "mouse")
			{
				Input.mousePosition = new Vector3(_Number(words[1]), _Number(words[2]), 0);
			}
			else if (buttons.ContainsKey(command))
			{
				// A button command also moves the mouse to screen point (30, 10) for its frame.
				// The restart test then shows the cursor at (32.0, 8.0, 1.0).
				Input.mousePosition = new Vector3(30, 10, 0);
			}
			else if (command == "force")
			{
				// A force line needs five words: the joint's node, its connected node, then x and
				// y. A shorter line throws when a missing index is read.
				_ReportForce(words[1], words[2], new Vector2(_Number(words[3]), _Number(words[4])));
			}

			// Non-button commands give null here, so no handler is sent.
			_RunFrame(gamePlay, buttons.GetValueOrDefault(command));

			// The screen is printed after the frame has run, so it shows the result of this line.
			if (command == "show")
			{
				_Show(output);
			}
		}
	}

	private static BridgeGamePlay _BuildScene()
	{
		// includeInactive also removes the hidden template node, so every Run starts from an empty
		// scene.
		foreach (GameObject gameObject in Object.FindObjectsOfType<GameObject>(true))
		{
			Object.DestroyImmediate(gameObject);
		}
		Input.mousePosition = new Vector3(0, 0, 0);

		GameObject nodes = new GameObject("Nodes");
		nodes.AddComponent<NodeFactory>();

		// The template node is inactive, so FindObjectsOfType skips it. Frames never start or
		// update it, and _Show never prints it.
		GameObject node = new GameObject("node");
		node.transform.parent = nodes.transform;
		node.AddComponent<NodeBehaviour>();
		node.AddComponent<SpriteRenderer>();
		node.AddComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeAll;
		node.SetActive(false);

		new GameObject("cursor");
		new GameObject("CursorPositionText").AddComponent<Text>();

		GameObject game = new GameObject("Game");
		BridgeGamePlay gamePlay = game.AddComponent<BridgeGamePlay>();
		game.AddComponent<CursorBehaviour>();
		return gamePlay;
	}

	private static void _RunFrame(BridgeGamePlay gamePlay, string handler)
	{
		MonoBehaviour[] waiting;
		// New behaviours are collected repeatedly until none are left. A behaviour created by
		// another behaviour's Start still gets its own Start before any Update runs.
		while ((waiting = Object.FindObjectsOfType<MonoBehaviour>().Where(started.Add).ToArray()).Length > 0)
		{
			foreach (MonoBehaviour behaviour in waiting)
			{
				_Send(behaviour, "Start");
			}
		}

		Vector3 mouse = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		MonoBehaviour[] behaviours = Object.FindObjectsOfType<MonoBehaviour>();
		// Both lists are built before any message is sent, so handlers cannot change what this
		// frame compares. Exits are sent before enters.
		List<MonoBehaviour> left = behaviours.Where(b => hovered.Contains(b) && !_IsUnder(b, mouse)).ToList();
		List<MonoBehaviour> entered = behaviours.Where(b => !hovered.Contains(b) && _IsUnder(b, mouse)).ToList();
		foreach (MonoBehaviour behaviour in left)
		{
			hovered.Remove(behaviour);
			_Send(behaviour, "OnMouseExit");
		}
		foreach (MonoBehaviour behaviour in entered)
		{
			hovered.Add(behaviour);
			_Send(behaviour, "OnMouseEnter");
		}

		// The button handler runs after the hover messages and before Update.
		if (handler != null)
		{
			_Send(gamePlay, handler);
		}

		foreach (MonoBehaviour behaviour in Object.FindObjectsOfType<MonoBehaviour>())
		{
			_Send(behaviour, "Update");
		}
	}

	private static bool _IsUnder(MonoBehaviour behaviour, Vector3 mouse)
	{
		Transform transform = behaviour.transform;
		float x = transform.position.x - mouse.x;
		float y = transform.position.y - mouse.y;
		// A behaviour is under the mouse inside a circle of diameter localScale.x. For example, a
		// node of scale 1 at (-32, -4) with the mouse at (-32.3, -4.2) is about 0.36 away, which
		// is less than 0.5, so it counts.
		return Mathf.Sqrt(x * x + y * y) < transform.localScale.x / 2;
	}

	private static void _Send(MonoBehaviour behaviour, string message)
	{
		// Both public and non-public instance methods are found. If a behaviour lacks the method,
		// the message is skipped.
		MethodInfo method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		method?.Invoke(behaviour, null);
	}

	private static void _ReportForce(string nodeName, string connectedNodeName, Vector2 force)
	{
		foreach (DistanceJoint2D joint in Object.FindObjectsOfType<DistanceJoint2D>())
		{
			// Only joints on the first node whose connected body belongs to the second node match,
			// so the order of the names matters.
			if (joint.gameObject.name == nodeName && joint.connectedBody && joint.connectedBody.gameObject.name == connectedNodeName)
			{
				joint.reactionForce = force;
			}
		}
	}

	private static void _Show(TextWriter output)
	{
		output.WriteLine(GameObject.Find("CursorPositionText").GetComponent<Text>().text);
		foreach (NodeBehaviour node in Object.FindObjectsOfType<NodeBehaviour>())
		{
			// The format prints the name, position, colour, and the scale to one decimal, for
			// example "node_0 (-32.0, -4.0, 0.0) RGBA(...) 1.0".
			output.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0} {1} {2} {3:F1}", node.gameObject.name,
				node.transform.position, node.GetComponent<SpriteRenderer>().color, node.transform.localScale.x));
		}
		// Only enabled lines are printed, so a disabled link leaves no line on the screen.
		foreach (LineRenderer line in Object.FindObjectsOfType<LineRenderer>().Where(l => l.enabled))
		{
			output.WriteLine("{0} {1} {2} {3}", line.gameObject.name, line.GetPosition(0), line.GetPosition(1), line.startColor);
		}
	}

	private static float _Number(string word)
	{
		// The invariant culture means "." is always the decimal point. A word that is not a number
		// throws.
		return float.Parse(word, CultureInfo.InvariantCulture);
	}
}
