// Stand-in for Unity's engine (UnityEngine): renderers as plain data. Nothing is drawn; the start
// reads back what the game set on them.
namespace UnityEngine;

public class SpriteRenderer : Component
{
	public Color color = Color.white;
}

public class Shader
{
	public static Shader Find(string name)
	{
		// Never null here, unlike Unity, which returns null for a shader name it cannot find.
		return new Shader();
	}
}

public class Material
{
	public Color color;

	public Material(Shader shader)
	{
	}
}

public class LineRenderer : Component
{
	private Vector3[] positions = new Vector3[2];

	public bool enabled = true;
	public Material material;
	public Color startColor { get; private set; } = Color.white;

	public void SetWidth(float start, float end)
	{
	}

	public void SetPositions(Vector3[] positions)
	{
		this.positions = (Vector3[])positions.Clone();
	}

	public void SetColors(Color start, Color end)
	{
		startColor = start;
	}

	public Vector3 GetPosition(int index)
	{
		return positions[index];
	}
}
