/*
 * Shared tuning values: hover scale, the force at which link color saturates, line width, maximum
 * link length and the GUI corner bounds.
 */
using UnityEngine;

public static class CauCauConfiguration
{
	public const float scaleNodeOnSelect = 1.2f;
	public const float maxForce = 1000;
	public const float lineWidth = 1;
	public const float maxLinkLength = 15;
	public const float uiX = 25;
	public const float uiY = 4;
	
	public static Color selectedColor = Color.yellow;
	public static Color originalColor = Color.white;
}
