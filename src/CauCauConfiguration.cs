using UnityEngine;

public static class CauCauConfiguration
{
	public const float scaleNodeOnSelect = 1.2f;
	public const float maxForce = 1000;
	public const float lineWidth = 1;
	public const float maxLinkLength = 15;
	public const float uiX = 25;
	public const float uiY = 4;
	
	public static Color selectedColor = new Vector4(1f, 0.92f, 0.016f, 1f);
	public static Color originalColor = new Vector4(1f, 1f, 1f, 1f);
}
