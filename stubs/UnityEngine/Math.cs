// Stand-in for Unity's engine (UnityEngine): vectors, colours and the maths that the game calls.
// They print as Unity prints them, in invariant culture.
using System;
using System.Globalization;

namespace UnityEngine;

public struct Vector2
{
	public float x;
	public float y;

	public Vector2(float x, float y)
	{
		this.x = x;
		this.y = y;
	}
}

public struct Vector3
{
	public float x;
	public float y;
	public float z;

	public Vector3(float x, float y, float z)
	{
		this.x = x;
		this.y = y;
		this.z = z;
	}

	public override string ToString()
	{
		// Adding 0 turns -0 into 0, so that a snapped -0 prints as 0.0.
		return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x + 0f, y + 0f, z + 0f);
	}
}

public struct Color
{
	public float r;
	public float g;
	public float b;
	public float a;

	public Color(float r, float g, float b, float a)
	{
		this.r = r;
		this.g = g;
		this.b = b;
		this.a = a;
	}

	public static Color white => new Color(1, 1, 1, 1);
	public static Color yellow => new Color(1, 0.92f, 0.016f, 1);

	public override string ToString()
	{
		return string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
	}
}

public struct Quaternion
{
	/// <summary>
	/// All fields zero here, unlike Unity, whose identity has w = 1.
	/// </summary>
	public static Quaternion identity => new Quaternion();
}

public static class Mathf
{
	public static float Abs(float f) => Math.Abs(f);
	public static float Atan(float f) => (float)Math.Atan(f);
	public static float Cos(float f) => (float)Math.Cos(f);
	public static float Sin(float f) => (float)Math.Sin(f);
	public static float Sqrt(float f) => (float)Math.Sqrt(f);
	public static float Min(float a, float b) => Math.Min(a, b);
	public static float Round(float f) => (float)Math.Round(f);
}
